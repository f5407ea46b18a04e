using System.IO;
using MCCToolChest.model;

namespace MCCToolChest.utils
{
    /// <summary>
    /// Reads and writes the world's game rules file, which sits in the work folder under the
    /// name that the import also copies it to.
    /// </summary>
    public static class GRFUtils
    {
        public static string GetGRFPath(string workingFolder)
        {
            return workingFolder + Working.GetWorkFolder() + StringLookup.StringTable.GetString(41488);
        }

        public static byte[] LoadGRF(string workingFolder)
        {
            return File.ReadAllBytes(GetGRFPath(workingFolder));
        }

        public static void UpdateGRF(string workingFolder, byte[] buffer)
        {
            File.WriteAllBytes(GetGRFPath(workingFolder), buffer);
        }
    }
}
