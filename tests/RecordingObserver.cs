/*
 * Records each observer call as a line in a shared static list, in the order the calls arrive. A
 * test can then assert which calls a SystemHealth operation made, and whether each came before or
 * after the operation. The list is never cleared here; the tests that read it clear it first.
 */
using System.Collections.Generic;
using TrackIt.Core.DataAccess;

namespace TrackIt.Core.SystemHealth.Tests
{
    /// <summary>
    /// The observer that the tests' configuration names: records each call, in order.
    /// </summary>
    public class RecordingObserver : AbstractSystemHealthObserver
    {
        /// <summary>
        /// The calls, as "Method:argument".
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>
        /// Calls with no argument are recorded by method name alone.
        /// </summary>
        public override void PreMonitorSystemHealth() { Calls.Add("PreMonitorSystemHealth"); }

        public override void PostMonitorSystemHealth() { Calls.Add("PostMonitorSystemHealth"); }

        /// <summary>
        /// The item name is appended after a colon, so one operation's Pre and Post lines differ
        /// only in their prefix.
        /// </summary>
        public override void PreGetHealthItemSupportArticleUrl(string healthItemName) { Calls.Add("PreGetHealthItemSupportArticleUrl:" + healthItemName); }

        public override void PostGetHealthItemSupportArticleUrl(string healthItemName) { Calls.Add("PostGetHealthItemSupportArticleUrl:" + healthItemName); }

        /// <summary>
        /// The enable and disable calls record the item id but not the session.
        /// </summary>
        public override void PreEnableHealthItem(DBSession dbSession, int healthItemId) { Calls.Add("PreEnableHealthItem:" + healthItemId); }

        public override void PostEnableHealthItem(DBSession dbSession, int healthItemId) { Calls.Add("PostEnableHealthItem:" + healthItemId); }

        public override void PreDisableHealthItem(DBSession dbSession, int healthItemId) { Calls.Add("PreDisableHealthItem:" + healthItemId); }

        public override void PostDisableHealthItem(DBSession dbSession, int healthItemId) { Calls.Add("PostDisableHealthItem:" + healthItemId); }
    }
}
