/*
 * Declares the bindable state of a horizontal vector editor whose three components X, Y and Z are
 * 64-bit integers. Alongside the values it holds a heading label, one caption and one optional
 * IRange per component, and an Is2D flag. It matches the double-valued editor property for
 * property, differing only in the value type, and adds no callbacks, coercion or validation of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;
using PhysXLab.Foundation.Framework.Interfaces;

namespace PhysXLab.Controls
{
    public partial class PxVectorIntegralHorizontal : UserControl
    {
        public PxVectorIntegralHorizontal()
        {
            // Loads the markup half of this partial class before any of its elements are used.
            this.InitializeComponent();
        }

        /// <summary>
        /// The 0L literal matters: metadata defaults must be exactly the registered type, and a
        /// plain 0 would box an int, so Register would throw an ArgumentException when the type
        /// initializer runs.
        /// </summary>
        public static readonly DependencyProperty XProperty =
            DependencyProperty.Register("X", typeof(long), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata(0L));
        /// <summary>
        /// Reading casts straight to long, which holds because WPF checks every assigned value
        /// against the registered type.
        /// </summary>
        public long X
        {
            get 
            { return (long)GetValue(XProperty); } 
            set
            { SetValue(XProperty, value); }
        }

        public static readonly DependencyProperty YProperty =
            DependencyProperty.Register("Y", typeof(long), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata(0L));
        public long Y
        {
            get
            { return (long)GetValue(YProperty); }
            set
            { SetValue(YProperty, value); }
        }

        public static readonly DependencyProperty ZProperty =
            DependencyProperty.Register("Z", typeof(long), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata(0L));
        public long Z
        {
            get
            { return (long)GetValue(ZProperty); }
            set
            { SetValue(ZProperty, value); }
        }

        /// <summary>
        /// Heading for the whole vector; the per-component captions default to Label X, Label Y and
        /// Label Z.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata("Label"));
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public static readonly DependencyProperty LabelXProperty =
            DependencyProperty.Register("LabelX", typeof(string), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata("Label X"));
        public string LabelX
        {
            get { return (string)GetValue(LabelXProperty); }
            set { SetValue(LabelXProperty, value); }
        }

        public static readonly DependencyProperty LabelYProperty =
            DependencyProperty.Register("LabelY", typeof(string), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata("Label Y"));
        public string LabelY
        {
            get { return (string)GetValue(LabelYProperty); }
            set { SetValue(LabelYProperty, value); }
        }

        public static readonly DependencyProperty LabelZProperty =
            DependencyProperty.Register("LabelZ", typeof(string), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata("Label Z"));
        public string LabelZ
        {
            get { return (string)GetValue(LabelZProperty); }
            set { SetValue(LabelZProperty, value); }
        }

        /// <summary>
        /// The null default means no range is supplied for X; RangeY and RangeZ work the same way
        /// for their components.
        /// </summary>
        public static readonly DependencyProperty RangeXProperty =
            DependencyProperty.Register("RangeX", typeof(IRange), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata(null));
        public IRange RangeX
        {
            get { return (IRange)GetValue(RangeXProperty); }
            set { SetValue(RangeXProperty, value); }
        }

        public static readonly DependencyProperty RangeYProperty =
            DependencyProperty.Register("RangeY", typeof(IRange), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata(null));
        public IRange RangeY
        {
            get { return (IRange)GetValue(RangeYProperty); }
            set { SetValue(RangeYProperty, value); }
        }

        public static readonly DependencyProperty RangeZProperty =
            DependencyProperty.Register("RangeZ", typeof(IRange), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata(null));
        public IRange RangeZ
        {
            get { return (IRange)GetValue(RangeZProperty); }
            set { SetValue(RangeZProperty, value); }
        }

        /// <summary>
        /// Flag with a false default. No callback is attached, so setting it has an effect only
        /// through whatever reads or binds it.
        /// </summary>
        public static readonly DependencyProperty Is2DProperty =
            DependencyProperty.Register("Is2D", typeof(bool), typeof(PxVectorIntegralHorizontal), new UIPropertyMetadata(false));
        public bool Is2D
        {
            get { return (bool)GetValue(Is2DProperty); }
            set { SetValue(Is2DProperty, value); }
        }
    }
}
