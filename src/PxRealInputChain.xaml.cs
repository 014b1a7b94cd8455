/*
 * Holds a pair of float values, X and Y, each with a caption, bounds and a default, and can chain
 * them so that editing one moves the other. With IsLinked set, a change to either value becomes a
 * delta that is added to the other value through its setter, which raises the other change
 * callback in turn. Two instance flags record which side started the chained update, so the echoed
 * callback returns at once instead of sending the delta back.
 */
using System.Windows;
using System.Windows.Controls;

namespace PhysXLab.Controls
{
    public partial class PxRealInputChain
    {
        public PxRealInputChain()
        {
            this.InitializeComponent();
        }

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(PxRealInputChain), new UIPropertyMetadata("PxRealInputChain"));
        public string Label
        {
            get
            { return (string)GetValue(LabelProperty); }
            set
            { SetValue(LabelProperty, value); }
        }

        public static readonly DependencyProperty LabelXProperty =
            DependencyProperty.Register("LabelX", typeof(string), typeof(PxRealInputChain), new UIPropertyMetadata("LabelX"));
        public string LabelX
        {
            get
            { return (string)GetValue(LabelXProperty); }
            set
            { SetValue(LabelXProperty, value); }
        }

        /// <summary>
        /// Every effective change of X runs OnXChanged, whether it comes from a setter, a binding
        /// or the chained update in OnYChanged. WPF raises the callback only when the new value
        /// differs from the old one.
        /// </summary>
        public static readonly DependencyProperty XProperty =
            DependencyProperty.Register("X", typeof(float), typeof(PxRealInputChain), new UIPropertyMetadata(0.0f, OnXChanged));
        public float X
        {
            get
            { return (float)GetValue(XProperty); }
            set
            { SetValue(XProperty, value); }
        }

        /// <summary>
        /// The float.MinValue default leaves X unbounded below, just as the float.MaxValue default
        /// of MaxX leaves it unbounded above.
        /// </summary>
        public static readonly DependencyProperty MinXProperty =
            DependencyProperty.Register("MinX", typeof(float), typeof(PxRealInputChain), new UIPropertyMetadata(float.MinValue));
        public float MinX
        {
            get
            { return (float)GetValue(MinXProperty); }
            set
            { SetValue(MinXProperty, value); }
        }

        public static readonly DependencyProperty MaxXProperty =
            DependencyProperty.Register("MaxX", typeof(float), typeof(PxRealInputChain), new UIPropertyMetadata(float.MaxValue));
        public float MaxX
        {
            get
            { return (float)GetValue(MaxXProperty); }
            set
            { SetValue(MaxXProperty, value); }
        }

        /// <summary>
        /// 0.0f must stay a float literal: metadata defaults have to match the registered type
        /// exactly, and a double 0.0 would make Register throw.
        /// </summary>
        public static readonly DependencyProperty DefaultXProperty =
            DependencyProperty.Register("DefaultX", typeof(float), typeof(PxRealInputChain), new UIPropertyMetadata(0.0f));
        public float DefaultX
        {
            get 
            { return (float)GetValue(DefaultXProperty); } 
            set
            { SetValue(DefaultXProperty, value); }
        }

        public static readonly DependencyProperty LabelYProperty =
            DependencyProperty.Register("LabelY", typeof(string), typeof(PxRealInputChain), new UIPropertyMetadata("LabelY"));
        public string LabelY
        {
            get
            { return (string)GetValue(LabelYProperty); }
            set
            { SetValue(LabelYProperty, value); }
        }

        public static readonly DependencyProperty YProperty =
            DependencyProperty.Register("Y", typeof(float), typeof(PxRealInputChain), new UIPropertyMetadata(0.0f, OnYChanged));
        public float Y
        {
            get
            { return (float)GetValue(YProperty); }
            set
            { SetValue(YProperty, value); }
        }

        public static readonly DependencyProperty MinYProperty =
            DependencyProperty.Register("MinY", typeof(float), typeof(PxRealInputChain), new UIPropertyMetadata(float.MinValue));
        public float MinY
        {
            get
            { return (float)GetValue(MinYProperty); }
            set
            { SetValue(MinYProperty, value); }
        }

        public static readonly DependencyProperty MaxYProperty =
            DependencyProperty.Register("MaxY", typeof(float), typeof(PxRealInputChain), new UIPropertyMetadata(float.MaxValue));
        public float MaxY
        {
            get
            { return (float)GetValue(MaxYProperty); }
            set
            { SetValue(MaxYProperty, value); }
        }

        public static readonly DependencyProperty DefaultYProperty =
            DependencyProperty.Register("DefaultY", typeof(float), typeof(PxRealInputChain), new UIPropertyMetadata(0.0f));
        public float DefaultY
        {
            get 
            { return (float)GetValue(DefaultYProperty); }
            set
            { SetValue(DefaultYProperty, value); }
        }

        /// <summary>
        /// False by default, so X and Y start out independent. It has no callback, so turning it on
        /// does not realign the values; only later changes are chained.
        /// </summary>
        public static readonly DependencyProperty IsLinkedProperty =
            DependencyProperty.Register("IsLinked", typeof(bool), typeof(PxRealInputChain), new UIPropertyMetadata(false));
        public bool IsLinked
        {
            get { return (bool)GetValue(IsLinkedProperty); }
            set { SetValue(IsLinkedProperty, value); }
        }

        /// <summary>
        /// Set by OnXChanged while it writes its delta into Y, so the resulting OnYChanged knows
        /// the change came from X and stops; m_IsChangedByY does the same in the other direction.
        /// </summary>
        private bool m_IsChangedByX;
        private bool m_IsChangedByY;

        private static void OnXChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vector = (PxRealInputChain)d;
            if (!vector.IsLinked)
                return;

            // This change is the echo of an OnYChanged update and already carries the delta;
            // clearing the flag and returning stops a ping-pong between the two properties.
            if (vector.m_IsChangedByY)
            {
                vector.m_IsChangedByY = false;
                return;
            }

            var newValue = (float)e.NewValue;
            // Only the difference is forwarded. If X goes from 1 to 3 while Y is 10, diffX is 2
            // and Y becomes 12, so the gap between them stays fixed.
            var diffX = newValue - (float)e.OldValue;
            // The flag brackets the write because SetValue runs OnYChanged synchronously. It is
            // cleared again afterwards because that callback does not run when adding the delta
            // leaves Y unchanged.
            vector.m_IsChangedByX = true;
            vector.Y += diffX;
            vector.m_IsChangedByX = false;
        }

        /// <summary>
        /// Y 값이 변경되었을 때의 이벤트입니다.
        /// </summary>
        /// <param name="d">해당 이벤트가 발생한 의존성 객체</param>
        /// <param name="e">이벤트 인자</param>
        private static void OnYChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vector = (PxRealInputChain)d;
            if (!vector.IsLinked)
                return;

            if (vector.m_IsChangedByX)
            {
                vector.m_IsChangedByX = false;
                return;
            }

            var newValue = (float)e.NewValue;
            var diffY = newValue - (float)e.OldValue;
            // Same bracketing as in OnXChanged, now marking Y as the origin so the X callback
            // returns without touching Y again.
            vector.m_IsChangedByY = true;
            vector.X += diffY;
            vector.m_IsChangedByY = false;
        }
    }
}
