/*
 * Checks that the generated new-file name skips any name whose file already exists, using a
 * temporary folder removed afterwards.
 */
using System.IO;
using PhysXLab.Foundation.Framework.Utilities;
using Xunit;

namespace Controls.Tests
{
    public class FileUtilityTests
    {
        [Fact]
        public void UniqueFileNameSkipsNamesTheFolderHolds()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                string first = FileUtility.GenerateUniqueFileName("xml", folder);
                // Taking the first name forces the next call past it, so NewFile1.xml being taken
                // yields another name.
                File.WriteAllText(Path.Combine(folder, first), "");

                string next = FileUtility.GenerateUniqueFileName("xml", folder);
                Assert.EndsWith(".xml", next);
                Assert.False(File.Exists(Path.Combine(folder, next)));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
