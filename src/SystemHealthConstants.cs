/*
 * Holds the lower bound, in minutes, for the monitor cycle's sleep interval.
 */
namespace TrackIt.Core.SystemHealth
{
    public static class SystemHealthConstants
    {
        public const int MinimumMonitorCycleSleepMinutesValue = 1;
    }
}
