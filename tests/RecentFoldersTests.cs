/*
 * Checks the recent-folder list: empty text before any use, newest first, and a reused folder
 * moved forward once.
 */
using PhysXLab.Foundation.Framework;
using Xunit;

namespace Controls.Tests
{
    public class RecentFoldersTests
    {
        [Fact]
        public void FolderUsedAgainMovesToTheFrontAndIsListedOnce()
        {
            var folders = new RecentFolders();
            Assert.Equal("", folders.RecentlyUsedFolder);

            folders.RecentlyUsedFolder = "first";
            folders.RecentlyUsedFolder = "second";
            Assert.Equal("second", folders.RecentlyUsedFolder);

            // "first" moves from index 1 to 0, leaving two entries.
            folders.RecentlyUsedFolder = "first";
            Assert.Equal(new[] { "first", "second" }, folders);
        }
    }
}
