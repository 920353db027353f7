using System.IO;
using Xunit;

namespace TrackIt.Core.SystemHealth.Tests
{
    /// <summary>
    /// Starts the test run on a new database. The tests share one configuration and one database,
    /// and run one at a time.
    /// </summary>
    [CollectionDefinition("SystemHealth")]
    public class DatabaseFixture : ICollectionFixture<DatabaseFixture>
    {
        public DatabaseFixture()
        {
            foreach (string file in Directory.GetFiles(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Configuration"), "*.db*"))
            {
                File.Delete(file);
            }
        }
    }
}
