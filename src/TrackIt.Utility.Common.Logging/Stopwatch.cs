namespace TrackIt.Utility.Common.Logging
{
    /// <summary>
    /// Measures the time between <see cref="Log.TraceIn"/> and <see cref="Log.TraceOut"/>.
    /// </summary>
    public class Stopwatch : System.Diagnostics.Stopwatch
    {
    }
}
