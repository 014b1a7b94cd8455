/*
 * A progress bar whose status text is flagged while progress sits at zero and which returns itself
 * to zero two seconds after reaching 100. Each ProgressValue change sets the shared IsDataChanged
 * flag on the inner text block, and reaching 100 starts a one-shot timer. The timer tick stops
 * itself and resets the value, which runs the change callback again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace PhysXLab.Controls
{
    public partial class PxProgressBar : UserControl
    {
        #region Members
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(PxProgressBar),
                new UIPropertyMetadata("Loading..."));

        public static readonly DependencyProperty ProgressValueProperty =
            DependencyProperty.Register("ProgressValue", typeof(int), typeof(PxProgressBar),
                new UIPropertyMetadata(0, OnProgressValueChanged));

        private readonly DispatcherTimer m_Timer = new DispatcherTimer();
        #endregion

        public PxProgressBar()
        {
            InitializeComponent();
            m_Timer.Tick += OnTimerTick;
            m_Timer.Interval = TimeSpan.FromSeconds(2);
        }

        #region Properties
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public int ProgressValue
        {
            get { return (int)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }
        #endregion

        #region Private members

        private static void OnProgressValueChanged(DependencyObject targetObj, DependencyPropertyChangedEventArgs e)
        {
            PxProgressBar _this = targetObj as PxProgressBar;
            if (_this != null)
            {
                // The flag is true only at 0, so it is off for the whole run and comes on after
                // the reset. The initial 0 is a default and raises no callback, so until the first
                // change the flag keeps its own default of false.
                PxProperties.SetIsDataChanged(_this.m_TextBlock, (int)e.NewValue == 0);
                if ((int)e.NewValue == 100)
                    _this.m_Timer.IsEnabled = true;
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Disabling the timer first makes it fire once per arrival at 100. The reset does not
            // check the current value, so anything set during the two seconds is replaced with 0.
            m_Timer.IsEnabled = false;
            ProgressValue = 0;
        }

        #endregion
    }
}
