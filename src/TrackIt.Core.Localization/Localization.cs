using System.Collections.Generic;
using System.Xml.Linq;

namespace TrackIt.Core.Localization
{
    /// <summary>
    /// Gives the texts named by metadata ids, from the catalogue embedded in the assembly.
    /// </summary>
    public class Localization
    {
        #region FIELDS
        /// <summary>
        /// The default localizer.
        /// </summary>
        private static Localization _defaultLocalizer;

        /// <summary>
        /// The texts by metadata id.
        /// </summary>
        private readonly Dictionary<int, string> _labels = new Dictionary<int, string>();
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="Localization"/> class from the catalogue.
        /// </summary>
        private Localization()
        {
            using (System.IO.Stream catalogue = typeof(Localization).Assembly.GetManifestResourceStream("TrackIt.Core.Localization.Texts.xml"))
            {
                foreach (XElement text in XDocument.Load(catalogue).Root.Elements("Text"))
                {
                    _labels[(int)text.Attribute("id")] = text.Value;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the default localizer.
        /// </summary>
        /// <returns>The default localizer.</returns>
        public static Localization GetDefaultLocalizer()
        {
            if (_defaultLocalizer == null)
            {
                _defaultLocalizer = new Localization();
            }

            return _defaultLocalizer;
        }

        /// <summary>
        /// Gets the text of a metadata id.
        /// </summary>
        /// <param name="metadataId">The metadata id.</param>
        /// <returns>The text.</returns>
        /// <exception cref="KeyNotFoundException">The catalogue has no text of that id.</exception>
        public string GetLabelLocalized(int metadataId)
        {
            return _labels[metadataId];
        }
        #endregion
    }
}
