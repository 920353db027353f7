using System.Globalization;

namespace TrackIt.Core.Localization
{
    /// <summary>
    /// A text in the user's language: a localized text named by its metadata id, or a text as given,
    /// with the values that fill its placeholders.
    /// </summary>
    public class LocalizedString
    {
        #region FIELDS
        /// <summary>
        /// The metadata id of the text; null for a text as given.
        /// </summary>
        private readonly int? _metadataId;

        /// <summary>
        /// The text as given.
        /// </summary>
        private readonly string _text;

        /// <summary>
        /// The values that fill the placeholders of the text.
        /// </summary>
        private readonly object[] _substitutions;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedString"/> class from a text as given.
        /// </summary>
        /// <param name="text">The text; its placeholders take the substitutions.</param>
        /// <param name="substitutions">The values that fill the placeholders.</param>
        public LocalizedString(string text, params object[] substitutions)
        {
            _text = text;
            _substitutions = substitutions;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedString"/> class from a metadata id.
        /// </summary>
        /// <param name="metadataId">The metadata id of the text.</param>
        protected LocalizedString(int metadataId)
        {
            _metadataId = metadataId;
            _substitutions = new object[0];
        }
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Returns the text, localized and with its placeholders filled.
        /// </summary>
        /// <returns>The text.</returns>
        public override string ToString()
        {
            string text = _metadataId.HasValue ? Localization.GetDefaultLocalizer().GetLabelLocalized(_metadataId.Value) : _text;

            if (_substitutions.Length == 0)
            {
                return text;
            }

            return string.Format(CultureInfo.CurrentCulture, text, _substitutions);
        }
        #endregion
    }
}
