namespace MCCToolChest.utils
{
    public static class ManagedVersion
    {
        /// <summary>
        /// The program's name and version, as shown in the main window's title.
        /// </summary>
        public static string Version()
        {
            System.Reflection.AssemblyName name = typeof(ManagedVersion).Assembly.GetName();
            return name.Name + " " + name.Version;
        }
    }
}
