/*
 * Provides the configuration section for the system health component, bound by name through the
 * base constructor and creatable only within this assembly.
 */
using TrackIt.Utility.Common;
using TrackIt.Core.Configuration;

namespace TrackIt.Core.SystemHealth
{
    [System.Diagnostics.DebuggerNonUserCode]
    public class OtherSystemHealthConfiguration : OtherComponentConfiguration
    {
        internal OtherSystemHealthConfiguration()
            : base("TrackIt.Core.SystemHealth")
        {
        }
    }
}
