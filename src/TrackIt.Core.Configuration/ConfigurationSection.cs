using System.Collections.Generic;
using System.Xml.Linq;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// A named section of a component configuration: <c>&lt;Section name="…"&gt;</c> holding
    /// <c>&lt;Parameter name="…" value="…" /&gt;</c> elements and nested sections.
    /// </summary>
    public class ConfigurationSection
    {
        #region CONSTANTS
        /// <summary>
        /// Name of the element of a section.
        /// </summary>
        internal const string SectionElementName = "Section";

        /// <summary>
        /// Name of the element of a parameter.
        /// </summary>
        private const string ParameterElementName = "Parameter";

        /// <summary>
        /// Name of the attribute holding the name of a section or parameter.
        /// </summary>
        internal const string NameAttributeName = "name";

        /// <summary>
        /// Name of the attribute holding the value of a parameter.
        /// </summary>
        private const string ValueAttributeName = "value";
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new, empty instance of the <see cref="ConfigurationSection"/> class.
        /// </summary>
        /// <param name="name">The section name.</param>
        public ConfigurationSection(string name)
            : this(new XElement(SectionElementName, new XAttribute(NameAttributeName, name)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationSection"/> class over a section element.
        /// </summary>
        /// <param name="element">The section element.</param>
        internal ConfigurationSection(XElement element)
        {
            Element = element;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the section element.
        /// </summary>
        internal XElement Element { get; private set; }

        /// <summary>
        /// Gets the section name.
        /// </summary>
        public string Name
        {
            get
            {
                return (string)Element.Attribute(NameAttributeName);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the nested sections by name, in the order of the file.
        /// </summary>
        /// <returns>The nested sections.</returns>
        public Dictionary<string, ConfigurationSection> GetSubsections()
        {
            Dictionary<string, ConfigurationSection> subsections = new Dictionary<string, ConfigurationSection>();

            foreach (XElement subsectionElement in Element.Elements(SectionElementName))
            {
                subsections[(string)subsectionElement.Attribute(NameAttributeName)] = new ConfigurationSection(subsectionElement);
            }

            return subsections;
        }

        /// <summary>
        /// Gets a nested section.
        /// </summary>
        /// <param name="name">The section name.</param>
        /// <returns>The section, or null when there is none of that name.</returns>
        public ConfigurationSection GetSubsection(string name)
        {
            ConfigurationSection subsection;
            return GetSubsections().TryGetValue(name, out subsection) ? subsection : null;
        }

        /// <summary>
        /// Gets the parameters by name, in the order of the file.
        /// </summary>
        /// <returns>The parameters.</returns>
        public Dictionary<string, ConfigurationParameter> GetParameters()
        {
            Dictionary<string, ConfigurationParameter> parameters = new Dictionary<string, ConfigurationParameter>();

            foreach (XElement parameterElement in Element.Elements(ParameterElementName))
            {
                ConfigurationParameter parameter = new ConfigurationParameter(parameterElement);
                parameters[parameter.Name] = parameter;
            }

            return parameters;
        }

        /// <summary>
        /// Gets the value of a parameter.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <returns>The value, or null when there is no such parameter or it has no value.</returns>
        public string GetStringParameterValue(string name)
        {
            ConfigurationParameter parameter;

            if (GetParameters().TryGetValue(name, out parameter) && parameter.GetAttribute(ValueAttributeName) != null)
            {
                return parameter.GetAttribute(ValueAttributeName).Value;
            }

            return null;
        }

        /// <summary>
        /// Sets the value of a parameter, adding the parameter when there is none of that name.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The value.</param>
        public void SetParameterValue(string name, string value)
        {
            ConfigurationParameter parameter;

            if (GetParameters().TryGetValue(name, out parameter))
            {
                parameter.Element.SetAttributeValue(ValueAttributeName, value);
            }
            else
            {
                Element.Add(new XElement(ParameterElementName, new XAttribute(NameAttributeName, name), new XAttribute(ValueAttributeName, value)));
            }
        }

        /// <summary>
        /// Puts a copy of a section in this one, in place of the nested section of the same name.
        /// </summary>
        /// <param name="subsection">The section.</param>
        public void SetSubsection(ConfigurationSection subsection)
        {
            ConfigurationSection existing = GetSubsection(subsection.Name);

            if (existing != null)
            {
                existing.Element.ReplaceWith(subsection.Element);
            }
            else
            {
                Element.Add(subsection.Element);
            }
        }
        #endregion
    }
}
