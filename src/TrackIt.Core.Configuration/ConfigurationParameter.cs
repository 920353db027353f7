using System.Xml.Linq;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// A parameter of a <see cref="ConfigurationSection"/>: <c>&lt;Parameter name="…" value="…" /&gt;</c>.
    /// </summary>
    public class ConfigurationParameter
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationParameter"/> class over a parameter element.
        /// </summary>
        /// <param name="element">The parameter element.</param>
        internal ConfigurationParameter(XElement element)
        {
            Element = element;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the parameter element.
        /// </summary>
        internal XElement Element { get; private set; }

        /// <summary>
        /// Gets the parameter name.
        /// </summary>
        public string Name
        {
            get
            {
                return (string)Element.Attribute(ConfigurationSection.NameAttributeName);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets an attribute of the parameter.
        /// </summary>
        /// <param name="name">The attribute name.</param>
        /// <returns>The attribute, or null when the parameter has none of that name.</returns>
        public XAttribute GetAttribute(string name)
        {
            return Element.Attribute(name);
        }
        #endregion
    }
}
