/*
 * CheckFolderSep adds the platform separator to a folder name that lacks one. A name already
 * ending in either slash stays as it is, and an empty string comes back empty.
 */
using System.IO;
using MCCToolChest.utils;
using Xunit;

namespace MCCToolChest.Tests
{
    public class FileUtilsTests
    {
        [Fact]
        public void CheckFolderSepEndsAFolderWithOneSeparator()
        {
            Assert.Equal("world" + Path.DirectorySeparatorChar, FileUtils.CheckFolderSep("world"));
            Assert.Equal("world/", FileUtils.CheckFolderSep("world/"));
            Assert.Equal("world\\", FileUtils.CheckFolderSep("world\\"));
            Assert.Equal("", FileUtils.CheckFolderSep(""));
        }
    }
}
