/*
 * Typed access to user-scoped settings through ApplicationSettingsBase. Each property reads and
 * writes the base indexer under its own name, and the DefaultSettingValue text is converted to the
 * property's type when nothing has been stored. One shared, synchronized instance is reached
 * through Default. Save touches every setting before handing over to the base save.
 */
using System.Configuration;

namespace MCCToolChest.Properties
{
    /// <summary>
    /// User settings, kept by the settings provider in the user's own configuration file.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance for access from several threads; it is created once,
        /// when the class is first used.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Every value is stored as set first: Mono's settings provider writes a value still at its
        /// default as empty, and an empty text would then replace the default when read back.
        /// </summary>
        public override void Save()
        {
            // Properties holds one definition per setting declared below with UserScopedSetting.
            foreach (SettingsProperty property in Properties)
            {
                // Reading first loads the current value, or the converted default, so writing it
                // back changes no value and only marks it as set.
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        /// <summary>
        /// The default text "False" is converted to bool when no stored value exists.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ArchiveGameFile
        {
            // The indexer key must be spelled exactly as the property name, and the cast needs the
            // stored value to be a bool.
            get { return (bool)this["ArchiveGameFile"]; }
            set { this["ArchiveGameFile"] = value; }
        }

        /// <summary>
        /// An empty default means an empty string, not null, when nothing has been saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string BRDPath
        {
            get { return (string)this["BRDPath"]; }
            set { this["BRDPath"] = value; }
        }

        /// <summary>
        /// The default text "0" is converted to an int.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int DefaultConsoleType
        {
            // The unboxing cast needs an int; a value of another type stored under this key would
            // throw here.
            get { return (int)this["DefaultConsoleType"]; }
            set { this["DefaultConsoleType"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FromPCBlockTranslations
        {
            get { return (string)this["FromPCBlockTranslations"]; }
            set { this["FromPCBlockTranslations"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastDirectory
        {
            get { return (string)this["LastDirectory"]; }
            set { this["LastDirectory"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastOpenFile
        {
            get { return (string)this["LastOpenFile"]; }
            set { this["LastOpenFile"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LibraryPath
        {
            get { return (string)this["LibraryPath"]; }
            set { this["LibraryPath"] = value; }
        }

        /// <summary>
        /// Address of the NBT library web service; by default a service on this machine.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8731/")]
        public string LibraryServiceAddress
        {
            get { return (string)this["LibraryServiceAddress"]; }
            set { this["LibraryServiceAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SaviineFolder
        {
            get { return (string)this["SaviineFolder"]; }
            set { this["SaviineFolder"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SaviinePath
        {
            get { return (string)this["SaviinePath"]; }
            set { this["SaviinePath"] = value; }
        }

        /// <summary>
        /// Unlike the other flags, this one defaults to true for a new configuration file.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeSettings
        {
            get { return (bool)this["UpgradeSettings"]; }
            set { this["UpgradeSettings"] = value; }
        }
    }
}
