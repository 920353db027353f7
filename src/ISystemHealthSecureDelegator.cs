/*
 * Defines the contract for a disposable component exposing system health operations, each taking
 * security credentials. These are running a monitoring pass, getting an item's support article
 * URL, and enabling or disabling an item by id within a given session. Host, port, running state
 * and lifecycle callbacks serve component management.
 */
using System;

using TrackIt.Utility.Common;
using TrackIt.Core.Credential;
using TrackIt.Framework.Component;
using TrackIt.Core.DataAccess;

namespace TrackIt.Core.SystemHealth
{
    public interface ISystemHealthSecureDelegator : IDisposable
    {
        #region "Component Management Interface"
        InstanceInformation GetInstanceInformation();
        bool IsRunning { get; }
        string Host { get; set; }
        int Port { get; set; }
        #endregion

        void MonitorSystemHealth(SecurityCredentials credentials);
        string GetHealthItemSupportArticleUrl(SecurityCredentials credentials, string healthItemName);
        void EnableHealthItem(SecurityCredentials credentials, DBSession dbSession, Int32 healthItemId);
        void DisableHealthItem(SecurityCredentials credentials, DBSession dbSession, Int32 healthItemId);
        void OnInit(object initData);
        void OnReinit(object initData);
        void OnRegister();
        void OnDispose();
        void OnRelease();
    }
}
