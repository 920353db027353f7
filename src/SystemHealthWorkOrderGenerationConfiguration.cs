using System;
using TrackIt.Core.Configuration;
using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;
using TrackIt.Core.BOM.Administration;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Represents the configuration of System Health Work Order Generation.
    /// </summary>
    public class SystemHealthWorkOrderGenerationConfiguration : ConfigurationDataHandler
    {
        #region CONSTANTS
        
        /// <summary>
        /// Name of the <see cref="ConfigurationSection"/> containing the service settings.
        /// </summary>
        private const string WorkOrderGenerationSectionName = "WorkOrderGeneration";

        /// <summary>
        /// Name of the parameter containing determining if Work Order Generation is enabled.
        /// </summary>
        private const string IsEnabledParameterName = "isEnabled";

        /// <summary>
        /// Name of the parameter holding the technician name to use for Work Order Generation.
        /// </summary>
        private const string TechnicianNameParameterName = "technicianName";

        #endregion

        #region FIELDS
        
        /// <summary>
        /// Determines if work order generation is enabled.
        /// </summary>
        private bool _isWorkOrderGenerationEnabled = true;

        /// <summary>
        /// Technician used for work order generation.
        /// </summary>
        private TechnicianInfo _technicianInfo;
        
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemHealthWorkOrderGenerationConfiguration"/> class.
        /// </summary>
        public SystemHealthWorkOrderGenerationConfiguration()
            : base(typeof(SystemHealthWorkOrderGenerationConfiguration).Namespace)
        {
            // Values are loaded once, at construction; later configuration changes need a new
            // instance.
            LoadConfigurationValues();
        }

        /// <summary>
        /// Loads the System Health configuration values.
        /// </summary>
        private void LoadConfigurationValues()
        {
            // When the WorkOrderGeneration subsection is absent, generation stays enabled and no
            // technician is set.
            ConfigurationSection workOrderGenerationSection = ComponentRootSection.GetSubsection(WorkOrderGenerationSectionName);

            if (workOrderGenerationSection != null)
            {
                try
                {
                    // Convert.ToBoolean accepts only "True" or "False", ignoring case; a null
                    // parameter returns false, so a missing isEnabled entry disables generation
                    // rather than keeping the default.
                    _isWorkOrderGenerationEnabled = Convert.ToBoolean(workOrderGenerationSection.GetStringParameterValue(IsEnabledParameterName));
                }
                catch
                {
                    // A value that fails to parse, such as "yes" or "1", leaves the field at its
                    // initial true.
                    Log.Error("Cannot parse value of System Health configuration parameter: {0}. Using default: {1}", IsEnabledParameterName, _isWorkOrderGenerationEnabled);
                }

                string technicianName = workOrderGenerationSection.GetStringParameterValue(TechnicianNameParameterName);

                // An empty or missing technician name leaves the technician null; SaveChangesCore
                // writes that back as an empty string.
                if (ValueUtility.IsNotEmptyOrNullString(technicianName))
                {
                    _technicianInfo = new TechnicianInfo(technicianName);
                }
            }
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets a value indicating whether work order generation is enabled.
        /// </summary>
        /// <value><c>true</c> if work order generation is enabled; otherwise, <c>false</c>.</value>
        public bool IsWorkOrderGenerationEnabled
        {
            get
            {
                return _isWorkOrderGenerationEnabled;
            }

            set
            {
                // The update flag is raised only on an actual change, so setting the same value
                // does not mark the parameter for saving.
                if (_isWorkOrderGenerationEnabled != value)
                {
                    _isWorkOrderGenerationEnabled = value;
                    ConfigurationUpdateFlags[IsEnabledParameterName] = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the technician info used for work order generation.
        /// </summary>
        /// <value>The technician info.</value>
        public TechnicianInfo TechnicianInfo
        {
            get
            {
                return _technicianInfo;
            }

            set
            {
                // The comparison is by reference unless TechnicianInfo defines equality, so a new
                // object with the same name still raises the update flag.
                if (_technicianInfo != value)
                {
                    _technicianInfo = value;
                    ConfigurationUpdateFlags[TechnicianNameParameterName] = true;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets and sets the default System Health configuration values.
        /// </summary>
        /// <returns>A <see cref="SystemHealthWorkOrderGenerationConfiguration"></see> instance with default System Health Work Order Generation configuration values.</returns>
        public override ConfigurationDataHandler GetDefaultValues()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Update in-memory properties to the given <see cref="ConfigurationSection"/>.
        /// </summary>
        /// <param name="latestComponentRootSection">Component root configuration section.</param>
        protected override void SaveChangesCore(ConfigurationSection latestComponentRootSection)
        {
            // The factory instance is held only for the duration of the write and disposed when
            // the block ends.
            using (ConfigurationFactory.GetInstance())
            {
                // The values are written to this handler's own root section and then copied into
                // the given latest section, so both end up holding the subsection.
                ConfigurationSection workOrderGenerationSection = GetOrCreateSubsection(ComponentRootSection, WorkOrderGenerationSectionName);

                // Boolean.ToString gives "True" or "False", which Convert.ToBoolean reads back on
                // the next load.
                workOrderGenerationSection.SetParameterValue(IsEnabledParameterName, IsWorkOrderGenerationEnabled.ToString());
                workOrderGenerationSection.SetParameterValue(TechnicianNameParameterName, (TechnicianInfo != null) ? TechnicianInfo.Name : string.Empty);

                latestComponentRootSection.SetSubsection(workOrderGenerationSection);
            }
        }
        #endregion
    }
}
