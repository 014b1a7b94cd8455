/*
 * The recently used folders, most recent first, each listed once. The application that hosts the
 * file browser creates it and hands it in; the browser shows it in its folder combo box.
 */
using System.Collections.ObjectModel;

namespace PhysXLab.Foundation.Framework
{
    public class RecentFolders : ObservableCollection<string>
    {
        /// <summary>
        /// Setting a folder puts it first; a folder used again moves to the front. With no folder
        /// used yet this is empty.
        /// </summary>
        public string RecentlyUsedFolder
        {
            get { return Count > 0 ? this[0] : ""; }
            set
            {
                Remove(value);
                Insert(0, value);
            }
        }
    }
}
