/*
 * A labelled decimal input that keeps a float Value between double Min and Max limits. Committed
 * text from a numeric text box is parsed and clamped, and changes to Value, Min or Max re-run the
 * same clamp through one change callback, so bound values are held in range too. The clamp writes
 * Value, which calls the callback once more and stops there because the value no longer changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace PhysXLab.Controls
{
    public partial class PxRealInput : UserControl
    {
        #region Properties

        /// <summary>
        /// Value is stored as float while the limits are double, so comparisons happen at double
        /// precision but a limit is narrowed to float when it is applied.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(float), typeof(PxRealInput),
                new UIPropertyMetadata(0f, OnMinMaxValueChanged));

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(PxRealInput),
                new UIPropertyMetadata(""));

        /// <summary>
        /// The limits default to the full double range, so with none set the clamp never changes a
        /// finite value.
        /// </summary>
        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(double), typeof(PxRealInput),
                new UIPropertyMetadata(double.MinValue, OnMinMaxValueChanged));

        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(double), typeof(PxRealInput),
                new UIPropertyMetadata(double.MaxValue, OnMinMaxValueChanged));

        public static readonly DependencyProperty DefaultProperty =
        DependencyProperty.Register("Default", typeof(double), typeof(PxRealInput),
            new UIPropertyMetadata(0d));

        #region Grid Columns

        public static readonly DependencyProperty LabelColumnWidthProperty =
            DependencyProperty.Register("LabelColumnWidth", typeof(GridLength), typeof(PxRealInput),
                new UIPropertyMetadata(new GridLength(0.7, GridUnitType.Star)));

        public static readonly DependencyProperty InputColumnWidthProperty =
            DependencyProperty.Register("InputColumnWidth", typeof(GridLength), typeof(PxRealInput),
                new UIPropertyMetadata(new GridLength(0.3, GridUnitType.Star)));

        #endregion

        public static readonly DependencyProperty LabelHorizontalAlignmentProperty =
            DependencyProperty.Register("LabelHorizontalAlignment", typeof(HorizontalAlignment), typeof(PxRealInput),
                new UIPropertyMetadata(HorizontalAlignment.Left));


        public float Value
        {
            get { return (float)GetValue(ValueProperty); }

            set { SetValue(ValueProperty, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }

            set { SetValue(LabelProperty, value); }
        }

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

        public double Default
        {
            get { return (double)GetValue(DefaultProperty); }
            set { SetValue(DefaultProperty, value); }
        }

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

        #endregion

        public PxRealInput()
        {
            InitializeComponent();
        }

        #region Private members

        private static void OnMinMaxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PxRealInput)d).ClampValue();
        }

        /// <summary>
        /// float.TryParse uses the current culture and accepts the separator and exponent forms the
        /// numeric text box lets through, such as 2.5e-3. Text that fails to parse leaves Value
        /// unchanged, and read-only boxes are skipped.
        /// </summary>
        private void OnTextCommit(TextBox sender)
        {
            if (sender.IsReadOnly) return;

            float result;
            if(float.TryParse(sender.Text, out result))
            {
                ClampValue(result);
            }

            // Show Value again, since a commit that leaves it unchanged does not update the one-way binding.
            sender.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
        }

        private void ClampValue()
        {
            ClampValue(Value);
        }

        private void ClampValue(float inValue)
        {

            // With Min 0 and Max 1, committing 1.5 stores 1 and committing -2 stores 0. NaN fails
            // both comparisons and is stored as it is.
            if (inValue < Min)
                inValue = (float)Min;
            else if (inValue > Max)
                inValue = (float)Max;

            Value = inValue;
        }
        #endregion
    }
}
