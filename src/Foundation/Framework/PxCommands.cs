/*
 * Application-wide commands that the controls execute on the main window, where the hosting
 * application binds them.
 */
using System.Windows.Input;

namespace PhysXLab.Foundation.Framework
{
    public static class PxCommands
    {
        public static RoutedCommand FileSelected = new RoutedCommand("FileSelected", typeof(PxCommands));
        public static RoutedCommand FileRemoved = new RoutedCommand("FileRemoved", typeof(PxCommands));
    }
}
