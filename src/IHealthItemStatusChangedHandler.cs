/*
 * Defines the callback run after a health item's status type changes; it receives the open session
 * and the previous status.
 */
using TrackIt.Core.BOM.SystemHealth;
using TrackIt.Core.DataAccess;

namespace TrackIt.Core.SystemHealth
{
    public interface IHealthItemStatusChangedHandler
    {
        void HandleHealthItemStatusChanged(DBSession dbSession, HealthItem healthItem, HealthStatusType oldStatusType);
    }
}
