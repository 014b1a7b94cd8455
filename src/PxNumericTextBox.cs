/*
 * A text box that filters typed characters so its text stays numeric, selects its content on
 * entry, and raises TextCommit when it loses keyboard focus. Each text input is checked by
 * ValidateInput against the current text, selection and caret. Return moves focus on, which in
 * turn raises the commit event for an owner to parse.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Globalization;

namespace PhysXLab.Controls
{

    public class PxNumericTextBox : TextBox
    {
        public static readonly DependencyProperty IsIntegralProperty =
            DependencyProperty.Register("IsIntegral", typeof(bool), typeof(PxNumericTextBox),
                new UIPropertyMetadata(false));

        public bool IsIntegral
        {
            get { return (bool)GetValue(IsIntegralProperty); }
            set { SetValue(IsIntegralProperty, value); }
        }

        public delegate void TextCommitHandler(TextBox sender);

        public event TextCommitHandler TextCommit;

		protected TraversalRequest m_TraversalRequest = new TraversalRequest(FocusNavigationDirection.Next);

        /// <summary>
        /// Digits always pass. The decimal separator passes only once and never in integral mode. A
        /// minus passes only at the start or after an exponent. An e or E passes once, and only
        /// after text that already parses as a double, so "1.5" may become "1.5e". A selection
        /// holding that character, or inSelection set to true, lifts the once-only limit. Anything
        /// else, such as letters or a plus sign, is rejected.
        /// </summary>
        public virtual bool ValidateInput(string inText, bool inSelection)
        {
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool isValidInputChar = false;

            if (Int32.TryParse(inText, out _))
            {
                isValidInputChar = true;
            }
            else if (inText == sep && !IsIntegral)
            {
                isValidInputChar = SelectedText.Contains(sep) || inSelection || !Text.Contains(sep);
            }
            else if (inText == "-")
            {
                int exponentIndex = Text.IndexOfAny(new char[] { 'e', 'E' });
                isValidInputChar = SelectedText.Contains("-") || inSelection || (!Text.StartsWith("-") && CaretIndex <= 0) ||
                                   (exponentIndex >= 0 && CaretIndex == exponentIndex + 1 && !Text.Substring(exponentIndex).Contains("-"));
            }
            else if (inText == "e" || inText == "E")
            {
                isValidInputChar = !Text.Contains("e") && !Text.Contains("E") && Double.TryParse(Text, out _);
            }

            return isValidInputChar;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Space is swallowed at key level, before it can become text input. Return is
            // swallowed too and instead moves focus to the next element, which triggers
            // OnLostKeyboardFocus and so the commit.
            e.Handled = (e.Key == Key.Space || e.Key == Key.Return);
			if (e.Key == Key.Return)
			{			
				// The same traversal request is reused for every Return press.
				MoveFocus(m_TraversalRequest);
			}
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !ValidateInput(e.Text, false);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // Select all text on first click when not dragging mouse to select a specific numeric value
            if (this.SelectionLength == 0 && m_TextSelectOnceFlag == false)
            {
                SelectAll();
                m_TextSelectOnceFlag = true;
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            SelectAll();
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // The flag is reset here so that the next first click after re-entering the box
            // selects all again.
            m_TextSelectOnceFlag = false;

            // The handler is copied to a local before the null check, and the event fires before
            // the base handling of the focus loss.
            var handler = TextCommit;
            if (handler != null)
                handler(this);

            base.OnLostKeyboardFocus(e);
        }

        private bool m_TextSelectOnceFlag = false;
    }
}
