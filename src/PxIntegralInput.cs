/*
 * A labelled whole-number input that keeps Value inside Min and Max and can also snap it to a
 * multiple or to a power of a base. Committed text is parsed and passed to ClampValue, and changes
 * to Value, Min or Max run the same clamp through one shared change callback, so every route into
 * Value goes through one rule. Writing Value inside the clamp re-enters the callback once, and the
 * recursion stops there because storing an unchanged value raises no change.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PhysXLab.Controls
{

    public partial class PxIntegralInput : UserControl
    {
        #region Properties

        /// <summary>
        /// Rechecking on Value changes means a value pushed in through a binding is clamped too.
        /// For example, with Max 100, setting 150 stores 100, and the nested callback then sees 100
        /// and writes nothing new.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(long), typeof(PxIntegralInput),
                new UIPropertyMetadata(0L, OnMinMaxValueChanged));

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(PxIntegralInput),
                new UIPropertyMetadata(""));

        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(long), typeof(PxIntegralInput),
                new UIPropertyMetadata(0L, OnMinMaxValueChanged));

        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(long), typeof(PxIntegralInput),
                new UIPropertyMetadata(100L, OnMinMaxValueChanged));

        public static readonly DependencyProperty DefaultProperty =
        DependencyProperty.Register("Default", typeof(long), typeof(PxIntegralInput),
            new UIPropertyMetadata(0L));

        /// <summary>
        /// When this is set it takes priority over PowerOf, because ClampValue checks it first and
        /// the two rules are never combined.
        /// </summary>
        public static readonly DependencyProperty MultipleOfProperty =
            DependencyProperty.Register("MultipleOf", typeof(long?), typeof(PxIntegralInput),
                new UIPropertyMetadata(null));

        public static readonly DependencyProperty PowerOfProperty =
            DependencyProperty.Register("PowerOf", typeof(long?), typeof(PxIntegralInput),
                new UIPropertyMetadata(null));

        #region Grid Columns

        /// <summary>
        /// These are star sizes, so by default the label gets 70 percent of the width and the input
        /// 30 percent.
        /// </summary>
        public static readonly DependencyProperty LabelColumnWidthProperty =
            DependencyProperty.Register("LabelColumnWidth", typeof(GridLength), typeof(PxIntegralInput),
                new UIPropertyMetadata(new GridLength(0.7, GridUnitType.Star)));

        public static readonly DependencyProperty InputColumnWidthProperty =
            DependencyProperty.Register("InputColumnWidth", typeof(GridLength), typeof(PxIntegralInput),
                new UIPropertyMetadata(new GridLength(0.3, GridUnitType.Star)));

        #endregion

        public static readonly DependencyProperty LabelHorizontalAlignmentProperty =
            DependencyProperty.Register("LabelHorizontalAlignment", typeof(HorizontalAlignment), typeof(PxIntegralInput),
                new UIPropertyMetadata(HorizontalAlignment.Left));


        public long Value
        {
            get { return (long)GetValue(ValueProperty); }

            set { SetValue(ValueProperty, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }

            set { SetValue(LabelProperty, value); }
        }

        public long Min
        {
            get { return (long)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        public long Max
        {
            get { return (long)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        public long Default
        {
            get { return (long)GetValue(DefaultProperty); }
            set { SetValue(DefaultProperty, value); }
        }

        public long? MultipleOf
        {
            get { return (long?)GetValue(MultipleOfProperty); }
            set { SetValue(MultipleOfProperty, value); }
        }

        public long? PowerOf
        {
            get { return (long?)GetValue(PowerOfProperty); }
            set { SetValue(PowerOfProperty, value); }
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

        public PxIntegralInput()
        {
            InitializeComponent();
        }

        #region Private members

        private static void OnMinMaxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PxIntegralInput)d).ClampValue();
        }

        /// <summary>
        /// The signature matches PxNumericTextBox.TextCommitHandler. Read-only boxes are ignored,
        /// and text that does not parse as a whole number leaves Value as it was. Int64.TryParse
        /// with integer styles also rejects exponent forms such as "1e3", which the numeric text
        /// box lets through.
        /// </summary>
        private void OnTextCommit(TextBox sender)
        {
            if (sender.IsReadOnly) return;

            long result;
            if(Int64.TryParse(sender.Text, out result))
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

        private void ClampValue(long inValue)
        {

            if (MultipleOf.HasValue)
            {
                // A non-multiple falls back to the current Value instead of being rounded: with
                // MultipleOf 4 and Value 8, typing 10 keeps 8. The no-argument overload passes
                // Value itself, so a value set directly is never rejected here, only
                // range-clamped.
                if (inValue % MultipleOf.Value != 0)
                    inValue = Value;
            }
            else if (PowerOf.HasValue)
            {
                // The exponent is rounded rather than the value, so the split between two powers
                // is their geometric mean. With base 2, input 90 gives 64, but 91 gives 128
                // because log2 of 91 is about 6.51. Zero gives an exponent of minus infinity and
                // so stays 0.
                double logValue = Math.Log(inValue, PowerOf.Value);
                double powValue = Math.Round(logValue);
                inValue = (long)Math.Pow(PowerOf.Value, powValue);
            }

            // The range check runs last and wins over the snapping. With PowerOf 2 and Max 100, an
            // input of 100 rounds up to 128 and is then stored as 100.
            if (inValue < Min)
                inValue = Min;
            else if (inValue > Max)
                inValue = Max;

            Value = inValue;
        }

        #endregion
    }
}
