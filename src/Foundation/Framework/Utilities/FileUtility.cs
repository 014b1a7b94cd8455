using System.IO;
using System.Windows;

namespace PhysXLab.Foundation.Framework.Utilities
{
    public static class FileUtility
    {
        private const string cNewFileName = "NewFile";

        /// <summary>
        /// The extension comes without its dot. The name is the base name followed by the first
        /// number that no file of the folder has yet, such as NewFile1.xml.
        /// </summary>
        public static string GenerateUniqueFileName(string inExtension, string inFolder)
        {
            string fileName;
            int number = 1;
            do
            {
                fileName = cNewFileName + number + "." + inExtension;
                number++;
            }
            while (File.Exists(Path.Combine(inFolder, fileName)));

            return fileName;
        }

        /// <summary>
        /// True when the file may be written. For a read-only file the user is asked whether to
        /// overwrite it, and on Yes its read-only attribute is cleared.
        /// </summary>
        public static bool CheckModifyReadOnlyFile(string inFilePath, string inCaption)
        {
            if (!File.Exists(inFilePath))
                return true;

            FileAttributes attributes = File.GetAttributes(inFilePath);
            if ((attributes & FileAttributes.ReadOnly) == 0)
                return true;

            MessageBoxResult result = MessageBox.Show("The file " + inFilePath + " is read-only. Do you want to overwrite it?",
                                                      inCaption, MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (result != MessageBoxResult.Yes)
                return false;

            File.SetAttributes(inFilePath, attributes & ~FileAttributes.ReadOnly);
            return true;
        }
    }
}
