/*
 * Runs the example window in a WPF application on an STA thread.
 */
using System;
using System.Windows;

namespace ControlsExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            new Application().Run(new MainWindow());
        }
    }
}
