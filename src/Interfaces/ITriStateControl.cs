/*
 * Declares a settable tri-state flag and a change event that passes back the changed control.
 */
namespace PhysXLab.Controls.Interfaces
{
    public delegate void ValueChangedHandler( ITriStateControl inModifiedControl );

    public interface ITriStateControl
    {
        bool IsTriState { get; set; }
        event ValueChangedHandler ValueChanged;
    }
}
