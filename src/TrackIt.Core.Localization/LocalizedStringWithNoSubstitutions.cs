namespace TrackIt.Core.Localization
{
    /// <summary>
    /// A <see cref="LocalizedString"/> with no placeholders to fill.
    /// </summary>
    public class LocalizedStringWithNoSubstitutions : LocalizedString
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedStringWithNoSubstitutions"/> class from a metadata id.
        /// </summary>
        /// <param name="metadataId">The metadata id of the text.</param>
        public LocalizedStringWithNoSubstitutions(int metadataId)
            : base(metadataId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedStringWithNoSubstitutions"/> class from a text as given.
        /// </summary>
        /// <param name="text">The text.</param>
        public LocalizedStringWithNoSubstitutions(string text)
            : base(text)
        {
        }
        #endregion
    }
}
