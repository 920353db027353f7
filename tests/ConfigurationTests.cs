/*
 * Checks that the SystemHealth configuration manager reads the health item descriptors and their
 * properties from the tests' configuration, and that descriptor properties fall back to their
 * defaults and keep them. It also checks that work order generation settings saved through one
 * configuration object are seen by the next one read. Finally, it checks that holding the
 * configuration component's instance blocks another thread from saving. The work order test saves
 * its changes, so later reads in the same run see them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TrackIt.Core.BOM.Administration;
using TrackIt.Core.Configuration;
using Xunit;

namespace TrackIt.Core.SystemHealth.Tests
{
    /// <summary>
    /// Descriptors, their properties and the work order generation settings, read from the tests' configuration.
    /// </summary>
    [Collection("SystemHealth")]
    public class ConfigurationTests
    {
        [Fact]
        public void DescriptorsAndTheirPropertiesAreReadFromTheConfigurationFile()
        {
            List<HealthItemDescriptor> descriptors = SystemHealth.ConfigurationManager.HealthItemManagerConfiguration.HealthItemDescriptors;

            // The order counts here: the descriptors must come back in the order the configuration
            // lists them, because the checks below pick descriptors[0] and descriptors[2] by
            // index.
            Assert.Equal(new[] { "DiskSpaceMet", "DiskSpaceUnmet", "DiskSpaceToggled", "Failing" }, descriptors.Select(d => d.Name));
            HealthItemDescriptor met = descriptors[0];
            Assert.Equal("TrackIt.Core.SystemHealth.DiskSpaceHealthItemManager, TrackIt.Core.SystemHealth", met.ManagerTypeName);
            Assert.Equal("TrackIt.Core.SystemHealth.Tests.RecordingStatusChangedHandler, TrackIt.Core.SystemHealth.Tests", met.StatusChangedHandlerTypeName);
            Assert.Equal("https://support.example.com/articles/free-disk-space", met.SupportArticleUrl);
            // Properties.ToString puts each name=value pair on its own line joined by
            // Environment.NewLine, so the expected text is built with the same separator.
            Assert.Equal("Path=/" + Environment.NewLine + "MinimumFreeSpaceMB=1", met.Properties.ToString());
            // The third descriptor names no handler, so its handler type name stays null rather
            // than becoming empty.
            Assert.Null(descriptors[2].StatusChangedHandlerTypeName);
        }

        [Fact]
        public void APropertyThatIsMissingOrInvalidGivesItsDefaultAndATimeSpanIsParsed()
        {
            // A descriptor built in code starts with no properties, so each value below comes only
            // from the two calls that follow.
            HealthItemDescriptor descriptor = new HealthItemDescriptor("Item", null, null, null);
            descriptor.Properties.AddOrSetProperty("Interval", "00:05:00");
            descriptor.Properties.AddOrSetProperty("Count", "many");

            // GetProperty is expected to parse the text by the type of the default: "00:05:00"
            // becomes five minutes, while "many" cannot become an int and yields the default 3.
            Assert.Equal(TimeSpan.FromMinutes(5), descriptor.Properties.GetProperty("Interval", TimeSpan.Zero));
            Assert.Equal(3, descriptor.Properties.GetProperty("Count", 3));
            Assert.Equal("x", descriptor.Properties.GetProperty("Missing", "x"));
            // The expected text shows that GetProperty also stores each default it returns. Count
            // becomes 3 in place of "many", and Missing is added last, after the two set
            // properties.
            Assert.Equal("Interval=00:05:00" + Environment.NewLine + "Count=3" + Environment.NewLine + "Missing=x", descriptor.Properties.ToString());
        }

        [Fact]
        public void WorkOrderGenerationSettingsAreSavedAndReadBackByANewInstance()
        {
            SystemHealthWorkOrderGenerationConfiguration configuration = SystemHealth.ConfigurationManager.WorkOrderGenerationConfiguration;
            Assert.True(configuration.IsWorkOrderGenerationEnabled);
            Assert.Null(configuration.TechnicianInfo);

            // The changes are written by SaveChanges, so the instance read below must pick them up
            // from storage and not from this object.
            configuration.IsWorkOrderGenerationEnabled = false;
            configuration.TechnicianInfo = new TechnicianInfo("Dana");
            configuration.SaveChanges();

            SystemHealthWorkOrderGenerationConfiguration readBack = SystemHealth.ConfigurationManager.WorkOrderGenerationConfiguration;
            Assert.False(readBack.IsWorkOrderGenerationEnabled);
            Assert.Equal("Dana", readBack.TechnicianInfo.Name);
            // Saving the work order settings leaves the four descriptors of the health item
            // configuration in place.
            Assert.Equal(4, SystemHealth.ConfigurationManager.HealthItemManagerConfiguration.HealthItemDescriptors.Count);
        }

        [Fact]
        public void NoOtherThreadSavesAConfigurationWhileTheConfigurationComponentIsHeld()
        {
            // The thread is created but not started, so the save can begin only once the
            // configuration instance is held below.
            Thread saver = new Thread(() => RampComponentConfiguration.SaveComponentRemoteConfiguration("TrackIt.Core.SystemHealth", new ConfigurationSection("TrackIt.Core.SystemHealth")));

            using (ConfigurationFactory.GetInstance())
            {
                saver.Start();
                // Join(300) returning false means the save is still blocked after 300 ms while the
                // using block holds the instance.
                Assert.False(saver.Join(300));
            }

            // Leaving the using block disposes the instance, which must let the save finish; ten
            // seconds is the margin for it.
            Assert.True(saver.Join(10000));
        }
    }
}
