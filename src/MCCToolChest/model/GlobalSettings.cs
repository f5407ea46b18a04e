namespace MCCToolChest.model
{
    public static class GlobalSettings
    {
        /// <summary>
        /// The texts of the program's language, which is English.
        /// </summary>
        public static EnglishTable Language
        {
            get { return EnglishTable.Intance; }
        }
    }
}
