/*
 * Declares an empty marker interface with no members to implement.
 */
namespace PhysXLab.Foundation.Framework.Interfaces
{
    public interface IRange
    {
    }
}
