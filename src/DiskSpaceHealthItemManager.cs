using System;
using System.IO;
using System.Linq;
using TrackIt.Core.BOM.SystemHealth;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Localization;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Checks the free space of the drive that holds a path: healthy when at least the minimum is free.
    /// </summary>
    /// <remarks>
    /// Properties: <c>Path</c> (default: the application's base directory) and <c>MinimumFreeSpaceMB</c>
    /// (default: 1024).
    /// </remarks>
    public class DiskSpaceHealthItemManager : HealthItemManager
    {
        #region CONSTANTS
        /// <summary>
        /// Name of the property holding the path whose drive is checked.
        /// </summary>
        private const string PathPropertyName = "Path";

        /// <summary>
        /// Name of the property holding the minimum free space, in MB.
        /// </summary>
        private const string MinimumFreeSpacePropertyName = "MinimumFreeSpaceMB";

        /// <summary>
        /// Minimum free space, in MB, when the property is not defined or invalid.
        /// </summary>
        private const long DefaultMinimumFreeSpaceMB = 1024;

        /// <summary>
        /// Bytes in one MB.
        /// </summary>
        private const long BytesPerMB = 1024 * 1024;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="DiskSpaceHealthItemManager"/> class.
        /// </summary>
        /// <param name="descriptor">The descriptor of this health item.</param>
        public DiskSpaceHealthItemManager(HealthItemDescriptor descriptor)
            : base(descriptor)
        {
        }
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Compares the free space of the drive that holds the path with the minimum.
        /// </summary>
        /// <param name="dbSession">The database session.</param>
        /// <returns>Healthy when at least the minimum is free, else Unhealthy.</returns>
        protected override HealthStatus EvaluateStatusCore(DBSession dbSession)
        {
            string path = Path.GetFullPath(GetProperty(PathPropertyName, AppDomain.CurrentDomain.BaseDirectory));
            long minimumFreeSpaceMB = GetProperty<long>(MinimumFreeSpacePropertyName, DefaultMinimumFreeSpaceMB);

            // The drive is the one whose root is the longest that the path lies under: a mount point
            // on Unix, a drive letter on Windows.
            DriveInfo drive = DriveInfo.GetDrives()
                .Where(d => IsUnder(path, d.RootDirectory.FullName))
                .OrderByDescending(d => d.RootDirectory.FullName.Length)
                .First();

            long freeSpaceMB = drive.AvailableFreeSpace / BytesPerMB;
            LocalizedString statusDetails = new LocalizedString("{0} MB are free on the drive of {1}; the minimum is {2} MB.", freeSpaceMB, path, minimumFreeSpaceMB);

            if (freeSpaceMB >= minimumFreeSpaceMB)
            {
                return BuildHealthyStatus(statusDetails);
            }

            return BuildUnhealthyStatus(statusDetails);
        }

        /// <summary>
        /// Gets the description of the healthy status.
        /// </summary>
        /// <returns>The description.</returns>
        protected override LocalizedStringWithNoSubstitutions GetHealthyStatusDescription()
        {
            return new LocalizedStringWithNoSubstitutions("There is enough free disk space.");
        }

        /// <summary>
        /// Gets the description of the unhealthy status.
        /// </summary>
        /// <returns>The description.</returns>
        protected override LocalizedStringWithNoSubstitutions GetUnhealthyStatusDescription()
        {
            return new LocalizedStringWithNoSubstitutions("The free disk space is below its minimum.");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether a full path lies under a drive's root directory.
        /// </summary>
        private static bool IsUnder(string path, string rootDirectory)
        {
            string root = rootDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return (path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
