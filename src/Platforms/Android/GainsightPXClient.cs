/*
 * Implements the Android driver by forwarding each call to one native library instance held in a
 * static field. Initialize must run first: it builds that instance from the configuration, applies
 * the enabled flag and registers it as the native singleton. HardReset shuts the instance down and
 * clears the field. Until Initialize runs, or after a reset, calls reach no native instance, but
 * calls that take a Handler still call their completion block. Users, accounts and property
 * dictionaries are converted to native types before they are passed on.
 */
using System;
using Java.Util.Concurrent;
using Java.Util;

using Android.Content;
using Android.App;
using Android.Net;
using Android;
using System.Collections.Generic;
using Newtonsoft.Json;
using Microsoft.Maui.ApplicationModel;
using Com.Gainsight.PX.Mobile;


namespace LanveDex
{
	public class GainsightPXClient : IGPXHandler, IGPXDriver
	{
        /// <summary>
        /// The field is static, so every client object shares one native instance. It is null
        /// before Initialize and after HardReset.
        /// </summary>
        static Com.Gainsight.PX.Mobile.GainsightPX androidInstance;


        public void Initialize(PXConfiguration configuration, Action<String, Dictionary<string, Object>, string> completionBlock=null, Action<PXEngagementMetaData> engagementCallback = null)
        {
            Handler handler = new Handler("Initialize", completionBlock);
            // Only DEBUG, INFO and VERBOSE map to native levels; any other configured level leaves
            // logging at None.
            Com.Gainsight.PX.Mobile.LogLevel androidLogLevel = Com.Gainsight.PX.Mobile.LogLevel.None;
            switch (configuration.LogLevel)
            {
                case XLogLevel.DEBUG:
                    androidLogLevel = Com.Gainsight.PX.Mobile.LogLevel.Debug;
                    break;
                case XLogLevel.INFO:
                    androidLogLevel = Com.Gainsight.PX.Mobile.LogLevel.Info;
                    break;
                case XLogLevel.VERBOSE:
                    androidLogLevel = Com.Gainsight.PX.Mobile.LogLevel.Verbose;
                    break;
            }
            Android.Content.Context activity = Android.App.Application.Context;
            // The current activity is used when one exists; otherwise the builder gets the
            // application context.
            var platformActivity = Platform.CurrentActivity;
            if (platformActivity != null)
            {
                activity = platformActivity;
            }

            // The API key is passed with a fixed suffix appended, and the Handler created above
            // goes to the builder along with it.
            Com.Gainsight.PX.Mobile.GainsightPX.Builder mbuilder=new Com.Gainsight.PX.Mobile.GainsightPX.Builder(activity, configuration.ApiKey + ",MAU", handler);
            mbuilder.TrackApplicationLifecycleEvents(configuration.TrackApplicationLifeCycleEvents);
            mbuilder.ShouldTrackTapEvents(configuration.ShouldTrackTapEvents);
            mbuilder.ShouldReportIssuesToServer(configuration.ReportTrackingIssues);
            mbuilder.RecordScreenViews(configuration.RecordScreenViews);
            mbuilder.TrackApplicationCrash(configuration.EnableCrashReporting);
            // Connection and read timeouts are fixed at one second, whatever the configuration
            // holds. The flush interval is given in seconds.
            mbuilder.ConnectionTimeout(1, TimeUnit.Seconds);
            mbuilder.ReadTimeout(1, TimeUnit.Seconds);
            mbuilder.MaxQueueSize(configuration.MaxQueueSize);
            mbuilder.FlushQueueSize(configuration.FlushQueueSize);
            mbuilder.FlushInterval(configuration.FlushInterval, TimeUnit.Seconds);
            // The wrapper is registered even when no engagement callback was given; in that case
            // it forwards nothing.
            mbuilder.EngagementCallback(new EngagementCallback(engagementCallback));
            mbuilder.LogLevel(androidLogLevel);
            
            // A proxy takes precedence over the host setting. A host other than Us, Eu or Us2 sets
            // no host on the builder.
            if (configuration.Proxy!=null)
            {
                mbuilder.Proxy(configuration.Proxy);
            }
            else if (configuration.Host == PXConnectionHost.Us)
            {
                mbuilder.PxHost(Com.Gainsight.PX.Mobile.GainsightPX.PXHost.Us);
            }
            else if (configuration.Host == PXConnectionHost.Eu)
            {
                mbuilder.PxHost(Com.Gainsight.PX.Mobile.GainsightPX.PXHost.Eu);
            }else if (configuration.Host == PXConnectionHost.Us2)
            {
                mbuilder.PxHost(Com.Gainsight.PX.Mobile.GainsightPX.PXHost.Us2);
            }

            androidInstance = mbuilder.Build();
            // The enabled flag is applied after building, so a configuration with Enable off still
            // creates the instance.
            androidInstance.SetEnable(configuration.Enable);

            Com.Gainsight.PX.Mobile.GainsightPX.SetSingletonInstance(androidInstance);
            // Success is reported to the completion block unless an error was already reported
            // through the handler.
            handler.OnCompleted();
        }

        /// <summary>
        /// Accepts the call but does nothing on this platform.
        /// </summary>
        public void DebugLogsWithEnable(bool enable)
		{
			//No method
			return;
		}

		public void Enable()
		{
			androidInstance?.SetEnable(true);
		}

		public void Disable()
		{
			androidInstance?.SetEnable(false);
        }

		public string GetLibraryVersion()
		{
			return "1.12.1";
		}

        public void Identify(User user, Account account = null, Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            Handler handler = new Handler("Identify", completionBlock);
            // When an account is given, it is sent in the same call. Both objects are converted
            // field by field, and null fields are left unset.
            if (account == null)
            {
				androidInstance?.Identify(AndroidUser.GetUser(user), handler);
			}
            else
            {
				androidInstance?.Identify(AndroidUser.GetUser(user), AndroidAccount.GetAccount(account), handler);
			}
            // This runs whether or not a native instance exists, so the completion block is called
            // in both cases.
            handler.OnCompleted();
        }

		public void Unidentify()
		{
			androidInstance?.Reset();
        }

        public void CustomEvent(string eventName, Dictionary<string, object> properties = null, Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            Handler handler = new Handler("Custom", completionBlock);
            if (properties != null)
            {
				androidInstance?.Custom(eventName, properties.ToIDictionaryWithJavaObject(), handler);
			}
            else
            {
				androidInstance?.Custom(eventName, handler);
			}
            handler.OnCompleted();
        }

        public void Screen(ScreenEvent screenEvent, Dictionary<string, object> properties, Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            Handler handler = new Handler("Screen", completionBlock);
            // screenEvent must not be null. Its name and class are copied into native screen data,
            // and properties are attached only when given.
            ScreenEventData screenData = new ScreenEventData(screenEvent.ScreenName);
            screenData.PutScreenClass(screenEvent.ScreenClass);

            if (properties != null)
            {
                screenData.PutProperties(properties.ToIDictionaryWithJavaObject());
            }
            androidInstance?.Screen(screenData, handler);
            handler.OnCompleted();
        }

        public void Flush(Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            Handler handler = new Handler("Flush", completionBlock);
            androidInstance?.Flush(handler);
            handler.OnCompleted();
        }

        public void SetGlobalContext(Dictionary<string, object> keyValues)
        {
            if (androidInstance == null) { return; }
            // A null dictionary clears the whole global context rather than leaving it unchanged.
            if (keyValues != null)
            {
                GlobalContextData globalContext = androidInstance.GlobalContext;
                // The native context is created on first use and stored back on the instance.
                if (globalContext == null)
                {
                    globalContext = new GlobalContextData();
                    androidInstance.GlobalContext = globalContext;
                }

                foreach (KeyValuePair<String, Object> kv in keyValues)
                {
                    if (kv.Value == null) //Removes key and value when the value is null
                    {
                        if (globalContext.ContainsKey(kv.Key))
                        {
                            globalContext.RemoveKey(kv.Key);
                        }
                    }
                    else
                    {
                        // Strings, booleans and doubles are stored as they are, int and long
                        // become doubles, and a DateTime becomes its ToString text. Values of any
                        // other type, such as float or decimal, are skipped. Example: {plan:
                        // "gold", seats: 5, old: null} stores plan as a string, stores seats as
                        // the number 5.0 and removes old.
                        if (kv.Value is string str)
                        {
                            globalContext.PutString(kv.Key, str);
                        }
                        else if (kv.Value is int or long)
                        {
                            globalContext.PutNumber(kv.Key, Convert.ToDouble(kv.Value));
                        }
                        else if (kv.Value is double doubleValue)
                        {
                            globalContext.PutNumber(kv.Key, doubleValue);
                        }
                        else if (kv.Value is bool boolValue)
                        {
                            globalContext.PutBoolean(kv.Key, boolValue);
                        }
                        else if (kv.Value is DateTime date)
                        {
                            globalContext.PutString(kv.Key, date.ToString());
                        }
                    }
                }
            }
            else
            {
                androidInstance.GlobalContext = null;
            }
        }

        public void RemoveGlobalContextKeys(string[] keys)
        {
            // Removal does nothing when there is no instance or no context. The whole array goes
            // to the native call at once.
            if (androidInstance?.GlobalContext != null)
            {
                androidInstance.GlobalContext.RemoveKey(keys);
            }
        }

        public Boolean HasGlobalContextKey(String key)
        {
            // Returns false when there is no instance or no context; otherwise the native lookup
            // decides.
            return androidInstance?.GlobalContext != null && androidInstance.GlobalContext.HasKey(key);
        }

        public void EnterEditing(string editorURLString)
        {
            // The editor URL is carried as the intent's data. The intent is built even when no
            // instance exists.
            Intent editingModeIntent = new Intent();
            editingModeIntent.SetData(Android.Net.Uri.Parse(editorURLString));
            androidInstance?.EnterEditingMode(editingModeIntent);
        }

        public void ExitEditing()
        {
            androidInstance?.ExitEditingMode();
        }

        public void HardReset()
        {
            // Shutdown happens before the field is cleared, so later calls reach no instance until
            // Initialize runs again.
            androidInstance?.Shutdown();
            androidInstance = null;
        }

        public void EnableEngagements(bool enabled)
        {
            androidInstance?.EnableEngagements(enabled);
        }
    }
}
