/*
 * A user control that holds a three-component float vector with a main caption and one caption per
 * component, plus a range object for each component and a two-dimension flag, all as dependency
 * properties for binding. The class ties none of these together: it does not clamp X, Y or Z to
 * the ranges or react to Is2D. It only registers the properties and loads its layout.
 */
using PhysXLab.Foundation.Framework.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace PhysXLab.Controls
{
    public partial class PxVectorRealHorizontal : UserControl
    {
        /// <summary>
        /// The defaults are float literals because WPF rejects a registration whose default value
        /// does not match the property type; a plain 0.0 would be a double.
        /// </summary>
        public static readonly DependencyProperty XProperty = DependencyProperty.Register( "X", typeof( float ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( 0.0f ) );
        public static readonly DependencyProperty YProperty = DependencyProperty.Register( "Y", typeof( float ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( 0.0f ) );
        public static readonly DependencyProperty ZProperty = DependencyProperty.Register( "Z", typeof( float ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( 0.0f ) );
        /// <summary>
        /// The caption defaults are placeholder text that appears until the host sets real
        /// captions.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register( "Label", typeof( string ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( "Label" ) );
        public static readonly DependencyProperty LabelXProperty = DependencyProperty.Register( "LabelX", typeof( string ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( "Label X" ) );
        public static readonly DependencyProperty LabelYProperty = DependencyProperty.Register( "LabelY", typeof( string ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( "Label Y" ) );
        public static readonly DependencyProperty LabelZProperty = DependencyProperty.Register( "LabelZ", typeof( string ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( "Label Z" ) );
        /// <summary>
        /// The ranges default to null, so anything bound to them sees no range until the host
        /// assigns one.
        /// </summary>
        public static readonly DependencyProperty RangeXProperty = DependencyProperty.Register( "RangeX", typeof( IRange ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( null ) );
        public static readonly DependencyProperty RangeYProperty = DependencyProperty.Register( "RangeY", typeof( IRange ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( null ) );
        public static readonly DependencyProperty RangeZProperty = DependencyProperty.Register( "RangeZ", typeof( IRange ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( null ) );
        /// <summary>
        /// Defaults to false; nothing in this class reads the flag.
        /// </summary>
        public static readonly DependencyProperty Is2DProperty = DependencyProperty.Register( "Is2D", typeof( bool ), typeof( PxVectorRealHorizontal ), new UIPropertyMetadata( false ) );

        public float X
        {
            // The casts assume the stored value is a float, which the registration enforces for
            // any value set through SetValue.
            get { return (float)GetValue( XProperty ); }
            set { SetValue( XProperty, value ); }
        }

        public float Y
        {
            get { return (float)GetValue( YProperty ); }
            set { SetValue( YProperty, value ); }
        }

        public float Z
        {
            get { return (float)GetValue( ZProperty ); }
            set { SetValue( ZProperty, value ); }
        }

        public string Label
        {
            get { return (string)GetValue( LabelProperty ); }
            set { SetValue( LabelProperty, value ); }
        }

        public string LabelX
        {
            get { return (string)GetValue( LabelXProperty ); }
            set { SetValue( LabelXProperty, value ); }
        }

        public string LabelY
        {
            get { return (string)GetValue( LabelYProperty ); }
            set { SetValue( LabelYProperty, value ); }
        }

        public string LabelZ
        {
            get { return (string)GetValue( LabelZProperty ); }
            set { SetValue( LabelZProperty, value ); }
        }

        public IRange RangeX
        {
            get { return (IRange)GetValue( RangeXProperty ); }
            set { SetValue( RangeXProperty, value ); }
        }

        public IRange RangeY
        {
            get { return (IRange)GetValue( RangeYProperty ); }
            set { SetValue( RangeYProperty, value ); }
        }

        public IRange RangeZ
        {
            get { return (IRange)GetValue( RangeZProperty ); }
            set { SetValue( RangeZProperty, value ); }
        }

        public bool Is2D
        {
            get { return (bool)GetValue( Is2DProperty ); }
            set { SetValue( Is2DProperty, value ); }
        }

        public PxVectorRealHorizontal()
        {
            // Loads the XAML layout; the property defaults above already apply before it runs.
            InitializeComponent();
        }
    }
}
