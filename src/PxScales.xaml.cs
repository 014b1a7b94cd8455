/*
 * A user control that exposes a caption, an items object of any type, a selected index and add and
 * remove routed commands as dependency properties, so its XAML layout and outside markup can bind
 * to them. The class only registers these properties and loads its layout; it runs no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PhysXLab.Controls
{
    public partial class PxScales : UserControl
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register( "Label", typeof( string ), typeof( PxScales ), new UIPropertyMetadata( "" ) );
        /// <summary>
        /// Typed as object, so any collection or other value can be bound; it defaults to null
        /// until one is assigned.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register( "Items", typeof( object ), typeof( PxScales ), new UIPropertyMetadata( null ) );
        /// <summary>
        /// Defaults to -1, which is outside any zero-based index, so nothing counts as selected
        /// until a value is set.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register( "SelectedIndex", typeof( int ), typeof( PxScales ), new UIPropertyMetadata( -1 ) );
        /// <summary>
        /// Both commands default to null; a routed command only names an action, and its handlers
        /// are found by routing through the element tree.
        /// </summary>
        public static readonly DependencyProperty AddCommandProperty = DependencyProperty.Register( "AddCommand", typeof( RoutedCommand ), typeof( PxScales ), new UIPropertyMetadata( null ) );
        public static readonly DependencyProperty RemoveCommandProperty = DependencyProperty.Register( "RemoveCommand", typeof( RoutedCommand ), typeof( PxScales ), new UIPropertyMetadata( null ) );

        public PxScales()
        {
            // Loads the XAML layout, which must happen before any named child element is used.
            InitializeComponent();
        }

        public string Label
        {
            get { return (string)GetValue( LabelProperty ); }
            set { SetValue( LabelProperty, value ); }
        }

        public object Items
        {
            get { return GetValue( ItemsProperty ); }
            set { SetValue( ItemsProperty, value ); }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue( SelectedIndexProperty ); }
            set { SetValue( SelectedIndexProperty, value ); }
        }

        public RoutedCommand AddCommand
        {
            get { return (RoutedCommand)GetValue( AddCommandProperty ); }
            set { SetValue( AddCommandProperty, value ); }
        }

        public RoutedCommand RemoveCommand
        {
            get { return (RoutedCommand)GetValue( RemoveCommandProperty ); }
            set { SetValue( RemoveCommandProperty, value ); }
        }
    }
}
