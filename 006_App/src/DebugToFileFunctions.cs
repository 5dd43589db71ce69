using System.Diagnostics;

/// <summary>
/// The debug trace the toolbar files open (ToolbarWindowCrossPlatform.4.cs): one line per call to
/// the trace listeners.
/// </summary>
public static class DebugToFileFunctions
{
    public static void trace(string message)
    {
        Trace.WriteLine(message);
    }
}
