// Plain stand-in: the PS3 EDAT/SDAT encryption and decryption that PS3WorldUI asks for needs the
// console maker's keys, which this project does not have. Each step refuses with
// NotSupportedException, so PS3WorldUI shows its error message and no file is changed.
using System;

namespace Archiving
{
    public class ArchiveWriter
    {
        private const string NoKeys = "PS3 EDAT/SDAT crypto needs the console maker's keys, which this build does not have.";

        public void EncryptSdat(string folderName)
        {
            throw new NotSupportedException(NoKeys);
        }

        public void DecryptEDATtoPNG(string folderName)
        {
            throw new NotSupportedException(NoKeys);
        }

        public void DecryptEDATtoSFO(string folderName)
        {
            throw new NotSupportedException(NoKeys);
        }
    }
}
