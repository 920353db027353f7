using System;
using System.Collections.Generic;
using System.Text;
using TrackIt.Utility.Common;
using TrackIt.Core.BOM.SystemLog;
using TrackIt.Core.SystemLog;
using TrackIt.Utility.Common.Logging;

namespace TrackIt.Core.SystemHealth
{
    /// <summary>
    /// Represents a dictionary of properties for a Monitored Item.
    /// </summary>
    /// <remarks>
    /// In the configuration file each Monitored Item accepts a set of properties used to customize its behavior.
    /// </remarks>
    public class HealthItemManagerPropertyDictionary
    {
        #region PRIVATE CONSTANTS
        /// <summary>
        /// The invalid property summary metadata id.
        /// </summary>
        private const int InvalidPropertySummaryMetadataId = 7330;

        /// <summary>
        /// The property not defined details metadata id
        /// </summary>
        private const int PropertyNotDefinedDetailsMetadataId = 7331;

        /// <summary>
        /// The invalid property details
        /// </summary>
        private const int InvalidPropertyDetailsMetadataId = 7329;
        #endregion

        #region FIELDS
        /// <summary>
        /// Dictionary of properties.
        /// </summary>
        private Dictionary<string, string> _properties;

        /// <summary>
        /// Monitored Item descriptor.
        /// </summary>
        private HealthItemDescriptor _healthItemDescriptor;             
        #endregion


        #region CONSTRUCTION
        /// <summary>
        /// Initializes a new instance of the <see cref="HealthItemManagerPropertyDictionary"/> class.
        /// </summary>
        /// <param name="healthItemDescriptor">Monitored Item descriptor.</param>
        public HealthItemManagerPropertyDictionary(HealthItemDescriptor healthItemDescriptor)
        {
            // Keys are compared case-sensitively, so configuration property names must match the
            // names used in code exactly.
            _properties = new Dictionary<string, string>();
            // Kept only to put the Monitored Item name into log and system log messages.
            _healthItemDescriptor = healthItemDescriptor;
        }
        #endregion

        #region OVERRIDES


        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            StringBuilder output = new StringBuilder();

            foreach (KeyValuePair<string, string> pair in _properties)
            {
                // One "name=value" line per property, in dictionary order; for example
                // "Interval=00:05:00".
                output.AppendFormat("{0}={1}", pair.Key, pair.Value);
                output.AppendLine();
            }

            // Removes the trailing line break added after the last pair; an empty dictionary gives
            // an empty string.
            return output.ToString().TrimEnd();
        }
        #endregion

        #region Properties Management
        /// <summary>
        /// Adds or sets a property and value in the dictionary.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">Value of the property.</param>
        internal void AddOrSetProperty(string propertyName, string propertyValue)
        {
            if (_properties.ContainsKey(propertyName))
            {
                _properties[propertyName] = propertyValue;
            }
            else
            {
                _properties.Add(propertyName, propertyValue);
            }
        }

        /// <summary>
        /// Gets the property by name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>A string containing the property value.</returns>
        internal string GetProperty(string propertyName)
        {
            // Throws KeyNotFoundException when the property is missing; use the overload with a
            // default to get the fallback and the logging.
            return _properties[propertyName];
        }

        /// <summary>
        /// Gets the property by name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="defaultValue">Default value to use if property value is not defined or invalid.</param>
        /// <returns>Property value else default value if property value is not defined or invalid.</returns>
        internal string GetProperty(string propertyName, string defaultValue)
        {
            // Goes through the generic overload so the string case gets the same fallback and
            // logging.
            return GetProperty<string>(propertyName, defaultValue);
        }


        /// <summary>
        /// Gets the property by name.
        /// </summary>
        /// <typeparam name="T">Type of the property value.</typeparam>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="defaultValue">Default value to use if property value is not defined or invalid.</param>
        /// <returns>Property value else default value if property value is not defined or invalid.</returns>
        internal T GetProperty<T>(string propertyName, T defaultValue)
        {
            // A null defaultValue is rejected even when the property is present, because the
            // fallback paths call ToString on it.
            ValueUtility.AssertNotEmptyOrNullString("propertyName", propertyName);
            ValueUtility.AssertNotNullObject("defaultValue", defaultValue);

            T value = default(T);

            string textValue = null;

            if (_properties.ContainsKey(propertyName))
            {
                textValue = _properties[propertyName];
            }

            if (ValueUtility.IsNotEmptyOrNullString(textValue))
            {
                try
                {
                    // Convert.ChangeType cannot produce a TimeSpan from a string, so TimeSpan is
                    // parsed separately; for example "00:05:00" gives five minutes.
                    if (typeof(T) == typeof(System.TimeSpan))
                    {
                        value = (T)(object)TimeSpan.Parse(textValue);
                    }
                    else
                    {
                        // Convert.ChangeType follows the current culture, so numeric and date text
                        // is read with that culture's format.
                        value = (T)Convert.ChangeType(textValue, typeof(T));
                    }
                }
                catch (Exception ex)
                {
                    value = defaultValue;
                    // The default replaces the invalid text in the dictionary, so the next read
                    // finds a valid value and does not log again.
                    _properties[propertyName] = defaultValue.ToString();
                    LogInvalidProperty(propertyName, defaultValue, ex);
                }
            }
            else
            {
                value = defaultValue;
                // Storing the default means a missing or blank property is logged only on its
                // first read.
                _properties[propertyName] = defaultValue.ToString();
                LogPropertyNotDefined(propertyName, defaultValue);
            }

            return value;
        }

        /// <summary>
        /// Logs the property not defined.
        /// </summary>
        /// <typeparam name="T"> the generic type</typeparam>
        /// <param name="propertyName"> Name of the property</param>
        /// <param name="defaultValue">the default value</param>
        private void LogPropertyNotDefined<T>(string propertyName, T defaultValue)
        {
            Log.Error("Configuration property '{0}' is not defined or is blank for '{1}'. The default value of '{2}' was used.",
                propertyName,
                _healthItemDescriptor.Name,
                defaultValue);

            // Also written to the system log as an administrator event, so the fallback is visible
            // outside the trace log.
            SystemLogHelper.Create(
                Context.SystemHealth,
                EventType.Administrator,
                InvalidPropertySummaryMetadataId,
                PropertyNotDefinedDetailsMetadataId,
                new string[] { propertyName, _healthItemDescriptor.Name, defaultValue.ToString() },
                null);
        }

        /// <summary>
        /// Logs the invalid property.
        /// </summary>
        /// <typeparam name="T"> the generic type</typeparam>
        /// <param name="propertyName"> Name of the property</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="ex">The exception.</param>
        private void LogInvalidProperty<T>(string propertyName, T defaultValue, Exception ex)
        {
            Log.Error(ex);
            Log.Error("Value of '{0}' is invalid for Monitored Item '{1}'. The default value of '{2}' was used.",
                propertyName,
                _healthItemDescriptor.Name,
                defaultValue);

            // Uses the same summary as the not-defined case but different details, so the two
            // cases can be told apart.
            SystemLogHelper.Create(
                Context.SystemHealth,
                EventType.Administrator,
                InvalidPropertySummaryMetadataId,
                InvalidPropertyDetailsMetadataId,
                new string[] { propertyName, _healthItemDescriptor.Name, defaultValue.ToString() },
                null);
        }
        #endregion
    }
}
