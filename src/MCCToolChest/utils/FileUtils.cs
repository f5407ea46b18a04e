using System;
using System.IO;
using System.Windows.Forms;

namespace MCCToolChest.utils
{
    /// <summary>
    /// File and folder helpers, and the open, save and folder dialogs the forms show.
    /// Each dialog helper returns the chosen path, or an empty string when the user cancels.
    /// </summary>
    public static class FileUtils
    {
        public static string PathSep
        {
            get { return Path.DirectorySeparatorChar.ToString(); }
        }

        /// <summary>
        /// Adds a separator to the end of a folder path that has none. A blank path is returned
        /// as it is.
        /// </summary>
        public static string CheckFolderSep(string folder)
        {
            if (string.IsNullOrEmpty(folder) || folder.EndsWith("\\") || folder.EndsWith("/"))
            {
                return folder;
            }
            return folder + PathSep;
        }

        public static bool CheckFolderExists(string folder)
        {
            return Directory.Exists(folder);
        }

        public static void CreateFolder(string folder)
        {
            Directory.CreateDirectory(folder);
        }

        public static void CreateDirectory(string folder)
        {
            Directory.CreateDirectory(folder);
        }

        public static void EnsureFolderExists(string folder)
        {
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Deletes the file if it is there, so that another file can be moved to its name.
        /// </summary>
        public static void FileIsExist(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        public static void FileMove(string source, string target)
        {
            File.Move(source, target);
        }

        public static void CopyFile(string source, string target)
        {
            File.Copy(source, target, true);
        }

        /// <summary>
        /// Returns null when the file is not there.
        /// </summary>
        public static byte[] ReadFile(string fileName)
        {
            return File.Exists(fileName) ? File.ReadAllBytes(fileName) : null;
        }

        public static void WriteFile(byte[] data, string fileName)
        {
            File.WriteAllBytes(fileName, data);
        }

        public static void WriteFile(MemoryStream stream, string fileName)
        {
            File.WriteAllBytes(fileName, stream.ToArray());
        }

        /// <summary>
        /// Reads a big-endian 16-bit value, as the console files store them.
        /// </summary>
        public static short ReadShort(BinaryReader reader)
        {
            byte[] bytes = reader.ReadBytes(2);
            return (short)((bytes[0] << 8) | bytes[1]);
        }

        /// <summary>
        /// A folder for a new world beside the given world folder, or in the documents folder
        /// when none is given.
        /// </summary>
        public static string GetDefaultPCFolderPath(string folder, string worldName)
        {
            string parent = string.IsNullOrWhiteSpace(folder) ? null : Path.GetDirectoryName(folder.TrimEnd('\\', '/'));
            if (string.IsNullOrEmpty(parent))
            {
                parent = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
            return CheckFolderSep(CheckFolderSep(parent) + worldName);
        }

        #region Dialogs

        /// <summary>
        /// Asks for a save file to open, starting in the folder of the last one opened.
        /// </summary>
        public static string ChangeConsoleType(string filter, string title, string lastFile, string defaultFolder)
        {
            string folder = string.IsNullOrWhiteSpace(lastFile) ? defaultFolder : Path.GetDirectoryName(lastFile);
            return ShowFileDialog(new OpenFileDialog(), title, filter, folder, null);
        }

        public static string SelectSaveFile(string folder, string filter)
        {
            return ShowFileDialog(new SaveFileDialog(), null, filter, folder, null);
        }

        public static string ShowOpenFileDialog(string title, string filter, string folder, string fileName)
        {
            return ShowFileDialog(new OpenFileDialog(), title, filter, folder, fileName);
        }

        public static string ShowSaveFileDialog(string title, string filter, string folder, string fileName)
        {
            return ShowFileDialog(new SaveFileDialog(), title, filter, folder, fileName);
        }

        public static string FilePathFromOpenDialog(string folder, string title, string filter, string fileName)
        {
            return ShowFileDialog(new OpenFileDialog(), title, filter, folder, fileName);
        }

        public static string FilePathFromSaveDialog(string folder, string title, string filter, string fileName)
        {
            return ShowFileDialog(new SaveFileDialog(), title, filter, folder, fileName);
        }

        public static string getOpenFileWithDefaults(string folder, string filter, string filterIndex, string title)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (!string.IsNullOrWhiteSpace(filterIndex))
            {
                dialog.FilterIndex = int.Parse(filterIndex);
            }
            return ShowFileDialog(dialog, title, filter, folder, null);
        }

        /// <summary>
        /// Opens a file with the given extension (".brd"); the description names the file type.
        /// </summary>
        public static string OpenFile(string extension, string description, string folder)
        {
            return ShowFileDialog(new OpenFileDialog(), null, description + "|*" + extension, folder, null);
        }

        public static string ShowSaveAsFileDialog(string extension, string description, string folder, string fileName)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = extension;
            return ShowFileDialog(dialog, null, description + "|*" + extension, folder, fileName);
        }

        public static string GetFolder(string folder, string description, IWin32Window owner, string detail)
        {
            if (!string.IsNullOrWhiteSpace(detail))
            {
                description = description + Environment.NewLine + detail;
            }
            return ShowFolderDialog(folder, description, owner);
        }

        public static string OpenFolderDialog(string folder, string description)
        {
            return ShowFolderDialog(folder, description, null);
        }

        public static string getPathToFolder(string folder, string description)
        {
            return ShowFolderDialog(folder, description, null);
        }

        private static string ShowFileDialog(FileDialog dialog, string title, string filter, string folder, string fileName)
        {
            using (dialog)
            {
                if (!string.IsNullOrEmpty(title))
                {
                    dialog.Title = title;
                }
                if (!string.IsNullOrEmpty(filter))
                {
                    dialog.Filter = filter;
                }
                if (!string.IsNullOrWhiteSpace(folder) && Directory.Exists(folder))
                {
                    dialog.InitialDirectory = folder;
                }
                if (!string.IsNullOrEmpty(fileName))
                {
                    dialog.FileName = fileName;
                }
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
            }
        }

        private static string ShowFolderDialog(string folder, string description, IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = description ?? string.Empty;
                if (!string.IsNullOrWhiteSpace(folder) && Directory.Exists(folder))
                {
                    dialog.SelectedPath = folder;
                }
                DialogResult result = (owner == null) ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                return result == DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }

        #endregion
    }
}
