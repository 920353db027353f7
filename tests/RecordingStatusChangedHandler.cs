using System.Collections.Generic;
using TrackIt.Core.BOM.SystemHealth;
using TrackIt.Core.DataAccess;

namespace TrackIt.Core.SystemHealth.Tests
{
    /// <summary>
    /// The status-changed handler that the tests' configuration names: records each change.
    /// </summary>
    public class RecordingStatusChangedHandler : IHealthItemStatusChangedHandler
    {
        /// <summary>
        /// The changes, as "Name:OldType-&gt;NewType".
        /// </summary>
        public static readonly List<string> Changes = new List<string>();

        public void HandleHealthItemStatusChanged(DBSession dbSession, HealthItem healthItem, HealthStatusType oldStatusType)
        {
            Changes.Add(healthItem.Name + ":" + oldStatusType + "->" + healthItem.StatusType);
        }
    }
}
