namespace MCCToolChest.MCSBCode.GRFSupport
{
    /// <summary>
    /// An entry of the game rules file's language table: the language's name and the length of
    /// its block of messages.
    /// </summary>
    public class LanguageItem
    {
        private int length;
        private string name;

        public LanguageItem(int length, string name)
        {
            this.length = length;
            this.name = name;
        }

        public int Length
        {
            get => length;
            set => length = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }
    }
}
