using System.Diagnostics;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// Writes trace lines of the DTM to the trace listeners of the process.
    /// </summary>
    public static class DebugTrace
    {
        public static void LogError(string component, string message)
        {
            Trace.WriteLine(component + ": " + message);
        }
    }

    /// <summary>
    /// Trace and debug messages with a severity; one instance for the process.
    /// </summary>
    public class DTGDebuggerHelper
    {
        private static readonly DTGDebuggerHelper _objInstance = new DTGDebuggerHelper();

        private DTGDebuggerHelper()
        {
        }

        public static DTGDebuggerHelper GetInstance
        {
            get { return _objInstance; }
        }

        public void DTGTraceMessage(string component, Severity severity, string message)
        {
            DebugTrace.LogError(component + " [" + severity + "]", message);
        }

        public void DTGDebugMessage(string component, Severity severity, string message)
        {
            DebugTrace.LogError(component + " [" + severity + "]", message);
        }
    }
}
