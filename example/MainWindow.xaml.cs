/*
 * Sets up an example window around the file browser and a scale list. The constructor gives the
 * browser a recent-folder list and one shared icon for every file. It shows the browser's file
 * choices in the status text, then starts browsing in the user's Documents folder. Routed command
 * handlers report a button's file choice or removal. They also grow or shrink the scale list,
 * which the scale control shares as one observable collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using PhysXLab.Foundation.Framework;

namespace ControlsExample
{
    public partial class MainWindow : Window
    {
        public static readonly RoutedCommand AddScale = new RoutedCommand("AddScale", typeof(MainWindow));
        public static readonly RoutedCommand RemoveScale = new RoutedCommand("RemoveScale", typeof(MainWindow));

        readonly ObservableCollection<string> m_ScaleItems = new ObservableCollection<string>() { "1:1", "1:2" };
        /// <summary>
        /// A 48 by 48 steel-blue square, returned for every path by the icon callback set below.
        /// </summary>
        readonly ImageSource m_FileIcon = new DrawingImage(new GeometryDrawing(Brushes.SteelBlue, null, new RectangleGeometry(new Rect(0, 0, 48, 48))));

        public MainWindow()
        {
            InitializeComponent();

            m_Scales.Items = m_ScaleItems;

            m_FileBrowser.RecentFolders = new RecentFolders();
            m_FileBrowser.GetFileIcon = inFilePath => m_FileIcon;
            m_FileBrowser.FileSelected += inFilePath => m_Status.Text = "The browser chose " + inFilePath;
            m_FileBrowser.SelectedFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            m_FileBrowser.Browse();
        }

        void OnFileSelected(object sender, ExecutedRoutedEventArgs e)
        {
            m_Status.Text = "The button chose " + e.Parameter;
        }

        void OnFileRemoved(object sender, ExecutedRoutedEventArgs e)
        {
            m_Status.Text = "The button cleared its file";
        }

        void OnAddScale(object sender, ExecutedRoutedEventArgs e)
        {
            // New names follow the count: from "1:1" and "1:2" the next is "1:3".
            m_ScaleItems.Add("1:" + (m_ScaleItems.Count + 1));
        }

        void OnRemoveScale(object sender, ExecutedRoutedEventArgs e)
        {
            // Only an index of zero or more removes an item, so a click with nothing selected
            // changes nothing.
            if (m_Scales.SelectedIndex >= 0)
                m_ScaleItems.RemoveAt(m_Scales.SelectedIndex);
        }
    }
}
