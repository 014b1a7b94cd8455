/*
 * A labelled numeric input that keeps Value between Min and Max. Any change to Value, Min or Max
 * through the property system runs OnMinMaxValueChanged, which clamps the current Value. Committed
 * text from an editable TextBox is parsed and clamped the same way before it is stored. Min and
 * Max default to the full double range, so a new instance clamps nothing until a bound is set. The
 * width and alignment properties are plain values with no change callbacks.
 */
using System.Windows;
using System.Windows.Controls;

namespace PhysXLab.Controls
{
    /// <summary>
    /// Interaction logic for PxDoubleInput.xaml
    /// </summary>
    public partial class PxDoubleInput : UserControl
    {
        /// <summary>
        /// Writing this goes through SetValue, so the value is clamped right after it is stored.
        /// With Min 0 and Max 10, setting 15 stores 15, then the callback writes 10.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set 
            {
                SetValue(ValueProperty, value);
            }
        }

        public string Label
        {
            get
            {
                return (string)GetValue(LabelProperty);
            }
            set
            {
                SetValue(LabelProperty, value);
            }
        }

        /// <summary>
        /// Lowering or raising a bound re-clamps the current Value at once. With Value 3, setting
        /// Min to 5 moves Value to 5.
        /// </summary>
        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        /// <summary>
        /// Has no change callback. Nothing in this class reads it, so it does not affect clamping
        /// or Value.
        /// </summary>
        public double Default
        {
            get { return (double)GetValue(DefaultProperty); }
            set
            {
                SetValue(DefaultProperty, value);
                
            }
        }

        /// <summary>
        /// Star-sized by default: 0.7 here and 0.3 for InputColumnWidth, which are proportional
        /// weights.
        /// </summary>
        public GridLength LabelColumnWidth
        {
            get { return (GridLength)GetValue(LabelColumnWidthProperty); }
            set { SetValue(LabelColumnWidthProperty, value); }
        }

        public GridLength InputColumnWidth
        {
            get { return (GridLength)GetValue(InputColumnWidthProperty); }
            set { SetValue(InputColumnWidthProperty, value); }
        }

        public HorizontalAlignment LabelHorizontalAlignment
        { 
            get { return (HorizontalAlignment)GetValue(LabelHorizontalAlignmentProperty); }
            set { SetValue(LabelHorizontalAlignmentProperty, value); }
        }
        /// <summary>
        /// Value shares the clamping callback with Min and Max. When a clamp changes Value, the
        /// callback runs once more, finds the value in range and makes no further change. WPF
        /// raises no change when the new value equals the old one.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(PxDoubleInput),
                                                                                              new UIPropertyMetadata(0.0, OnMinMaxValueChanged));

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(PxDoubleInput),
                                                                                               new UIPropertyMetadata(""));

        public static readonly DependencyProperty MinProperty = DependencyProperty.Register("Min", typeof(double), typeof(PxDoubleInput),
                                                                                            new UIPropertyMetadata(double.MinValue, OnMinMaxValueChanged));

        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register("Max", typeof(double), typeof(PxDoubleInput),
                                                                                            new UIPropertyMetadata(double.MaxValue, OnMinMaxValueChanged));

        public static readonly DependencyProperty DefaultProperty = DependencyProperty.Register("Default", typeof(double), typeof(PxDoubleInput),
                                                                                                new UIPropertyMetadata(0.0));

        public static readonly DependencyProperty LabelColumnWidthProperty = DependencyProperty.Register("LabelColumnWidth", typeof(GridLength), typeof(PxDoubleInput),
                                                                                                          new UIPropertyMetadata(new GridLength(0.7, GridUnitType.Star)));

        public static readonly DependencyProperty InputColumnWidthProperty = DependencyProperty.Register("InputColumnWidth", typeof(GridLength), typeof(PxDoubleInput),
                                                                                                          new UIPropertyMetadata(new GridLength(0.3, GridUnitType.Star)));

        public static readonly DependencyProperty LabelHorizontalAlignmentProperty = DependencyProperty.Register("LabelHorizontalAlignment", typeof(HorizontalAlignment), typeof(PxDoubleInput), 
                                                                                                          new UIPropertyMetadata(HorizontalAlignment.Left));
        public PxDoubleInput()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The same callback serves all three properties. It ignores which one changed and always
        /// re-clamps the instance's current Value.
        /// </summary>
        static void OnMinMaxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PxDoubleInput)d).ClampValue();
        }

        /// <summary>
        /// Read-only boxes are skipped, so display-only inputs never write back. Text that does not
        /// parse is ignored and Value keeps its old number.
        /// </summary>
        void OnTextCommit(TextBox sender)
        {
            if(!sender.IsReadOnly)
            {
                double newValue;
                // Parses with the current culture's number format, so the decimal separator
                // follows the user's locale.
                if (double.TryParse(sender.Text, out newValue))
                {
                    ClampValue(newValue);
                }
            }
        }

        void ClampValue()
        {
            ClampValue(Value);
        }

        /// <summary>
        /// Min is tested first and Max only in the else branch. A NaN input fails both comparisons
        /// and is stored as it is.
        /// </summary>
        void ClampValue(double inValue)
        {
            if (inValue < Min)
            {
                inValue = Min;
            }
            else if (inValue > Max)
            {
                inValue = Max;
            }
            Value = inValue;
        }
    }
}
