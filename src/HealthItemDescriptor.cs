using TrackIt.Core.DataAccess;
using TrackIt.Utility.Common;
using TrackIt.Core.Credential;
using TrackIt.Core.BOM;
using TrackIt.Utility.Common.Logging;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Represents a descriptor for a Monitored Item.
    /// </summary>
    /// <remarks>
    /// For each Monitored Item -- defined in the configuration file -- this object is created.
    /// </remarks>
    public class HealthItemDescriptor
    {
        /// <summary>
        /// Gets the Monitored Item name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the Monitored Item Manager fully qualified type name.
        /// </summary>
        public string ManagerTypeName { get; private set; }

        /// <summary>
        /// Gets the Monitored Item Status Changed Handler fully qualified type name.
        /// </summary>
        public string StatusChangedHandlerTypeName { get; private set; }

        /// <summary>
        /// Gets the Monitored Item Support Article URL.
        /// </summary>
        public string SupportArticleUrl { get; private set; }

        /// <summary>
        /// Gets the Monitored Item properties.
        /// </summary>
        /// <remarks>
        /// Properties are configured as key/value pairs in the configuration file.
        /// </remarks>
        public HealthItemManagerPropertyDictionary Properties { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HealthItemDescriptor"/> class.
        /// </summary>
        /// <param name="name">Monitored Item name.</param>
        /// <param name="managerTypeName">Monitored Item Manager fully qualified type name.</param>
        /// <param name="statusChangedHandlerTypeName">Monitored Item Status Changed Handler fully qualified type name.</param>
        /// <param name="supportArticleUrl">Monitored Item Support Article URL.</param>
        public HealthItemDescriptor(
            string name,
            string managerTypeName,
            string statusChangedHandlerTypeName,
            string supportArticleUrl)
        {
            // The four values are stored exactly as given, with no null or format check; the
            // configuration loader passes whatever the section parameters return, so any of them
            // may be empty or null here.
            this.Name = name;
            this.ManagerTypeName = managerTypeName;
            this.StatusChangedHandlerTypeName = statusChangedHandlerTypeName;
            this.SupportArticleUrl = supportArticleUrl;
            // The dictionary holds a back reference to this descriptor so its log messages can
            // name the Monitored Item when a property is missing or invalid.
            this.Properties = new HealthItemManagerPropertyDictionary(this);
        }
    }
}
