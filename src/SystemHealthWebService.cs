/*
 * Exposes system health operations as a web service. Each web method gets a SystemHealth instance
 * from SystemHealthFactory for the caller's credentials, calls the matching operation and disposes
 * the instance. Calls are bracketed by trace-in and trace-out logging under the service logging
 * category. Exceptions derived from BaseException pass through unchanged, and any other exception
 * is wrapped in a SystemHealthException. The support-article URL is returned as a
 * binary-serialized payload rather than a plain string.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using TrackIt.Utility.Common;
using TrackIt.Utility.Common.Logging;
using TrackIt.Framework.ErrorHandling;
using TrackIt.Core.Credential;
using TrackIt.Core.DataAccess;
using TrackIt.Core.BOM;


namespace TrackIt.Core.SystemHealth
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.None)]
    [System.Diagnostics.DebuggerNonUserCode]
    public class SystemHealthWebService : System.Web.Services.WebService
    {
        public SystemHealthWebService()
        {
        }

        /// <summary>
        /// Serializes the object with BinaryFormatter into the payload's byte array; the client
        /// must deserialize it with a compatible formatter to get the value back.
        /// </summary>
        private WebServicePayload GetPayload(object o)
        {
            WebServicePayload payload = new WebServicePayload();

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream memoryStream = new MemoryStream();

            formatter.Serialize(memoryStream, o);
            payload.Payload = memoryStream.ToArray();

            return payload;
        }

        /// <summary>
        /// MessageName fixes the operation name that clients call, so renaming it breaks existing
        /// callers.
        /// </summary>
        [WebMethod(MessageName = "MonitorSystemHealth")]
        public void MonitorSystemHealth(SecurityCredentials credentials)
        {
            try
            {
                Stopwatch stopwatch = Log.TraceIn(SystemHealth.ServiceLoggingCategory);

                // The using block disposes the instance even when the call throws.
                using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(credentials))
                {
                    systemHealth.MonitorSystemHealth();
                }

                // TraceOut runs only on success; when an exception occurs, the stopwatch is simply
                // dropped.
                Log.TraceOut(SystemHealth.ServiceLoggingCategory, stopwatch);
            }
            catch (BaseException)
            {
                // Rethrowing keeps the application's own exception types intact for the caller.
                throw;
            }
            catch (Exception ex)
            {
                // All other exceptions reach the caller as SystemHealthException, with the
                // original as input to its constructor.
                throw new SystemHealthException(ex);
            }
        }
        
        
        [WebMethod(MessageName = "GetHealthItemSupportArticleUrlstringhealthItemName")]
        public WebServicePayload GetHealthItemSupportArticleUrl(SecurityCredentials credentials, 
                                                                string healthItemName)
        {
            // This stays null only when an exception is thrown, so a normal return always carries
            // a payload.
            WebServicePayload wsPayload = null;

            try
            {
                Stopwatch stopwatch = Log.TraceIn(SystemHealth.ServiceLoggingCategory);

                string result;

                using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(credentials))
                {
                    result = systemHealth.GetHealthItemSupportArticleUrl(healthItemName);
                }

                // The instance is already disposed here; only the string result is serialized.
                wsPayload = GetPayload(result);
                Log.TraceOut(SystemHealth.ServiceLoggingCategory, stopwatch);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SystemHealthException(ex);
            }

            return wsPayload;
        }

        /// <summary>
        /// The caller supplies the session and it is passed straight through; this method neither
        /// opens nor closes it.
        /// </summary>
        [WebMethod(MessageName = "EnableHealthItemDBSessiondbSessioninthealthItemId")]
        public void EnableHealthItem(SecurityCredentials credentials, 
                                     DBSession dbSession, 
                                     int healthItemId)
        {
            try
            {
                Stopwatch stopwatch = Log.TraceIn(SystemHealth.ServiceLoggingCategory);

                using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(credentials))
                {
                    systemHealth.EnableHealthItem(dbSession, healthItemId);
                }

                Log.TraceOut(SystemHealth.ServiceLoggingCategory, stopwatch);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SystemHealthException(ex);
            }
        }

        /// <summary>
        /// This mirrors EnableHealthItem step for step, differing only in the operation called.
        /// </summary>
        [WebMethod(MessageName = "DisableHealthItemDBSessiondbSessioninthealthItemId")]
        public void DisableHealthItem(SecurityCredentials credentials, 
                                      DBSession dbSession, 
                                      int healthItemId)
        {
            try
            {
                Stopwatch stopwatch = Log.TraceIn(SystemHealth.ServiceLoggingCategory);

                using (SystemHealth systemHealth = SystemHealthFactory.GetInstance(credentials))
                {
                    systemHealth.DisableHealthItem(dbSession, healthItemId);
                }

                Log.TraceOut(SystemHealth.ServiceLoggingCategory, stopwatch);
            }
            catch (BaseException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SystemHealthException(ex);
            }
        }
    }
}
