/*
 * Reports the controls' errors and warnings through System.Diagnostics.Trace, so the hosting
 * application's trace listeners decide where they go.
 */
using System.Diagnostics;

namespace PhysXLab.Foundation.Framework
{
    public static class Log
    {
        public static void Error(string inMessage)
        {
            Trace.TraceError(inMessage);
        }

        public static void Warn(string inFormat, params object[] inArgs)
        {
            Trace.TraceWarning(inFormat, inArgs);
        }
    }
}
