/*
 * Lists the files of a chosen folder as FileBrowserItem entries and reports the one the user picks
 * through FileSelected. Browse gathers paths for the extension patterns, then a BackgroundWorker
 * walks them. Each item, with its icon from GetFileIcon, is built on the UI dispatcher and
 * appended after any suggestion or prepended items, and the finished list is published through
 * FileItems. A Browse issued while a scan runs cancels it and queues the newest request. In saving
 * mode the first item is an editable name that is checked when the user double-clicks it or
 * presses Return. In open mode a single click selects. GetFileIcon must be set before Browse, and
 * RecentFolders must be non-null before any selection or folder change.
 * FileItemDataTemplateSelector picks the editable or normal template from the item type.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;

using PhysXLab.Foundation.Framework;

using System.ComponentModel;
using PhysXLab.Foundation.Framework.Params;
using PhysXLab.Foundation.Framework.Utilities;

namespace PhysXLab.Controls
{
    public sealed partial class PxFileBrowserControl : UserControl
    {
        #region DependencyProperties

        public static readonly DependencyProperty FolderBrowserCaptionProperty =
            DependencyProperty.Register("FolderBrowserCaption", typeof(string), typeof(PxFileBrowserControl),
                                        new UIPropertyMetadata("Select a folder"));

        public static readonly DependencyProperty FolderPathLabelProperty =
            DependencyProperty.Register("FolderPathLabel", typeof(string), typeof(PxFileBrowserControl),
                                        new UIPropertyMetadata("Click to select a folder"));


        public static readonly DependencyProperty FolderPathLabelForegroundProperty =
            DependencyProperty.Register("FolderPathLabelForeground", typeof(Brush), typeof(PxFileBrowserControl),
                                        new UIPropertyMetadata(Brushes.Gray));

        /// <summary>
        /// The folder scanned by Browse. A path that does not exist yields no files, only the
        /// suggestion or prepended items.
        /// </summary>
        public static readonly DependencyProperty SelectedFolderProperty =
            DependencyProperty.Register("SelectedFolder", typeof(string), typeof(PxFileBrowserControl),
                                        new UIPropertyMetadata(""));

        public static readonly DependencyProperty RecentFoldersProperty =
            DependencyProperty.Register("RecentFolders", typeof(RecentFolders), typeof(PxFileBrowserControl),
                                        new UIPropertyMetadata(null));

        /// <summary>
        /// Write-only from code. It is assigned once per finished scan, in OnExtractIconComplete.
        /// </summary>
        public static readonly DependencyProperty FileItemsProperty =
            DependencyProperty.Register("FileItems", typeof(System.Collections.IEnumerable), typeof(PxFileBrowserControl),
                                        new UIPropertyMetadata(null));

        /// <summary>
        /// Holds the count of items built so far, not a percentage. MaxFileCount holds the total
        /// for the same scan, so 12 of 40 files means Progress 12 and MaxFileCount 40.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(int), typeof(PxFileBrowserControl),
                                        new UIPropertyMetadata(0));

        public static readonly DependencyProperty MaxFileCountProperty =
            DependencyProperty.Register("MaxFileCount", typeof(int), typeof(PxFileBrowserControl),
                                         new UIPropertyMetadata(1));

        /// <summary>
        /// False while a scan runs. Set to true only after a scan finishes without being
        /// superseded.
        /// </summary>
        public static readonly DependencyProperty IsProgressEndProperty =
            DependencyProperty.Register("IsProgressEnd", typeof(bool), typeof(PxFileBrowserControl),
                                        new UIPropertyMetadata(false));

        #endregion

        #region Properties

        /// <summary>
        /// Called on the UI thread for each file path, and with an empty string for the suggested
        /// save item. Browse refuses to run while this is null.
        /// </summary>
        public FileBrowserDescriptor.GetFileIconDelegate GetFileIcon { get; set; }

        #region Dependency Properties

        public string FolderBrowserCaption
        {
            get
            {
                return (string)GetValue(FolderBrowserCaptionProperty);
            }
            set
            {
                SetValue(FolderBrowserCaptionProperty, value);
            }
        }

        public string FolderPathLabel
        {
            get
            {
                return (string)GetValue(FolderPathLabelProperty);
            }
            set
            {
                SetValue(FolderPathLabelProperty, value);
            }
        }

        public Brush FolderPathLabelForeground
        {
            get { return (Brush)GetValue(FolderPathLabelForegroundProperty); }
            set { SetValue(FolderPathLabelForegroundProperty, value); }
        }

        public string SelectedFolder
        {
            get
            {
                return (string)GetValue(SelectedFolderProperty);
            }
            set
            {
                SetValue(SelectedFolderProperty, value);
            }
        }

        public RecentFolders RecentFolders
        {
            get
            {
                return (RecentFolders)GetValue(RecentFoldersProperty);
            }
            set
            {
                SetValue(RecentFoldersProperty, value);
            }
        }

        private System.Collections.IEnumerable FileItems
        {
            set
            {
                SetValue(FileItemsProperty, value);
            }
        }

        public int Progress
        {
            get
            {
                return (int)GetValue(ProgressProperty);
            }
            set
            {
                SetValue(ProgressProperty, value);
            }
        }

        public int MaxFileCount
        {
            get
            {
                return (int)GetValue(MaxFileCountProperty);
            }
            set
            {
                SetValue(MaxFileCountProperty, value);
            }
        }

        public bool IsProgressEnd
        {
            get
            {
            	return (bool)GetValue(IsProgressEndProperty); 
            }
            set
            {
            	SetValue(IsProgressEndProperty, value); 
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Switches the control into save mode. An editable suggested name is prepended, single
        /// clicks are ignored, and a choice is confirmed by double-click or Return.
        /// </summary>
        public bool IsSaving { get; set; }
        public string SavingFileExtension { get; set; }

        /// <summary>
        /// Semicolon-separated search patterns such as "*.xml;*.txt". Each part goes to
        /// Directory.GetFiles as it is.
        /// </summary>
        public string FileExtensions { get; set; }

        /// <summary>
        /// Used only when IsSaving is false. Copied into the list ahead of the scanned files on
        /// every Browse.
        /// </summary>
        public IEnumerable<FileBrowserItem> PrependItems { get; set; }


        private event FileBrowserDescriptor.FileSelectedDelegate m_fileSelected;
        /// <summary>
        /// Subscriptions are added and removed under a lock on the control. SetSelection reads the
        /// backing field directly to raise it.
        /// </summary>
        public event FileBrowserDescriptor.FileSelectedDelegate FileSelected
        {
            add
            {
                lock (this)
                {
                    m_fileSelected += value;
                }
            }

            remove
            {
                lock (this)
                {
                    m_fileSelected -= value;
                }
            }
        }

        #endregion

        #endregion

        #region GlobalMonoliticVariables

        /// <summary>
        /// Only one instance exists per control, so a new scan must wait for the running one to
        /// stop.
        /// </summary>
        readonly BackgroundWorker m_IconExtractor = new BackgroundWorker();
        /// <summary>
        /// Holds the latest Browse request made while the worker was busy. Each newer request
        /// overwrites it, so only the last one runs.
        /// </summary>
        ExtractIconData m_PendingExtractIconData;

        #endregion

        #region Texts

        private const string cTitleWarn = "PhysX Lab - Warning";
        private const string cWarnInvalidFileName = "A file name cannot contain the following characters: ";
        private const string cWarnEmptyName = "Please give a name.";
        /// <summary>
        /// Filled once in the constructor and shown in the invalid-name warning.
        /// </summary>
        readonly string cInvalidChars;

        #endregion

        /// <summary>
        /// Recreated by every Browse. It starts with the suggestion or prepended items, and scan
        /// results are appended to the instance current when the scan finishes.
        /// </summary>
        List<FileBrowserItem> SuggestOrPrependFileBrowserItems;

        public PxFileBrowserControl()
        {
            InitializeComponent();

            //Invalid filename chars are acquired. Since we still use '(' ')' on buttons > Folder and File select buttons.
            char[] charSet = System.IO.Path.GetInvalidFileNameChars();
            // Control characters are left out of the displayed list only. IsFileNameValid still
            // rejects them because it tests against the full set.
            for (int j = 0; j < charSet.Length; j++)
            {
                if (!char.IsControl(charSet[j]))
                {
                    cInvalidChars += charSet[j] + " ";
                }
            }

            // Progress reports and cancellation are both turned on. DoWork and Browse rely on
            // ReportProgress and CancelAsync.
            m_IconExtractor.WorkerReportsProgress = true;
            m_IconExtractor.WorkerSupportsCancellation = true;
            m_IconExtractor.ProgressChanged += OnExtractIconProgressChanged;
            m_IconExtractor.DoWork += OnExtractIconDoWork;
            m_IconExtractor.RunWorkerCompleted += OnExtractIconComplete;
        }

        #region Icon Extractor
        /// <summary>
        /// Runs on the UI thread once the worker stops, whether it finished or was cancelled.
        /// </summary>
        void OnExtractIconComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // A queued request means this result is stale. The worker is restarted with the queued
            // data and the result is never read, because reading Result after a cancellation
            // throws.
            if (m_PendingExtractIconData != null)
            {
                ExtractIconData pending = m_PendingExtractIconData;
                m_PendingExtractIconData = null;
                // The worker is no longer busy inside its own completed handler, so it can be
                // restarted here.
                m_IconExtractor.RunWorkerAsync(pending);
                return;
            }

            // Reached only with no queued request. The scanned items go after whatever Browse put
            // first, such as the editable suggestion.
            List<FileBrowserItem> outFileItems = (List<FileBrowserItem>)e.Result;
            foreach (FileBrowserItem current_file in outFileItems)
            {
                SuggestOrPrependFileBrowserItems.Add(current_file);
            }

            FileItems = SuggestOrPrependFileBrowserItems;
            IsProgressEnd = true;
        }

        /// <summary>
        /// Runs on a worker thread. It does no UI work itself and only sends each path to
        /// CreateNewFileItem on the UI thread.
        /// </summary>
        void OnExtractIconDoWork(object sender, DoWorkEventArgs e)
        {
            ExtractIconData param = e.Argument as ExtractIconData;
            BackgroundWorker worker = sender as BackgroundWorker;
            // The list is filled only from the UI thread through Invoke. Because Invoke blocks,
            // the adds and the worker's next read of the list never overlap.
            List<FileBrowserItem> newFileItems = new List<FileBrowserItem>(param.AllFiles.Count); //preallocate.

            int prog_num = 0;
            foreach (string cur_file in param.AllFiles)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // Synchronous, at ContextIdle priority. The worker waits until the UI thread has
                // built the item, and the Image and icon are created on the thread that owns them.
                param.MainDispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.ContextIdle,
                    new CreateNewFileItemDelegate(this.CreateNewFileItem),
                    newFileItems,
                    cur_file,
                    param.SelectedFolder
                );

                // Reports a running count starting at 1. OnExtractIconProgressChanged copies it
                // into Progress.
                worker.ReportProgress(++prog_num);
            }

            e.Result = newFileItems;
        }

        void OnExtractIconProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Progress = e.ProgressPercentage;
        }

        delegate void CreateNewFileItemDelegate(List<FileBrowserItem> ioFileItems, string inFile, string inSelectedFolder);

        /// <summary>
        /// Always runs on the UI thread. The item's name drops the extension while FilePath keeps
        /// the full path.
        /// </summary>
        void CreateNewFileItem(List<FileBrowserItem> ioFileItems, string inFile, string inSelectedFolder)
        {
            FileBrowserItem item = new FileBrowserItem()
            {
                FileName = System.IO.Path.GetFileNameWithoutExtension(inFile),
                FilePath = inFile,
                FileFolder = inSelectedFolder,
                FileImage = new Image() { Source = GetFileIcon(inFile) },
                Type = FileBrowserItem.ItemType.File
            };

            ioFileItems.Add(item);
        }

        /// <summary>
        /// Everything a scan needs, captured in Browse so the worker does not read dependency
        /// properties from its own thread.
        /// </summary>
        class ExtractIconData
        {
            public string SelectedFolder;
            public List<string> AllFiles;
            public System.Windows.Threading.Dispatcher MainDispatcher;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Order matters. The extension patterns and the leading items are built first, then the
        /// file paths are collected. The progress fields are reset before the worker starts, and
        /// focus is scheduled last.
        /// </summary>
        public void Browse()
        {
            // GetFileIcon is checked first, because every item built later calls it.
            if (GetFileIcon == null)
            {
                Log.Error("PxFileBrowserControl.Browse : GetFileIcon property is null.");
                return;
            }

            //Get Extensions
            string[] extensions;
            // Fallback order: FileExtensions, then "*." plus SavingFileExtension (so "xml" becomes
            // "*.xml"), then every file.
            if (string.IsNullOrEmpty(FileExtensions))
            {
                if (!string.IsNullOrEmpty(SavingFileExtension))
                {
                    extensions = new string[] { "*." + SavingFileExtension };
                    Log.Warn("PxFileBrowserControl.Browse : No file extension specified. Using SavingFileExtension: {0}", SavingFileExtension);
                }
                else
                {
                    extensions = new string[] { "*.*" };
                    Log.Warn("PxFileBrowserControl.Browse : No extension specified. Browsing every file: *.*");
                }
            }
            else
            {
                // A file that matches more than one pattern is listed once for each pattern.
                extensions = FileExtensions.Split(';');
            }

            SuggestOrPrependFileBrowserItems = new List<FileBrowserItem>();
            // Save mode puts the suggested name first. ProcessDoubleClick and SetEditableItemFocus
            // depend on it being at index 0.
            if (IsSaving)
            {
                //Generate Decent File Name To Suggest to The User
                string suggestionFileName = FileUtility.GenerateUniqueFileName(SavingFileExtension, SelectedFolder);
                // Only the bare name is kept. The folder and extension are added back when the
                // choice is confirmed.
                suggestionFileName = System.IO.Path.GetFileNameWithoutExtension(suggestionFileName);

                SuggestOrPrependFileBrowserItems.Add(new FileBrowserItem()
                {
                    FileName = suggestionFileName,
                    FileImage = new Image() { Source = GetFileIcon("") },
                    FileFolder = SelectedFolder,
                    Type = FileBrowserItem.ItemType.FileEdit,
                });
            }
            else if (PrependItems != null)
            {
                foreach(FileBrowserItem item in PrependItems)
                {
                    SuggestOrPrependFileBrowserItems.Add(item);
                }
            }


            //Get all files regarding the selected extension(s).
            List<string> AllFiles = new List<string>();
            if (Directory.Exists(SelectedFolder))
            {
                foreach (string ext in extensions)
                {
                    // Searches only the top level of the folder, not its subfolders.
                    string[] files = Directory.GetFiles(SelectedFolder, ext);
                    AllFiles.AddRange(files);
                }
            }

            ExtractIconData param = new ExtractIconData()
            {
                SelectedFolder = SelectedFolder,
                AllFiles = AllFiles,
                MainDispatcher = this.Dispatcher
            };

            // Reset on the UI thread before the worker starts. MaxFileCount is known now, because
            // all paths are collected up front.
            Progress = 0;
            IsProgressEnd = false;
            MaxFileCount = AllFiles.Count;

            // If the worker is busy, this request is queued and the running scan is cancelled.
            // OnExtractIconComplete then starts the queued one.
            if (!m_IconExtractor.IsBusy )
            {
                m_IconExtractor.RunWorkerAsync(param);
            }
            else
            {
                m_PendingExtractIconData = param;
                m_IconExtractor.CancelAsync();
            }

            if(IsSaving)
            {
                // Queued at ApplicationIdle so layout and item generation can run before the first
                // container is looked up.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new SetEditableItemFocusDelegate(this.SetEditableItemFocus));
            }
        }

        /// <summary>
        /// Confirms a choice in save mode only. The item at container index 0 is treated as the
        /// editable suggestion.
        /// </summary>
        private void ProcessDoubleClick(FileBrowserItem inSelectedFileItem)
        {
            if(!IsSaving)
            {
                return;
            }

            // Comparing against the first container's content tells the editable suggestion apart
            // from an existing file.
            ContentPresenter container = m_ItemsControl.ItemContainerGenerator.ContainerFromIndex(0) as ContentPresenter;
            if(container == null)
            {
                Log.Error("PxFileBrowserControl.ProcessDoubleClick : Can't grab the container for the first item");
                return;
            }

            FileBrowserItem presetItem = container.Content as FileBrowserItem;
            if(presetItem == null)
            {
                Log.Error("PxFileBrowserControl.ProcessDoubleClick : Can't grab the preset item from it's container!");
                return;
            }

            string theFilePath;
            if(presetItem == inSelectedFileItem)
            {
                //Check Input
                if (!IsFileNameValid(presetItem.FileName))
                {
                    // The user is shown a warning, then focus returns to the name box with its
                    // text selected so it can be corrected.
                    SetEditableItemFocus();
                    return;
                }

                // The path is built from the folder, the typed name and the save extension. Folder
                // "C:\Scenes", name "box" and extension "xml" give "C:\Scenes\box.xml".
                theFilePath = Path.Combine(inSelectedFileItem.FileFolder, inSelectedFileItem.FileName) +
                                                    "." + SavingFileExtension;

                inSelectedFileItem.FilePath = theFilePath;

            }
            else
            {
                theFilePath = inSelectedFileItem.FilePath;
            }

            //Check for Read-Only Files
            if(FileUtility.CheckModifyReadOnlyFile(theFilePath, cTitleWarn))
            {
                // Reached only when the read-only check returns true. Any other result leaves the
                // user in the browser without raising FileSelected.
                SetSelection(inSelectedFileItem);
            }
        }

        /// <summary>
        /// In open mode, a mouse-up selects at once. Clicks are ignored during a scan, while the
        /// list is still partial.
        /// </summary>
        private void ProcessSingleClick(FileBrowserItem inSelectedFileItem)
        {
            if(IsSaving || m_IconExtractor.IsBusy)
            {
                return;
            }

            SetSelection(inSelectedFileItem);
        }

        /// <summary>
        /// Returns false on empty input or any invalid file name character, and shows a warning box
        /// in either case.
        /// </summary>
        private bool IsFileNameValid(string inFileName)
        {
            // Either way, if the filename is null, return.
            if (string.IsNullOrEmpty(inFileName))
            {
                System.Windows.MessageBox.Show(cWarnEmptyName, cTitleWarn, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            //Filename Full Check.
            char[] invalidChars = Path.GetInvalidFileNameChars();
            bool hasNoErr = inFileName.IndexOfAny(invalidChars) < 0;
            if (!hasNoErr)
            {
                // The message lists only the printable invalid characters, space-separated.
                System.Windows.MessageBox.Show(cWarnInvalidFileName + cInvalidChars, cTitleWarn, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            return hasNoErr;
        }

        /// <summary>
        /// Does nothing when no handler is attached. In that case the recent folder is not updated
        /// either.
        /// </summary>
        private void SetSelection(FileBrowserItem inSelectedFileItem)
        {
            if (m_fileSelected != null)
            {
                m_fileSelected(inSelectedFileItem.FilePath);
                // RecentFolders must be set, since it is dereferenced here.
                RecentFolders.RecentlyUsedFolder = inSelectedFileItem.FileFolder;
            }
        }

        private delegate void SetEditableItemFocusDelegate();

        /// <summary>
        /// Gives keyboard focus to the first item's TextBox and selects all its text. It returns
        /// quietly if that container has not been generated yet.
        /// </summary>
        private void SetEditableItemFocus()
        {
            //Set Focus to first - editable - item
            ContentPresenter itemPres = m_ItemsControl.ItemContainerGenerator.ContainerFromIndex(0) as ContentPresenter;
            if (itemPres == null)
            {
                return;
            }
            
            // Assumes the editable template's root visual is a StackPanel that directly contains
            // the TextBox.
            StackPanel itemPnl = VisualTreeHelper.GetChild(itemPres, 0) as StackPanel;
            if (itemPnl == null)
            {
                Log.Error("PxFileBrowserControl.SetEditableItemFocus : Can't get the desired stack panel. Visual Tree has been modified.");
                return;
            }

            foreach (var uiElem in itemPnl.Children)
            {
                if(uiElem is TextBox)
                {
                    TextBox textBox = (TextBox)uiElem;
                    textBox.SelectionStart = 0;
                    textBox.SelectionLength = textBox.Text.Length;
                    textBox.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Records the folder as recent before scanning. ComboBox_KeyDown and the folder dialog use
        /// this path, while the combo selection calls Browse directly.
        /// </summary>
        private void SetFolderAndBrowse(string inFolder)
        {
            RecentFolders.RecentlyUsedFolder = inFolder;
            SelectedFolder = inFolder;
            Browse();
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Mouse-up drives the single-click path. In open mode, the first click of a double-click
        /// already selects.
        /// </summary>
        private void OnItemMouseUp(object sender, MouseButtonEventArgs e)
        {
            FileBrowserItem fileItem = ((FrameworkElement)sender).DataContext as FileBrowserItem;
            if (fileItem == null)
            {
                Log.Error("PxFileBrowserControl.OnItemMouseUp : Selected item isn't a FileBrowserItem object!");
                return;
            }

            ProcessSingleClick(fileItem);
            e.Handled = true;
        }

        private void OnItemMouseDown(object sender, MouseButtonEventArgs e)
        {
            FileBrowserItem fileItem = ((FrameworkElement)sender).DataContext as FileBrowserItem;
            if (fileItem == null)
            {
                Log.Error("PxFileBrowserControl.OnItemMouseDown : Selected item isn't a FileBrowserItem object!");
                return;
            }

            // A mouse-down with ClickCount of 2 or more is treated as a double-click. The event is
            // marked handled either way.
            if (e.ClickCount >= 2)
            {
                ProcessDoubleClick(fileItem);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Pressing Return in the editable name box confirms like a double-click.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ProcessDoubleClick(((FrameworkElement)sender).DataContext as FileBrowserItem);
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(e.AddedItems.Count > 0)
            {
                // Uses the first newly selected entry's text as the folder. Unlike typed text, it
                // is not recorded in RecentFolders.
                SelectedFolder = e.AddedItems[0].ToString();
                Browse();
            }
        }

        /// <summary>
        /// Pressing Return in the combo box browses whatever folder text was typed, and stops the
        /// key from going further.
        /// </summary>
        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                SetFolderAndBrowse(((ComboBox)sender).Text);
                
                e.Handled = true;
            }
        }

        #endregion
        
        /// <summary>
        /// Uses a file-open dialog as a folder picker. Whatever the dialog returns is reduced to a
        /// folder path, and a cancelled dialog changes nothing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog FolderBrowser = new Microsoft.Win32.OpenFileDialog();
            
            FolderBrowser.InitialDirectory = RecentFolders.RecentlyUsedFolder;
            FolderBrowser.Title = "Select a Folder";
            FolderBrowser.CheckFileExists = false;
            FolderBrowser.CheckPathExists = true;

            // Set validate names and check file exists to false otherwise windows will
            // not let you select "Folder Selection."
            FolderBrowser.ValidateNames = false;

            // With ValidateNames off and the default name "(Get Folder)", the user can open a
            // folder and press Open without choosing a file.
            FolderBrowser.Multiselect = false;

            // Always default to Folder Selection.
            FolderBrowser.FileName = "(Get Folder)";
            // Shows every file so the user can also pick one to mean its folder.
            FolderBrowser.Filter = "*.*|*.*";

            string folderpath = null;
            if(FolderBrowser.ShowDialog() == true)
            {
                string path = FolderBrowser.FileName;

                // If the user has selected a file as the folder name, remove the file name.
                if (File.Exists(path))
                {
                    // For an existing file, the path is cut at the last backslash and the
                    // backslash is put back. "C:\Scenes\a.xml" becomes "C:\Scenes\".
                    folderpath = path.Remove(path.LastIndexOf('\\'));
                    folderpath += "\\";
                }
                else
                {
                    //remove trailing '(get folder)'
                    int getFolderIndex = path.LastIndexOf('(');
                    // Removes the placeholder name. "C:\Scenes\(Get Folder)" becomes "C:\Scenes\",
                    // keeping the trailing backslash.
                    folderpath = getFolderIndex >= 0 ? path.Remove(getFolderIndex) : path;
                }
            }

            if(folderpath != null)
            {
                SetFolderAndBrowse(folderpath);
                e.Handled = true;
            }
        }

    }

    public class FileItemDataTemplateSelector : DataTemplateSelector
    {
        public FileItemDataTemplateSelector()
        {
        }

        /// <summary>
        /// Returns null for anything other than a FileBrowserItem, or when no enclosing
        /// PxFileBrowserControl is found, so WPF falls back to its default handling.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null || !(item is FileBrowserItem))
            {
                return null;
            }

            //Looks Parent ItemsControl
            DependencyObject itemsControl = VisualTreeHelper.GetParent(container);
            // Climbs the visual tree from the item container until it reaches the browser control
            // or runs out of parents.
            while (!(itemsControl is PxFileBrowserControl) && itemsControl != null)
            {
                itemsControl = VisualTreeHelper.GetParent(itemsControl);

            }

            if (itemsControl == null)
            {
                return null;
            }

            PxFileBrowserControl fileBrowserControl = (PxFileBrowserControl)itemsControl;

            FileBrowserItem fileItem = (FileBrowserItem)item;

            //Decide if the item needs Editable or Normal FileItem Template?
            if (fileItem.Type == FileBrowserItem.ItemType.FileEdit)
            {
                // Looks up the template keys on the found control. FindResource throws if the key
                // is missing, and a non-template resource gives null.
                return fileBrowserControl.FindResource("FileItem_Editable") as DataTemplate;
            }
            else
            {
                return fileBrowserControl.FindResource("FileItem_Normal") as DataTemplate;
            }
        }
    }
}
