using System;
using System.Collections.Generic;
using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;
using TrackIt.Core.DataAccess;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Implements the System Health Item Managers factory.
    /// </summary>
    /// <remarks>
    /// For each Monitored Item defined in the configuration file a <see cref="HealthItemManager"/> object is created.
    /// </remarks>
    public static class HealthItemManagerFactory
    {
        /// <summary>
        /// List of <see cref="HealthItemManager"/> objects holding the Monitored Item Managers.
        /// </summary>
        private static List<HealthItemManager> _managers;

        /// <summary>
        /// Gets a list of <see cref="HealthItemManager"/> objects holding the Monitored Item Managers.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        /// <returns>List of <see cref="HealthItemManager"/> objects.</returns>
        public static List<HealthItemManager> GetAll(TrackIt.Core.Credential.SecurityCredentials credentials)
        {
            // The managers are created once per process and cached; the credentials passed on
            // later calls are ignored. There is no locking, so concurrent first calls may each
            // build and initialize their own list.
            if (_managers == null)
            {
                _managers = new List<HealthItemManager>();

                // The session is opened before the try so the finally block can close it whether
                // connecting or initializing fails.
                DBSession dbSession = DBSession.OpenNew(credentials);

                try
                {

                    // Connect returns the session used inside the block; reassigning dbSession
                    // makes the finally block close that connected session.
                    using (dbSession = dbSession.Connect())
                    {
                        // Get types and create instances
                        foreach (HealthItemDescriptor healthItem in SystemHealth.ConfigurationManager.HealthItemManagerConfiguration.HealthItemDescriptors)
                        {
                            // Type.GetType returns null for a type it cannot resolve, and the next
                            // line then throws; the manager type must have a constructor that
                            // takes a HealthItemDescriptor.
                            Type healthItemManagerType = Type.GetType(healthItem.ManagerTypeName);
                            HealthItemManager healthItemManager = (HealthItemManager)healthItemManagerType.Assembly.CreateInstance(healthItemManagerType.FullName, true,
                                              System.Reflection.BindingFlags.CreateInstance, null, new object[] { healthItem }, null, null);

                            // Every manager is initialized against the same session, and all their
                            // changes are saved together below.
                            healthItemManager.Initialize(dbSession);

                            // If a later manager fails, the managers already added remain in the
                            // cached list, and because the list is no longer null the remaining
                            // ones are never created.
                            _managers.Add(healthItemManager);
                        }

                        // Runs only after every manager has initialized, so a failure part way
                        // through leaves nothing saved.
                        dbSession.SaveChanges();
                    }
                }
                finally
                {
                    if (dbSession != null)
                    {
                        dbSession.Close();
                    }
                }
            }

            return _managers;
        }
    }
}
