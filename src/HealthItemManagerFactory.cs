using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Configuration;
using TrackIt.Core.Credential;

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
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static List<HealthItemManager> GetAll(SecurityCredentials credentials)
        {
            // The managers are created once per process and cached; the credentials passed on
            // later calls are ignored. Calls run one at a time, so only one list is built.
            if (_managers == null)
            {
                List<HealthItemManager> managers = new List<HealthItemManager>();

                // The session is opened before the try so the finally block can close it whether
                // connecting or initializing fails.
                DBSession dbSession = DBSession.OpenNew(credentials);

                try
                {

                    // Connect returns the session used inside the block; reassigning dbSession
                    // makes the finally block close that connected session.
                    using (dbSession = dbSession.Connect())
                    {
                        // The getter logs why it could not read the descriptors and returns null.
                        List<HealthItemDescriptor> healthItemDescriptors = SystemHealth.ConfigurationManager.HealthItemManagerConfiguration.HealthItemDescriptors;

                        if (healthItemDescriptors == null)
                        {
                            throw new ConfigurationException(ConfigurationErrorCode.ConfigurationBootstrapError, "Health item descriptors could not be read from configuration.");
                        }

                        // Get types and create instances
                        foreach (HealthItemDescriptor descriptor in healthItemDescriptors)
                        {
                            // Type.GetType throws for a type it cannot resolve; the manager type
                            // must have a constructor that takes a HealthItemDescriptor.
                            Type healthItemManagerType = Type.GetType(descriptor.ManagerTypeName, true);
                            HealthItemManager healthItemManager = (HealthItemManager)healthItemManagerType.Assembly.CreateInstance(healthItemManagerType.FullName, true,
                                              System.Reflection.BindingFlags.CreateInstance, null, new object[] { descriptor }, null, null);

                            // Every manager is initialized against the same session, and all their
                            // changes are saved together below.
                            healthItemManager.Initialize(dbSession);

                            managers.Add(healthItemManager);
                        }

                        // Runs only after every manager has initialized, so a failure part way
                        // through leaves nothing saved and nothing cached, and the next call
                        // tries again.
                        dbSession.SaveChanges();
                        _managers = managers;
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
