/*
 * Collects WiiUGameFile entries by reading .sid files under a root folder. LoadFileList looks in
 * one subfolder per fixed name in _wiiuGames and then in each directory directly inside it.
 * results_Finded then turns every .sid file found into an entry through ProcessFile. ProcessFile
 * reads a name from the start of the .sid file and takes the size of the same-named file without
 * the .sid extension. It keeps the .sid bytes from offset 256 to the end as image data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

using Save_Manager.model;
using System.IO;
using System.Windows.Forms;
using Save_Manager.controls;
using Save_Manager.events;

namespace Save_Manager.workers
{
    public class WiiUFileWorker
    {  
        /// <summary>
        /// Folder names searched under the root, set in the constructor.
        /// </summary>
        private string[] _wiiuGames;
         
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<WiiUGameFile> LoadFileList(string saviineFolder, string readFolder)
        {
            System.Collections.Generic.List<WiiUGameFile> list = new System.Collections.Generic.List<WiiUGameFile>();
            string[] directories;
            // Only one level below each named folder is visited. Directory.GetDirectories does not
            // recurse here.
            foreach(string game in this._wiiuGames)
            {
                // Joined with the directory separator, so saviineFolder should not end with one.
                string path = saviineFolder + Path.DirectorySeparatorChar + game;
                if (System.IO.Directory.Exists(path))
                {
                    directories = System.IO.Directory.GetDirectories(path);
                    foreach(string dir in directories)
                    {
                        this.results_Finded(list, dir);
                    }
                }
            }
            return list;
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    private void results_Finded(System.Collections.Generic.List<WiiUGameFile> gameFiles, string dir)
        {
            // .sid files are matched directly in dir, not in its subfolders.
            string[] files = Directory.GetFiles(dir, "*.sid");
            WiiUGameFile item;
            foreach(string path in files)
            {
                item = this.ProcessFile(path);
                if (item != null)
                {
                    gameFiles.Add(item);
                }
            }
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    private WiiUGameFile ProcessFile(string path)
        {
            WiiUGameFile result = null;
            if (File.Exists(path))
            {
                // The BinaryReader takes over this stream and closes it when disposed.
                FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read);

                using (BinaryReader br = new BinaryReader(stream))
                {
                    // Removes the four-character ".sid" suffix to get the companion file's path.
                    // If that file is missing, FileInfo.Length throws FileNotFoundException.
                    string romPath = path.Substring(0, (path.Length - 4));
                    result = new WiiUGameFile();
                    // GetFileName runs first because it reads from offset 0. GetImageBytes then
                    // moves the position to 256 itself.
                    result.Name = GetFileName(br);
                    result.Path = romPath;
                    result.Size = ComputeFileSize(romPath);
                    result.ImageBytes = GetImageBytes(br);
                }
            }

            return result;
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    private string GetFileName(System.IO.BinaryReader br)
        {
            string result = "";
            System.Collections.Generic.List<byte> list = new System.Collections.Generic.List<byte>();

            byte readByte;
            do
            {
                // Bytes are read in pairs and only the second byte of each pair is kept, stopping
                // at a pair whose second byte is zero. For example, 00 41 00 42 00 00 gives "AB".
                // A file that ends first throws EndOfStreamException.
                readByte = br.ReadByte();
                readByte = br.ReadByte();
                if (readByte != 0)
                {
                    list.Add(readByte);
                }
            } while (readByte != 0) ;

            result = System.Text.Encoding.UTF8.GetString(list.ToArray());
            return result;
        }


	    [MethodImpl(MethodImplOptions.NoInlining)]
	    private byte[] GetImageBytes(BinaryReader br)
        {
	        // Returns everything from offset 256 to the end. A .sid file shorter than 256 bytes
	        // makes the size negative, and the allocation throws OverflowException. ReadBytes then
	        // replaces this array with its own.
	        byte[] array = new byte[br.BaseStream.Length - 256];
	        br.BaseStream.Position = 256L;
	        array = br.ReadBytes((int)br.BaseStream.Length - 256);
            return array;
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    private long ComputeFileSize(string path)
        {
            long result = new FileInfo(path).Length;
            return result;
        }

	    [MethodImpl(MethodImplOptions.NoInlining)]
	    private byte[] GetFileBytes(string path)
        {
            // Appends .sid to an extensionless path and returns null when that file is absent.
            string filePath = path + ".sid";
            byte[] result = null;
            if (File.Exists(filePath))
            {
                FileStream stream = File.Open(filePath, FileMode.Open);

                using (BinaryReader br = new BinaryReader(stream))
                {
                    long len = br.BaseStream.Length;
                    br.BaseStream.Seek(0, SeekOrigin.Begin);
                    result = new byte[len];
                    br.Read(result, 0, (int)len);
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WiiUFileWorker()
        {
            // Three fixed folder names. Only folders with these exact names are scanned.
            this._wiiuGames = new string[]
			{
				"000500301001300A",
				"000500301001310A",
				"000500301001320A"
			};
        }



    }
}
