/*
 * Lets the user pick one file through the standard open dialog, shows the chosen name, and offers
 * a second command to clear the choice. The SelectFile and RemoveFile routed commands are bound on
 * the control itself. Picking a file writes SelectedFile, and the SelectedFile change callback is
 * the one place that updates Label, IsFileSelected and ToolTip. After a pick, or after a removal
 * through the command, the shared FileSelected or FileRemoved command is executed on the main
 * window so other parts of the application can react.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using PhysXLab.Foundation.Framework;

namespace PhysXLab.Controls
{

    public partial class PxFileOpenDialogButton : UserControl
    {
        /// <summary>
        /// Changing this copies the new text into Label at once, even while a file is selected.
        /// Change callbacks do not run for default values, so Label starts empty and only takes
        /// this text when DefaultLabel changes or SelectedFile is cleared.
        /// </summary>
        public static readonly DependencyProperty DefaultLabelProperty =
            DependencyProperty.Register("DefaultLabel", typeof(string), typeof(PxFileOpenDialogButton),
                new UIPropertyMetadata("Choose a file...", OnDefaultLabelChanged));

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(PxFileOpenDialogButton),
                new UIPropertyMetadata(""));

        public static readonly DependencyProperty IsFileSelectedProperty =
            DependencyProperty.Register("IsFileSelected", typeof(bool), typeof(PxFileOpenDialogButton),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty SelectedFileProperty =
            DependencyProperty.Register("SelectedFile", typeof(string), typeof(PxFileOpenDialogButton),
            new UIPropertyMetadata("", OnSelectedFileChanged));

        public static RoutedCommand SelectFile = new RoutedCommand("SelectFile", typeof(PxFileOpenDialogButton));
        public static RoutedCommand RemoveFile = new RoutedCommand("RemoveFile", typeof(PxFileOpenDialogButton));

        #region "Properties"

        public PxFileOpenDialogButton()
        {
            InitializeComponent();
            CommandBinding commandBinding = new CommandBinding(SelectFile, OnSelectFileCommand);
            CommandBindings.Add(commandBinding);

            commandBinding = new CommandBinding(RemoveFile, OnRemoveFileCommand);
            CommandBindings.Add(commandBinding);
        }

        public string DefaultLabel
        {
            get { return (string)GetValue(DefaultLabelProperty); }
            set { SetValue(DefaultLabelProperty, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public bool IsFileSelected
        {
            get { return (bool)GetValue(IsFileSelectedProperty); }
            set { SetValue(IsFileSelectedProperty, value);}
        }

        public string SelectedFile
        {
            get { return (string)GetValue(SelectedFileProperty); }
            set { SetValue(SelectedFileProperty, value);}
        }

        /// <summary>
        /// These are plain properties rather than dependency properties, so they can be set in
        /// markup but not data-bound, and they are read only when the dialog is built.
        /// </summary>
        public string FileFilter { get; set; }
        public string FileDialogTitle { get; set; }

        #endregion

        #region "Private/protected members"

        private void OnSelectFileCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog() {
                Filter = FileFilter,
                Title = FileDialogTitle,
                DefaultExt = "*.*"
            };

            // ShowDialog returns true only when the user confirms a file, so a cancel leaves
            // SelectedFile and the label untouched.
            if (dlg.ShowDialog().Value)
            {
                SelectedFile = dlg.FileName;
                PxCommands.FileSelected.Execute(SelectedFile, Application.Current.MainWindow);
            }
        }

        private void OnRemoveFileCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // This guard turns the nested RemoveFile call from OnSelectedFileChanged into a no-op.
            // As a result, FileRemoved goes out only when a selected file is removed through this
            // command.
            if (IsFileSelected == false)
                return;

            SelectedFile = "";
            if(e != null)
                PxCommands.FileRemoved.Execute(this, Application.Current.MainWindow);
        }

        private static void OnDefaultLabelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var _this = d as PxFileOpenDialogButton;
            if (_this == null)
                return;

            _this.Label = _this.DefaultLabel;
        }

        /// <summary>
        /// Null and empty both count as no file. For a path such as scenes\box.xml, the label
        /// becomes "box" and the full path is kept as the tooltip.
        /// </summary>
        private static void OnSelectedFileChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var _this = d as PxFileOpenDialogButton;
            if (_this == null)
                return;

            string path = (string)e.NewValue;
            if (string.IsNullOrEmpty(path))
            {
                _this.Label = _this.DefaultLabel;
                _this.IsFileSelected = false;
                _this.ToolTip = null;
                // IsFileSelected is already false at this point, so the command returns at its
                // guard. Clearing SelectedFile from a binding therefore resets the display without
                // raising FileRemoved.
                RemoveFile.Execute(null, _this);
            }
            else
            {
                _this.Label = Path.GetFileNameWithoutExtension(path);
                _this.IsFileSelected = true;
                _this.ToolTip = path;
            }
        }

        #endregion
    }
}
