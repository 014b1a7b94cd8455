using System.Windows.Controls;

namespace PhysXLab.Foundation.Framework.Params
{
    /// <summary>
    /// One item of the file browser: a file, or the editable new-file item of a saving browser.
    /// </summary>
    public class FileBrowserItem
    {
        public enum ItemType { File, FileEdit }

        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string FileFolder { get; set; }
        public Image FileImage { get; set; }
        public ItemType Type { get; set; }
    }
}
