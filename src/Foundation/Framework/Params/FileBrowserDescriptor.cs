using System.Windows.Media;

namespace PhysXLab.Foundation.Framework.Params
{
    public static class FileBrowserDescriptor
    {
        /// <summary>
        /// Gives the icon shown for a file; it is called with "" for the new-file item.
        /// </summary>
        public delegate ImageSource GetFileIconDelegate(string inFilePath);

        public delegate void FileSelectedDelegate(string inFilePath);
    }
}
