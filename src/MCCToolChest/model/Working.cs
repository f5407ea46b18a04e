/*
 * Holds the app's working state in static fields: the detected game type, the current, save and
 * backup folders, world spawn, time and weather, version numbers and a data-changed flag. The game
 * type is chosen by GetGameType from marker files found in a folder, or by DetectGameTypeFromName
 * from a short name. The per-game getters then index parallel lookup arrays with it. One of the
 * detection methods should run before those getters, since they read whatever GameType currently
 * holds.
 */
using System;
using System.IO;
using MCCToolChest.utils;

namespace MCCToolChest.model
{
    public static class Working
    {
        #region Static vars

        // Processor count and max threads
        private static readonly int Proc_Count = Environment.ProcessorCount;
        /// <summary>
        /// Twice the logical processor count, e.g. 8 on a 4-processor machine.
        /// </summary>
        private static readonly int Max_Threads = Proc_Count * 2;

        // Next job id
        private static int Next_Job_Id = 101;

        // Data changed
        private static bool DC = false;

        // Properties
        public static bool DataChanged { get { return DC; } set { DC = value; } }
        /// <summary>
        /// All three folders start empty until their setters are called.
        /// </summary>
        private static String Current_Folder = "";
        private static String Save_Folder = "";
        private static String Backup_Folder = "";

        // Game type data

        /// <summary>Game names by game type.</summary>
        private static String[] Game_Names = new String[] { "", StringLookup.StringTable.BtrlP05CKM(37610), StringLookup.StringTable.BtrlP05CKM(54902), StringLookup.StringTable.BtrlP05CKM(100228) };

        /// <summary>Files we should check for on open, by game type.</summary>
        private static String[] Marker_Files = new String[] { "", "ops.json", "level.dat", StringLookup.StringTable.BtrlP05CKM(42010) };

        /// <summary>Short names by game type.</summary>
        private static String[] Short_Names = new String[] { "", "850", StringLookup.StringTable.BtrlP05CKM(41990), "108591" };

        /// <summary>Folder names by game type.</summary>
        private static String[] Folder_Names = new String[] { "", StringLookup.StringTable.BtrlP05CKM(41862), StringLookup.StringTable.BtrlP05CKM(41962), StringLookup.StringTable.BtrlP05CKM(42054) };

        /// <summary>Work folders by game type.</summary>
        private static String[] Work_Folders = new String[] { "", StringLookup.StringTable.BtrlP05CKM(100238), StringLookup.StringTable.BtrlP05CKM(100252), StringLookup.StringTable.BtrlP05CKM(100262) };

        /// <summary>
        /// World time and weather start at zero until set.
        /// </summary>
        private static int World_Time;
        private static int Weather_Value;

        /// <summary>
        /// Set by both detection methods, including to none when nothing matches; it indexes the
        /// lookup arrays above.
        /// </summary>
        internal static GameTypes.GameType2 GameType { get; set; }
        #endregion


        #region Class functions

        /// <summary>
        /// Major and minor world version are separate settable values, zero until assigned.
        /// </summary>
        public static short WorldVersionMajor { get; set; }

        public static short WorldVersionMinor { get; set; }
        #endregion
        #region Class properties

        /// <summary>
        /// Each getter indexes its array by the integer value of GameType, so that value must lie
        /// in 0 to 3 or an IndexOutOfRangeException follows; slot 0 of each array is an empty
        /// string.
        /// </summary>
        internal static String GetGameName() { return Game_Names[((int)GameType)]; }
        internal static String GetMarkerFileName() { return Marker_Files[((int)GameType)]; }
        internal static String GetShortName() { return Short_Names[((int)GameType)]; }
        internal static String GetFolderName() { return Folder_Names[((int)GameType)]; }
        internal static String GetWorkFolder() { return Work_Folders[((int)GameType)]; }

        /// <summary>Work folders of all game types.</summary>
        public static String[] WorkFolders
        {
            get
            {
                // Returns the array itself, not a copy, so a caller writing into it changes the
                // folders every game type uses.
                return Work_Folders;
            }
        }

        /// <summary>Files the workers write in the work folder.</summary>
        internal enum ImportedFileType
        {
            MCA2Coder,
            TMP
        }

        /// <summary>The ending of each kind of file: a console region file, or its rewrite in progress.</summary>
        internal static String fileWithExtensions(ImportedFileType fileType)
        {
            // Any value other than MCA2Coder, including TMP, gets ".tmp".
            return fileType == ImportedFileType.MCA2Coder ? Constants.CHUNK_INDEX : ".tmp";
        }

        internal static String GetCurrentFolder() { return Current_Folder; }
        internal static void SetCurrentFolder(String value) { Current_Folder = value; }
        internal static String GetSaveFolder() { return Save_Folder; }
        internal static void SetSaveFolder(String value) { Save_Folder = value; }
        internal static String GetBackupFolder() { return Backup_Folder; }
        internal static void SetBackupFolder(String value) { Backup_Folder = value; }

        /// <summary>Spawn x value.</summary>
        internal static int SpawnX { get; set; }

        /// <summary>Spawn y value.</summary>
        internal static int SpawnY { get; set; }

        /// <summary>Spawn z value.</summary>
        internal static int SpawnZ { get; set; }

        internal static int GetWorldTime() { return World_Time; }
        internal static void SetWorldTime(int value) { World_Time = value; }
        internal static int GetWeatherValue() { return Weather_Value; }
        internal static void SetWeatherValue(int value) { Weather_Value = value; }

        #endregion


        #region Helpers

        /// <summary>Returns the default folder name.</summary>
        internal static String GetDefaultFolderName()
        {
            return StringLookup.StringTable.BtrlP05CKM(100212);
        }

        // Sets the game type from its short name.
        internal static Boolean DetectGameTypeFromName(String name)
        {
            // Matching is exact after lowercasing, so surrounding spaces make "850 " fail and
            // leave GameType as none; a null name throws.
            Boolean matchJava = name.ToLower() == "850";
            Boolean matchOld = name.ToLower() == "114070";
            Boolean matchNether = name.ToLower() == "108591";
            if (matchJava)
            {
                GameType = GameTypes.GameType2.Xbox360;
            }
            else if (matchOld)
            {
                GameType = GameTypes.GameType2.PS3;
            }
            else if (matchNether)
            {
                GameType = GameTypes.GameType2.WiiU;
            }
            else
            {
                GameType = GameTypes.GameType2.none;
            }

            // True exactly when one of the three names matched, which is also when GameType was
            // set to something other than none.
            return (matchJava || matchOld || matchNether) ? true : false;
        }

        /// <summary>Checks current folder and determines which game it is.</summary>
        internal static Boolean GetGameType(String path)
        {
            // Marker_Files slots 1 to 3 are tested against the Xbox360, PS3 and WiiU branches in
            // that order, so a folder holding both ops.json and level.dat is taken as Xbox360.
            Boolean hasJava = File.Exists(FileUtils.CheckFolderSep(path) + Marker_Files[1]);
            Boolean hasOld = File.Exists(FileUtils.CheckFolderSep(path) + Marker_Files[2]);
            Boolean hasNether = File.Exists(FileUtils.CheckFolderSep(path) + Marker_Files[3]);
            if (hasJava)
            {
                GameType = GameTypes.GameType2.Xbox360;
            }
            else if (hasOld)
            {
                GameType = GameTypes.GameType2.PS3;
            }
            else if (hasNether)
            {
                GameType = GameTypes.GameType2.WiiU;
            }
            else
            {
                GameType = GameTypes.GameType2.none;
            }

            // False when no marker file is present, with GameType then set to none.
            return (hasJava || hasOld || hasNether) ? true : false;
        }

        /// <summary>An unpacked save holds its game's marker file; the game type is set from it.</summary>
        internal static Boolean IsValidSaveFolder(String path)
        {
            // Calling this has the side effect of replacing GameType, even when the answer is
            // false.
            return GetGameType(path);
        }

        #endregion


    }

}
