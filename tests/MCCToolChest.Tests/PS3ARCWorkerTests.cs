/*
 * Round-trips a small folder tree through PS3ARCWorker: builds an archive from it, extracts it
 * elsewhere and compares the bytes of each file.
 */
using System;
using System.IO;
using MCCToolChest.MCSBCode.Workers;
using MCCToolChest.utils;
using Xunit;

namespace MCCToolChest.Tests
{
    public class PS3ARCWorkerTests : IDisposable
    {
        /// <summary>
        /// Ends with a separator so the paths below can be built by plain concatenation; Dispose
        /// removes the whole tree.
        /// </summary>
        private readonly string folder = FileUtils.CheckFolderSep(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void BuiltArchiveExtractsToTheSameFiles()
        {
            string source = folder + "source" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(source + "sub");
            File.WriteAllBytes(source + "a.bin", new byte[] { 1, 2, 3 });
            File.WriteAllBytes(Path.Combine(source, "sub", "b.txt"), new byte[300]);

            new PS3ARCWorker().BuildArchive(folder + "test.arc", source);
            string target = folder + "target" + Path.DirectorySeparatorChar;
            // target is not created here, so the extract must make it and its sub folder.
            new PS3ARCWorker().ExtractArchive(folder + "test.arc", target);

            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(target + "a.bin"));
            Assert.Equal(new byte[300], File.ReadAllBytes(Path.Combine(target, "sub", "b.txt")));
        }
    }
}
