using System.Collections.ObjectModel;

namespace TrackIt.Core.BOM.SystemHealth
{
    /// <summary>
    /// A list of <see cref="HealthItem"/> objects.
    /// </summary>
    public class HealthItemCollection : Collection<HealthItem>
    {
    }
}
