using System;
using TrackIt.Core.BOM.SystemHealth;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Localization;

namespace TrackIt.Core.SystemHealth.Tests
{
    /// <summary>
    /// A manager named in the tests' configuration whose evaluation always fails, and whose
    /// initialization fails while <see cref="FailInitialize"/> is set.
    /// </summary>
    public class FailingHealthItemManager : HealthItemManager
    {
        /// <summary>
        /// Makes each initialization fail while set.
        /// </summary>
        public static bool FailInitialize;

        public FailingHealthItemManager(HealthItemDescriptor descriptor)
            : base(descriptor)
        {
        }

        protected internal override void Initialize(DBSession dbSession)
        {
            if (FailInitialize)
            {
                throw new InvalidOperationException("The initialization failed.");
            }

            base.Initialize(dbSession);
        }

        protected override HealthStatus EvaluateStatusCore(DBSession dbSession)
        {
            throw new InvalidOperationException("The check failed.");
        }

        protected override LocalizedStringWithNoSubstitutions GetHealthyStatusDescription()
        {
            return new LocalizedStringWithNoSubstitutions("Healthy");
        }

        protected override LocalizedStringWithNoSubstitutions GetUnhealthyStatusDescription()
        {
            return new LocalizedStringWithNoSubstitutions("Unhealthy");
        }
    }
}
