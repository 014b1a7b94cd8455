/*
 * Lets the user reorder three labels by dragging them sideways on a canvas, and stores the
 * arrangement in an integer Order: codes 0 to 5 stand for the six permutations and 6 for a
 * separate through mode. The canvas mouse handlers drive a small drag state machine. A press on a
 * label captures the mouse, movement past the system drag threshold starts the drag, and each
 * later move slides the label and tracks the slot under it. On release the labels snap back to
 * slots and Order is recomputed. Each label's slot is kept in m_LocationStateLookup and each
 * slot's Canvas.Right offset in m_CanvasPositionLookup; the drag code and the Order change
 * callback both share these. The through checkbox saves the previous Order so it can be restored
 * later.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PhysXLab.Controls
{
    public partial class PxXYZOrdering : UserControl
    {
        /// <summary>
        /// Every change to Order, whether from a binding, the checkbox handler or DragEnd, runs
        /// OnOrderChanged, which moves the labels to match.
        /// </summary>
        public static readonly DependencyProperty OrderProperty = DependencyProperty.Register( "Order", typeof( int ), typeof( PxXYZOrdering ), new UIPropertyMetadata( 0, new PropertyChangedCallback( OnOrderChanged ) ) );
        /// <summary>
        /// Set from Order by TranslateOrderToLocationState and cleared when a drag starts; while it
        /// is true, the computed order is always 6.
        /// </summary>
        public static readonly DependencyProperty IsThroughProperty = DependencyProperty.Register( "IsThrough", typeof( bool ), typeof( PxXYZOrdering ), new UIPropertyMetadata( false ) );
        /// <summary>
        /// The Order value for through mode, one past the six permutation codes 0 to 5.
        /// </summary>
        protected const int THROUGH_STATE = 6;
        /// <summary>
        /// The slots a label can occupy; ENone means the drag has not reached a slot other than the
        /// label's own.
        /// </summary>
        protected enum LocationState { ELeft, ECenter, ERight, ENone };

        /// <summary>
        /// m_IsMouseDown is true from a press on a label until release; m_IsDragging becomes true
        /// only after the movement threshold is crossed.
        /// </summary>
        protected bool m_IsMouseDown;
        protected bool m_IsDragging;
        protected double m_InitialCanvasPosition;
        protected Point m_StartMousePoint;
        protected UIElement m_SelectedLabel;
        protected LocationState m_SelectedLocationState;
        /// <summary>
        /// The Order saved when through mode was switched on, or -1 when nothing is saved.
        /// </summary>
        protected int m_OrderBeforeThrough;
        /// <summary>
        /// A scratch map from Canvas.Right offset to label; it is filled and emptied within
        /// UpdateLocationStates and keeps its keys in ascending order.
        /// </summary>
        protected SortedDictionary<double, UIElement> m_LocationSorter;
        /// <summary>
        /// Maps each slot to its Canvas.Right offset, read from the layout at construction.
        /// DetermineLocationState expects ELeft &gt; ECenter &gt; ERight, because Canvas.Right
        /// grows toward the left.
        /// </summary>
        protected Dictionary<LocationState, double> m_CanvasPositionLookup;
        /// <summary>
        /// Holds each label's current slot; Order and the label positions set by
        /// ResetCanvasPosition are both derived from it.
        /// </summary>
        protected Dictionary<UIElement, LocationState> m_LocationStateLookup;

        public int Order
        {
            get { return (int)GetValue( OrderProperty ); }
            set { SetValue( OrderProperty, value ); }
        }

        public bool IsThrough
        {
            get { return (bool)GetValue( IsThroughProperty ); }
            set { SetValue( IsThroughProperty, value ); }
        }

        protected static void OnOrderChanged( DependencyObject targetObj, DependencyPropertyChangedEventArgs e )
        {
            PxXYZOrdering control = targetObj as PxXYZOrdering;
            if ( control == null )
                return;

            control.UpdateOrdering( (int)e.NewValue );
        }

        public PxXYZOrdering()
        {
            InitializeComponent();

            // Preview events tunnel, so the canvas sees a press on a child label before the label
            // itself handles it.
            m_Canvas.PreviewMouseLeftButtonDown += Canvas_PreviewMouseLeftButtonDown;
            m_Canvas.PreviewMouseLeftButtonUp += Canvas_PreviewMouseLeftButtonUp;
            m_Canvas.PreviewMouseMove += Canvas_PreviewMouseMove;

            m_LocationSorter = new SortedDictionary<double, UIElement>();

            // The starting slots match Order 0; the default Order never raises OnOrderChanged, so
            // the slots are set here instead.
            m_LocationStateLookup = new Dictionary<UIElement,
                                        LocationState>() { { m_LabelX, LocationState.ELeft },
                                                            { m_LabelY, LocationState.ECenter },
                                                            { m_LabelZ, LocationState.ERight } };

            // The slot offsets are read from the labels as placed by InitializeComponent, which is
            // why this must follow that call.
            m_CanvasPositionLookup = new Dictionary<LocationState,
                                        double>() { { LocationState.ELeft, Canvas.GetRight( m_LabelX ) },
                                                    { LocationState.ECenter, Canvas.GetRight( m_LabelY ) },
                                                    { LocationState.ERight, Canvas.GetRight( m_LabelZ ) } };

            m_OrderBeforeThrough = -1;
        }

        public void UpdateOrdering( int inOrder )
        {
            // Slots are set first because ResetCanvasPosition reads them to place the labels.
            TranslateOrderToLocationState( inOrder );
            ResetCanvasPosition();
        }

        protected void Canvas_PreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs inMouseButtonEventArgs )
        {
            // Presses on the empty canvas or on anything other than a Label are left alone.
            if ( Object.ReferenceEquals( m_Canvas, inMouseButtonEventArgs.Source ) )
                return;

            if ( !( inMouseButtonEventArgs.Source is Label ) )
                return;

            m_IsMouseDown = true;
            m_StartMousePoint = inMouseButtonEventArgs.GetPosition( m_Canvas );
            m_SelectedLabel = inMouseButtonEventArgs.Source as UIElement;
            // Capturing the mouse keeps move and release events coming while the pointer is
            // outside the label.
            if ( m_SelectedLabel != null )
                m_SelectedLabel.CaptureMouse();
            // Marking the press as handled stops the label from processing it as well.
            inMouseButtonEventArgs.Handled = true;
        }

        protected void Canvas_PreviewMouseLeftButtonUp( object sender, MouseButtonEventArgs inMouseButtonEventArgs )
        {
            // A press with too little movement still goes through DragEnd, which releases the
            // capture and resets the state.
            if ( m_IsMouseDown )
            {
                DragEnd();
                inMouseButtonEventArgs.Handled = true;
            }
        }

        protected void Canvas_PreviewMouseMove( object sender, MouseEventArgs inMouseEventArgs )
        {
            if ( !m_IsMouseDown )
                return;

            // Only horizontal travel counts, so vertical motion never starts a drag.
            double xdiff = Math.Abs( inMouseEventArgs.GetPosition( m_Canvas ).X - m_StartMousePoint.X );

            // The move that crosses the threshold only starts the drag; the label first moves on
            // the following event.
            if ( !m_IsDragging && xdiff > SystemParameters.MinimumHorizontalDragDistance )
            {
                DragStart();
            }
            else if ( m_IsDragging )
            {
                DragMove();
            }
        }

        protected void DragStart()
        {
            m_IsDragging = true;
            // Any drag leaves through mode, and DragEnd may later restore the saved order.
            this.IsThrough = false;
            m_InitialCanvasPosition = Canvas.GetRight( m_SelectedLabel );
        }

        protected void DragMove()
        {
            Point currentPoint = Mouse.GetPosition( m_Canvas );
            double xdiff = currentPoint.X - m_StartMousePoint.X;
            // Canvas.Right shrinks as the label moves right, so the offset is subtracted. For
            // example, a label starting at 200 that is moved 70 pixels right ends up at 130.
            double newcanvasposition = m_InitialCanvasPosition - xdiff;
            Canvas.SetRight( m_SelectedLabel, newcanvasposition );

            LocationState location = DetermineLocationState( newcanvasposition );
            // Only a slot that differs from the label's current one is recorded, so the state
            // stays ENone if the label never leaves its own zone.
            if ( location != m_LocationStateLookup[m_SelectedLabel] )
                m_SelectedLocationState = location;
        }

        protected void DragEnd()
        {
            if ( m_IsDragging )
            {
                m_IsDragging = false;
                // Once a new slot is found, all slots are recomputed from the actual positions of
                // the three labels rather than taken from m_SelectedLocationState.
                if ( m_SelectedLocationState != LocationState.ENone )
                {
                    UpdateLocationStates();
                    ResetCanvasPosition();
                    Order = TranslateLocationStateToOrder();
                }
                else
                {
                    // No new slot was reached, so only the dragged label snaps back to its own
                    // offset.
                    Canvas.SetRight( m_SelectedLabel, m_CanvasPositionLookup[ m_LocationStateLookup[ m_SelectedLabel ] ] );
                }
            }

            // When Order is still 6 and an order was saved, including after a plain click on a
            // label, the saved order is restored; through OnOrderChanged this also clears
            // IsThrough.
            if ( (m_OrderBeforeThrough != -1) && (Order == THROUGH_STATE) )
            {
                Order = m_OrderBeforeThrough;
                m_OrderBeforeThrough = -1;
            }

            m_IsMouseDown = false;
            m_InitialCanvasPosition = 0.0;
            m_StartMousePoint = new Point( 0.0, 0.0 );

            // m_SelectedLabel is always set when m_IsMouseDown is, because the press handler
            // accepts only Label sources.
            m_SelectedLabel.ReleaseMouseCapture();
            m_SelectedLabel = null;

            m_SelectedLocationState = LocationState.ENone;
        }

        protected LocationState DetermineLocationState( double inCanvasLocation )
        {
            // Each zone boundary lies halfway between adjacent slot offsets. With ELeft at 200,
            // ECenter at 100 and ERight at 0, any value above 150 gives ELeft, any value above 50
            // gives ECenter, and anything else gives ERight.
            double page_size = m_CanvasPositionLookup[LocationState.ELeft] - m_CanvasPositionLookup[LocationState.ECenter];
            if ( inCanvasLocation > ( m_CanvasPositionLookup[LocationState.ELeft] - page_size / 2 ) )
                return LocationState.ELeft;

            page_size = m_CanvasPositionLookup[LocationState.ECenter] - m_CanvasPositionLookup[LocationState.ERight];
            if ( inCanvasLocation > ( m_CanvasPositionLookup[LocationState.ECenter] - page_size / 2 ) )
                return LocationState.ECenter;

            return LocationState.ERight;
        }

        protected void UpdateLocationStates()
        {
            double leftposition = Canvas.GetRight( m_LabelX );
            double centerposition = Canvas.GetRight( m_LabelY );
            double rightposition = Canvas.GetRight( m_LabelZ );

            // Tied offsets are nudged apart because SortedDictionary.Add throws on a duplicate
            // key.
            m_LocationSorter.Add( leftposition, m_LabelX );
            if ( m_LocationSorter.ContainsKey( centerposition ) )
                centerposition += 0.01f;
            m_LocationSorter.Add( centerposition, m_LabelY );
            if ( m_LocationSorter.ContainsKey( rightposition ) )
                rightposition += 0.02f;
            m_LocationSorter.Add( rightposition, m_LabelZ );

            // Ascending Canvas.Right runs from right to left, so the smallest offset becomes
            // ERight and the largest ELeft. For example, Z at 0, X at 60 and Y at 100 give Z the
            // right slot, X the center and Y the left, which is Order 4.
            IEnumerator<KeyValuePair<double, UIElement>> enumerator = m_LocationSorter.GetEnumerator();
            enumerator.MoveNext();
            m_LocationStateLookup[enumerator.Current.Value] = LocationState.ERight;
            enumerator.MoveNext();
            m_LocationStateLookup[enumerator.Current.Value] = LocationState.ECenter;
            enumerator.MoveNext();
            m_LocationStateLookup[enumerator.Current.Value] = LocationState.ELeft;
            // Emptying the sorter keeps the next call's Add calls from hitting stale keys.
            m_LocationSorter.Clear();
        }

        protected void ResetCanvasPosition()
        {
            // Places each label exactly at the offset of its current slot, discarding any offset
            // left over from a drag.
            Canvas.SetRight( m_LabelX, m_CanvasPositionLookup[m_LocationStateLookup[m_LabelX]] );
            Canvas.SetRight( m_LabelY, m_CanvasPositionLookup[m_LocationStateLookup[m_LabelY]] );
            Canvas.SetRight( m_LabelZ, m_CanvasPositionLookup[m_LocationStateLookup[m_LabelZ]] );
        }

        protected int TranslateLocationStateToOrder()
        {
            LocationState xstate = m_LocationStateLookup[m_LabelX];
            LocationState ystate = m_LocationStateLookup[m_LabelY];
            LocationState zstate = m_LocationStateLookup[m_LabelZ];

            // Through mode overrides the slots; a slot combination that matches none of the six
            // permutations falls back to 0.
            if ( IsThrough )
                return THROUGH_STATE;
            else if ( xstate == LocationState.ELeft && ystate == LocationState.ECenter && zstate == LocationState.ERight )
                return 0;
            else if ( xstate == LocationState.ERight && ystate == LocationState.ELeft && zstate == LocationState.ECenter )
                return 1;
            else if ( xstate == LocationState.ECenter && ystate == LocationState.ERight && zstate == LocationState.ELeft )
                return 2;
            else if ( xstate == LocationState.ERight && ystate == LocationState.ECenter && zstate == LocationState.ELeft )
                return 3;
            else if ( xstate == LocationState.ECenter && ystate == LocationState.ELeft && zstate == LocationState.ERight )
                return 4;
            else if ( xstate == LocationState.ELeft && ystate == LocationState.ERight && zstate == LocationState.ECenter )
                return 5;
            else
                return 0;

        }

        protected void TranslateOrderToLocationState( int inOrder )
        {
            // This also sets IsThrough. In through mode, and for any value outside 0 to 6, the
            // slots keep their current values.
            this.IsThrough = ( inOrder == THROUGH_STATE );

            if ( IsThrough )
                return;

            switch ( inOrder )
            {
                case 0: // xyz - normal order
                    {
                        m_LocationStateLookup[m_LabelX] = LocationState.ELeft;
                        m_LocationStateLookup[m_LabelY] = LocationState.ECenter;
                        m_LocationStateLookup[m_LabelZ] = LocationState.ERight;
                    }
                    break;
                case 1: // yzx
                    {
                        m_LocationStateLookup[m_LabelX] = LocationState.ERight;
                        m_LocationStateLookup[m_LabelY] = LocationState.ELeft;
                        m_LocationStateLookup[m_LabelZ] = LocationState.ECenter;
                    }
                    break;
                case 2: // zxy
                    {
                        m_LocationStateLookup[m_LabelX] = LocationState.ECenter;
                        m_LocationStateLookup[m_LabelY] = LocationState.ERight;
                        m_LocationStateLookup[m_LabelZ] = LocationState.ELeft;
                    }
                    break;
                case 3: // zyx
                    {
                        m_LocationStateLookup[m_LabelX] = LocationState.ERight;
                        m_LocationStateLookup[m_LabelY] = LocationState.ECenter;
                        m_LocationStateLookup[m_LabelZ] = LocationState.ELeft;
                    }
                    break;
                case 4: // yxz
                    {
                        m_LocationStateLookup[m_LabelX] = LocationState.ECenter;
                        m_LocationStateLookup[m_LabelY] = LocationState.ELeft;
                        m_LocationStateLookup[m_LabelZ] = LocationState.ERight;
                    }
                    break;
                case 5: // xzy
                    {
                        m_LocationStateLookup[m_LabelX] = LocationState.ELeft;
                        m_LocationStateLookup[m_LabelY] = LocationState.ERight;
                        m_LocationStateLookup[m_LabelZ] = LocationState.ECenter;
                    }
                    break;
            }
        }

        private void m_ThroughCheckBox_Click( object sender, RoutedEventArgs e )
        {
            // When IsThrough is true, the current Order is saved and through mode is entered.
            // Otherwise the saved order is restored or, if none was saved, an order is derived
            // from the current slots; either way the saved value is cleared.
            if ( IsThrough )
            {
                m_OrderBeforeThrough = Order;
                Order = THROUGH_STATE;
            }
            else
            {
                Order = m_OrderBeforeThrough != -1 ? m_OrderBeforeThrough : TranslateLocationStateToOrder();
                m_OrderBeforeThrough = -1;
            }
        }
    }
}
