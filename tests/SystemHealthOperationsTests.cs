/*
 * Runs monitoring, enabling, disabling and support article lookup through SystemHealthFactory on
 * the tests' configuration and database. It then checks the stored statuses, the SystemLog rows,
 * the status-changed handler, the observer and the factory's process information. Each helper
 * opens and disposes its own session or instance, so every step sees only what earlier steps
 * saved. The tests share the database, the factory's cached managers and the static recording
 * lists. Each test therefore first brings the items into a known state, or clears the lists it
 * asserts on.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
using TrackIt.Core.BOM.SystemHealth;
using TrackIt.Core.Configuration;
using TrackIt.Core.Credential;
using TrackIt.Core.DAO.SystemHealth;
using TrackIt.Core.DataAccess;
using TrackIt.Framework.Component;
using Xunit;

namespace TrackIt.Core.SystemHealth.Tests
{
    /// <summary>
    /// The four operations, run through <see cref="SystemHealthFactory"/> on the tests' configuration.
    /// </summary>
    [Collection("SystemHealth")]
    public class SystemHealthOperationsTests
    {
        /// <summary>
        /// One empty credentials object serves every call here. Null credentials are refused by
        /// MonitorSystemHealth, as a test below checks.
        /// </summary>
        private static readonly SecurityCredentials Credentials = new SecurityCredentials();

        [Fact]
        public void MonitoringStoresEachStatusWritesTheSystemLogAndRunsTheHandlerOnAChange()
        {
            // Monitoring runs first so the items are stored before Enable looks each one up by
            // name, since GetByName throws for an unknown name.
            Monitor();
            Enable("DiskSpaceMet");
            Enable("DiskSpaceUnmet");
            Enable("Failing");
            // Enabling sets a status to Unknown, as the toggle test shows. Clearing the changes
            // here makes each expected change below start from Unknown.
            RecordingStatusChangedHandler.Changes.Clear();
            // The counts are taken before the run, so the checks below compare only the rows that
            // the run adds.
            long systemLogRows = CountSystemLogRows(string.Empty);
            long systemLogErrorRows = CountSystemLogRows("WHERE EventType = 'Error'");

            Monitor();

            Assert.Equal(HealthStatusType.Healthy, Stored("DiskSpaceMet").StatusType);
            Assert.Equal(HealthStatusType.Unhealthy, Stored("DiskSpaceUnmet").StatusType);
            Assert.Contains("MB are free", Stored("DiskSpaceUnmet").StatusDetails);
            Assert.Equal(HealthStatusType.Error, Stored("Failing").StatusType);
            Assert.Equal("The status of this item could not be evaluated.", Stored("Failing").StatusDescription);
            // The run is expected to add four SystemLog rows, one of them of type Error, matching
            // the four configured items and the one failing item.
            Assert.Equal(systemLogRows + 4, CountSystemLogRows(string.Empty));
            Assert.Equal(systemLogErrorRows + 1, CountSystemLogRows("WHERE EventType = 'Error'"));
            // The changes are expected in configuration order.
            Assert.Equal(new[] { "DiskSpaceMet:Unknown->Healthy", "DiskSpaceUnmet:Unknown->Unhealthy", "Failing:Unknown->Error" }, RecordingStatusChangedHandler.Changes);

            RecordingStatusChangedHandler.Changes.Clear();
            Monitor();
            // A run that finds the same statuses must leave the handler uncalled.
            Assert.Empty(RecordingStatusChangedHandler.Changes);
        }

        [Fact]
        public void MonitoringThatCannotBuildTheManagersFailsCachesNoneAndBuildsThemAllNextTime()
        {
            ConfigurationSection configuration = RampComponentConfiguration.GetComponentConfiguration("TrackIt.Core.SystemHealth");
            ConfigurationSection withoutDescriptors = new ConfigurationSection(configuration.Name);
            // The replacement configuration keeps only the Deployment subsection, so it has no
            // descriptors to read.
            withoutDescriptors.SetSubsection(configuration.GetSubsection("Deployment"));
            // Setting the factory's private cached managers to null by reflection forces the next
            // run to build them from the configuration.
            typeof(HealthItemManagerFactory).GetField("_managers", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            try
            {
                RampComponentConfiguration.SaveComponentConfiguration(configuration.Name, withoutDescriptors);
                // With no descriptors, building the managers throws ConfigurationException. The
                // finally block restores the saved configuration whether or not the assertion
                // passes.
                Assert.Throws<ConfigurationException>(Monitor);
            }
            finally
            {
                RampComponentConfiguration.SaveComponentConfiguration(configuration.Name, configuration);
            }

            // A failing initialization of one manager must fail the whole run and, per the test's
            // name, leave no partial set cached.
            FailingHealthItemManager.FailInitialize = true;

            try
            {
                Assert.Equal("The initialization failed.", Assert.Throws<InvalidOperationException>(Monitor).Message);
            }
            finally
            {
                // The flag is static, so it is reset in finally to keep the failure from reaching
                // other tests.
                FailingHealthItemManager.FailInitialize = false;
            }

            // After both failures, the factory builds all four managers again, in configuration
            // order.
            Assert.Equal(new[] { "DiskSpaceMet", "DiskSpaceUnmet", "DiskSpaceToggled", "Failing" }, HealthItemManagerFactory.GetAll(Credentials).Select(manager => manager.Name));
        }

        [Fact]
        public void MonitoringLeavesADisabledItemAndEvaluatesItOnceEnabled()
        {
            Monitor();
            Disable("DiskSpaceToggled");
            // A disabled item keeps the Disabled status across a monitoring run.
            Monitor();
            Assert.Equal(HealthStatusType.Disabled, Stored("DiskSpaceToggled").StatusType);

            Enable("DiskSpaceToggled");
            // Enabling sets the status to Unknown before any evaluation runs.
            Assert.Equal(HealthStatusType.Unknown, Stored("DiskSpaceToggled").StatusType);

            Monitor();
            // Only the next run evaluates the item again and stores Healthy.
            Assert.Equal(HealthStatusType.Healthy, Stored("DiskSpaceToggled").StatusType);
        }

        [Fact]
        public void SupportArticleUrlIsTheConfiguredOneAndAnUnknownNameThrows()
        {
            using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(Credentials))
            {
                Assert.Equal("https://support.example.com/articles/free-disk-space", systemHealth.GetHealthItemSupportArticleUrl("DiskSpaceMet"));
                SystemHealthException exception = Assert.Throws<SystemHealthException>(() => systemHealth.GetHealthItemSupportArticleUrl("NotConfigured"));
                // The message fills the error code's format with the unknown name.
                Assert.Equal("Cannot retrieve the support article URL for the Monitored Item: NotConfigured", exception.Message);
            }
        }

        [Fact]
        public void EnablingAnUnknownIdThrowsAndNullCredentialsAreRefused()
        {
            using (DBSession dbSession = DBSession.OpenNew(Credentials).Connect())
            using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(Credentials))
            {
                // An id that no item has gives a SystemHealthException.
                Assert.Throws<SystemHealthException>(() => systemHealth.EnableHealthItem(dbSession, 999999));
            }

            // The factory accepts null credentials; only the operation refuses them, with
            // ArgumentNullException.
            using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(null))
            {
                Assert.Throws<ArgumentNullException>(() => systemHealth.MonitorSystemHealth());
            }
        }

        [Fact]
        public void TheConfiguredObserverSeesEachCallBeforeAndAfter()
        {
            // The list is static and shared with other tests, so it is cleared first to hold only
            // this call.
            RecordingObserver.Calls.Clear();

            using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(Credentials))
            {
                systemHealth.GetHealthItemSupportArticleUrl("DiskSpaceMet");
            }

            // The observer sees exactly one call before the operation and one after it, each with
            // the item name.
            Assert.Equal(new[] { "PreGetHealthItemSupportArticleUrl:DiskSpaceMet", "PostGetHealthItemSupportArticleUrl:DiskSpaceMet" }, RecordingObserver.Calls);
        }

        [Fact]
        public void TheFactoryTellsOfTheRunningProcess()
        {
            Assert.True(SystemHealthFactory.IsRunning);

            // The information describes this test process: the component name and the current
            // process id.
            InstanceInformation information = SystemHealthFactory.GetInstanceInformation();
            Assert.Equal("TrackIt.Core.SystemHealth", information.ComponentName);
            Assert.Equal(Process.GetCurrentProcess().Id, information.ProcessId);
        }

        private static void Monitor()
        {
            using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(Credentials))
            {
                systemHealth.MonitorSystemHealth();
            }
        }

        /// <summary>
        /// Enable and Disable save the session after the call, so the change is seen by the
        /// sessions that Stored and Monitor open later.
        /// </summary>
        private static void Enable(string name)
        {
            using (DBSession dbSession = DBSession.OpenNew(Credentials).Connect())
            using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(Credentials))
            {
                systemHealth.EnableHealthItem(dbSession, HealthItemDAO.Instance().GetByName(dbSession, name).Id);
                dbSession.SaveChanges();
            }
        }

        private static void Disable(string name)
        {
            using (DBSession dbSession = DBSession.OpenNew(Credentials).Connect())
            using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(Credentials))
            {
                systemHealth.DisableHealthItem(dbSession, HealthItemDAO.Instance().GetByName(dbSession, name).Id);
                dbSession.SaveChanges();
            }
        }

        /// <summary>
        /// The item is read in a session of its own, so it shows only what earlier steps saved.
        /// </summary>
        private static HealthItem Stored(string name)
        {
            using (DBSession dbSession = DBSession.OpenNew(Credentials).Connect())
            {
                return HealthItemDAO.Instance().GetByName(dbSession, name);
            }
        }

        /// <summary>
        /// The condition is appended to the query as given; an empty one counts every row.
        /// </summary>
        private static long CountSystemLogRows(string condition)
        {
            using (DBSession dbSession = DBSession.OpenNew(Credentials).Connect())
            using (SqliteCommand command = dbSession.CreateCommand("SELECT count(*) FROM SystemLog " + condition, false))
            {
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }
    }
}
