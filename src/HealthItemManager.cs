/*
 * Provides the base for one monitored health item. Subclasses supply the actual check and the
 * healthy and unhealthy descriptions, while this class keeps the item's stored status record up to
 * date. Initialize creates that record, looked up by Name, on first use; it starts as Unknown or
 * NotSupported depending on IsSupported. The public EvaluateStatus opens its own session from
 * credentials, loads the record and runs the check only when the stored status is Unknown,
 * Healthy, Unhealthy or Error. The private overload persists the result, turns any exception from
 * the check into an Error status, and calls the configured status-changed handler when the status
 * type changes.
 */
using System;
using TrackIt.Core.BOM;
using TrackIt.Core.BOM.SystemHealth;
using TrackIt.Core.BOM.SystemLog;
using TrackIt.Core.DataAccess;
using TrackIt.Core.DAO.SystemHealth;
using TrackIt.Core.SystemLog;
using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;
using TrackIt.Core.Localization;
using TrackIt.Core.Credential;

namespace TrackIt.Core.SystemHealth
{
    public abstract class HealthItemManager
    {
        /// <summary>
        /// Metadata ids of the localized texts used for the unknown, disabled and error
        /// descriptions and for the summary and details of error system log entries.
        /// </summary>
        private const int UnknownStatusDescriptionMetadataId = 7323;
        private const int DisabledStatusDescriptionMetadataId = 7324;
        private const int ErrorStatusDescriptionMetadataId = 7325;
        private const int ErrorStatusSummaryMetadataId = 7334;
        private const int ErrorStatusDetailsMetadataId = 7336;

        /// <summary>
        /// Supplies the name, property dictionary and optional handler type name; it is set once by
        /// the constructor, which rejects null.
        /// </summary>
        private HealthItemDescriptor _descriptor;
        /// <summary>
        /// Runs the real check for a subclass; any exception it throws is caught by the private
        /// EvaluateStatus and stored as an Error status.
        /// </summary>
        protected abstract HealthStatus EvaluateStatusCore(DBSession dbSession);
        protected abstract LocalizedStringWithNoSubstitutions GetHealthyStatusDescription();
        protected abstract LocalizedStringWithNoSubstitutions GetUnhealthyStatusDescription();


        /// <summary>
        /// Name is the key for finding and creating the stored record, so changing it makes
        /// Initialize create a new record instead of reusing the old one.
        /// </summary>
        public string Name
        {
            get
            {
                return _descriptor.Name;
            }
        }

        /// <summary>
        /// Uses the default localizer's label for NameUIFieldId when one is given, and falls back
        /// to the plain Name otherwise.
        /// </summary>
        private string LocalizedName
        {
            get
            {
                if (NameUIFieldId != null)
                {
                    return Localization.Localization.GetDefaultLocalizer().GetLabelLocalized(NameUIFieldId.Value);
                }
                return Name;
            }
        }

        /// <summary>
        /// This returns null by default. Overriders should return the UI field id of the localized name.
        /// </summary>
        protected virtual int? NameUIFieldId { get { return null; } }

        /// <summary>
        /// Gets the <see cref="HealthItemManagerPropertyDictionary"/> collection.
        /// </summary>
        protected HealthItemManagerPropertyDictionary Properties
        {
            get { return _descriptor.Properties; }
        }


        /// <summary>
        /// Instantiates a new instance of the HealthItemManager class.
        /// </summary>
        /// <param name="descriptor">The descriptor of this health item.</param>
        public HealthItemManager(HealthItemDescriptor descriptor)
        {
            // Construction is asserted not to happen inside the TechnicianClient.exe process.
            ProcessUtility.AssertNotInProcess("TechnicianClient.exe");
            ValueUtility.AssertNotNullObject("descriptor", descriptor);

            _descriptor = descriptor;
        }
        

        /// <summary>
        /// Creates a record only when none exists with this Name. An existing record and its
        /// current status are left untouched, so repeated calls add nothing.
        /// </summary>
        protected internal virtual void Initialize(DBSession dbSession)
        {
            HealthItemCollection healthItems = HealthItemDAO.Instance().FindByName(dbSession, Name);

            if (healthItems.Count == 0)
            {
                // Health item has not yet been initialized...
                HealthItem healthItem = new HealthItem(Name, NameUIFieldId);

                // The status is set before the first Persist, so a new record is stored as Unknown
                // or NotSupported.
                BuildHealthItem(healthItem);
                HealthItemDAO.Instance().Persist(dbSession, healthItem);
            }
        }

        
        /// <summary>
        /// Null credentials throw before the try. Any later failure, such as opening the session, a
        /// failed lookup or a failing handler, is logged and written to the system log rather than
        /// rethrown.
        /// </summary>
        public void EvaluateStatus(SecurityCredentials credentials)
        {
            ValueUtility.AssertNotNullObject("credentials", credentials);
            DBSession dbSession = null;

            try
            {
                dbSession = DBSession.OpenNew(credentials);

                // The connected session replaces the variable, so the finally block closes that
                // same session.
                using (dbSession = dbSession.Connect())
                {
                    HealthItem healthItem = HealthItemDAO.Instance().GetByName(dbSession, Name);

                    // The stored status decides whether the check runs, so a Disabled or
                    // NotSupported item keeps its status and is never re-evaluated here.
                    switch (healthItem.StatusType)
                    {
                        case HealthStatusType.Unknown:
                        case HealthStatusType.Healthy:
                        case HealthStatusType.Unhealthy:
                        case HealthStatusType.Error:

                            // Evaluate new status...
                            EvaluateStatus(dbSession, healthItem);

                            break;

                        case HealthStatusType.Disabled:

                            Log.Info("Health item was not monitored because it has been disabled: {0}", this.Name);
                            break;

                        case HealthStatusType.NotSupported:

                            Log.Debug("Health item was not monitored because it is not supported: {0}", this.Name);
                            break;
                    }                    
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "An error occured while evaluating the status of a health item: {0}.", this.Name);

                // The error entry gets the item name and the properties text as substitutions and
                // the full exception text as details.
                SystemLogHelper.Create(Context.System,
                                       EventType.Error,
                                       ErrorStatusSummaryMetadataId,
                                       ErrorStatusDetailsMetadataId,
                                       new string[] { this.Name, this.Properties.ToString() },
                                       ex.ToString());
            }
            finally
            {
                // dbSession is still null here only when OpenNew itself threw.
                if (dbSession != null)
                {
                    dbSession.Close();
                }
            }
        }

        /// <summary>
        /// This is static so callers can get the text without a manager instance; BuildHealthItem
        /// uses it for new supported items.
        /// </summary>
        public static LocalizedStringWithNoSubstitutions GetUnknownStatusDescription()
        {
            return new LocalizedStringWithNoSubstitutions(UnknownStatusDescriptionMetadataId);
        }

        public static LocalizedStringWithNoSubstitutions GetDisabledStatusDescription()
        {
            return new LocalizedStringWithNoSubstitutions(DisabledStatusDescriptionMetadataId);
        }

        /// <summary>
        /// This is consulted only when the record is first created. A record already stored as
        /// Unknown keeps being evaluated even if an override later returns false.
        /// </summary>
        protected virtual bool IsSupported()
        {
            return true;
        }

        /// <summary>
        /// Reads a typed setting from the descriptor's properties with a fallback. For a string
        /// default, C# picks the non-generic overload below.
        /// </summary>
        protected T GetProperty<T>(string propertyName, T defaultValue)
        {
            return _descriptor.Properties.GetProperty<T>(propertyName, defaultValue);
        }

        protected string GetProperty(string propertyName, string defaultValue)
        {
            return _descriptor.Properties.GetProperty(propertyName, defaultValue);
        }

        /// <summary>
        /// Subclasses build their results with these two helpers, so each status type is paired
        /// with its matching description.
        /// </summary>
        protected HealthStatus BuildHealthyStatus(LocalizedString statusDetails)
        {
            return new HealthStatus(HealthStatusType.Healthy, GetHealthyStatusDescription(), statusDetails);
        }

        protected HealthStatus BuildUnhealthyStatus(LocalizedString statusDetails)
        {
            return new HealthStatus(HealthStatusType.Unhealthy, GetUnhealthyStatusDescription(), statusDetails);
        }
        
        private void EvaluateStatus(DBSession dbSession, HealthItem healthItem)
        {
            // The old type is captured before SetStatus overwrites it, so the change check below
            // compares against the prior value.
            HealthStatusType oldStatusType = healthItem.StatusType;
            HealthStatus newStatus;

            try
            {
                newStatus = EvaluateStatusCore(dbSession);
                Log.Info("Status of health item {0} evaluated as {1}.", this.Name, newStatus.StatusType);
                // Each successful evaluation writes an Info system log entry, even when the status
                // is unchanged.
                SystemLogHelper.Create(Context.System, EventType.Info, newStatus.StatusDescription, newStatus.StatusDetails);
            }
            catch (Exception ex)
            {
                // The Error status carries no details; the exception text goes into the system log
                // entry instead.
                newStatus = new HealthStatus(HealthStatusType.Error, GetErrorStatusDescription(), null);                    
                Log.Error(ex, "An error occured while evaluating the status of a health item: {0}.", this.Name);

                SystemLogHelper.Create(Context.System,
                                       EventType.Error,
                                       ErrorStatusSummaryMetadataId,
                                       ErrorStatusDetailsMetadataId,
                                       new string[] { this.Name, this.Properties.ToString() },
                                       ex.ToString());
            }

            healthItem.SetStatus(newStatus);
            HealthItemDAO.Instance().Persist(dbSession, healthItem);
            // The new status is committed before the handler runs. If the handler throws, the
            // stored status stays and the exception reaches the outer catch.
            dbSession.SaveChanges();

            // For example, Healthy to Unhealthy calls the handler, but Unhealthy to Unhealthy or
            // Error to Error does not.
            if (newStatus.StatusType != oldStatusType)
            {
                InvokeHealthItemStatusChangedHandler(dbSession, healthItem, oldStatusType);
                // A second save commits whatever the handler changed through the same session.
                dbSession.SaveChanges();
            }
        }
        
        private void BuildHealthItem(HealthItem healthItem)
        {
            if (IsSupported())
            {                
                healthItem.SetStatus(new HealthStatus(HealthStatusType.Unknown, GetUnknownStatusDescription(), null));
            }
            else
            {                
                // NotSupported uses a literal text rather than a metadata id.
                healthItem.SetStatus(new HealthStatus(HealthStatusType.NotSupported,  new LocalizedStringWithNoSubstitutions("Not Supported"), null));
            }
        }
        
        private void InvokeHealthItemStatusChangedHandler(DBSession dbSession, HealthItem healthItem, HealthStatusType oldStatusType)
        {
            string statusChangedHandlerTypeName = _descriptor.StatusChangedHandlerTypeName;

            // Without a configured type name, no handler runs.
            if (ValueUtility.IsNotEmptyOrNullString(statusChangedHandlerTypeName))
            {
                // Type.GetType needs an assembly-qualified name unless the type lives in the
                // calling assembly or mscorlib. A new handler instance is created on every status
                // change.
                Type type = Type.GetType(statusChangedHandlerTypeName);
                IHealthItemStatusChangedHandler handler = (IHealthItemStatusChangedHandler)Activator.CreateInstance(type);

                if (handler != null)
                {
                    handler.HandleHealthItemStatusChanged(dbSession, healthItem, oldStatusType);
                }
            }
        }

        private LocalizedStringWithNoSubstitutions GetErrorStatusDescription()
        {
            return new LocalizedStringWithNoSubstitutions(ErrorStatusDescriptionMetadataId);
        }
    }
}
