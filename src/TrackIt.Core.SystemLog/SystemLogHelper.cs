using System;
using System.Globalization;
using Mono.Data.Sqlite;
using TrackIt.Core.BOM.SystemLog;
using TrackIt.Core.DataAccess;
using TrackIt.Core.Localization;

namespace TrackIt.Core.SystemLog
{
    /// <summary>
    /// Adds rows to the system log, each in a session of its own that is saved at once.
    /// </summary>
    public static class SystemLogHelper
    {
        #region Methods
        /// <summary>
        /// Adds a row to the system log.
        /// </summary>
        /// <param name="context">What the row concerns.</param>
        /// <param name="eventType">The kind of event.</param>
        /// <param name="summary">The summary.</param>
        /// <param name="details">The details; may be null.</param>
        public static void Create(Context context, EventType eventType, LocalizedString summary, LocalizedString details)
        {
            Insert(context, eventType, summary.ToString(), (details == null) ? null : details.ToString(), null);
        }

        /// <summary>
        /// Adds a row to the system log from texts named by metadata ids.
        /// </summary>
        /// <param name="context">What the row concerns.</param>
        /// <param name="eventType">The kind of event.</param>
        /// <param name="summaryMetadataId">The metadata id of the summary.</param>
        /// <param name="detailsMetadataId">The metadata id of the details.</param>
        /// <param name="detailsSubstitutions">The values that fill the placeholders of the details.</param>
        /// <param name="additionalText">More text, such as an exception; may be null.</param>
        public static void Create(Context context, EventType eventType, int summaryMetadataId, int detailsMetadataId, string[] detailsSubstitutions, string additionalText)
        {
            Localization.Localization localizer = Localization.Localization.GetDefaultLocalizer();
            string details = string.Format(CultureInfo.CurrentCulture, localizer.GetLabelLocalized(detailsMetadataId), detailsSubstitutions);

            Insert(context, eventType, localizer.GetLabelLocalized(summaryMetadataId), details, additionalText);
        }

        /// <summary>
        /// Inserts one row and saves it.
        /// </summary>
        private static void Insert(Context context, EventType eventType, string summary, string details, string additionalText)
        {
            using (DBSession dbSession = DBSession.OpenNew(null).Connect())
            {
                using (SqliteCommand command = dbSession.CreateCommand("INSERT INTO SystemLog (Time, Context, EventType, Summary, Details, AdditionalText) VALUES (@time, @context, @eventType, @summary, @details, @additionalText)", true))
                {
                    command.Parameters.AddWithValue("@time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                    command.Parameters.AddWithValue("@context", context.ToString());
                    command.Parameters.AddWithValue("@eventType", eventType.ToString());
                    command.Parameters.AddWithValue("@summary", summary);
                    command.Parameters.AddWithValue("@details", details);
                    command.Parameters.AddWithValue("@additionalText", additionalText);
                    command.ExecuteNonQuery();
                }

                dbSession.SaveChanges();
            }
        }
        #endregion
    }
}
