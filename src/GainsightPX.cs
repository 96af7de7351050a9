using System;
using System.Collections.Generic;

namespace LanveDex
{
    /// <summary>
    /// SessionPX product analytics APIs are straightforward APIs that enable you to collect usage analytics from your product.
    /// </summary>
    public static class GainsightPX
    {
        static IGPXHandler instance;
        /// <summary>
        /// Null, after a console hint, until Initialize stores a driver. Every call below uses ?.
        /// so it does nothing until then.
        /// </summary>
        private static IGPXHandler ValidInstance
        {
            get
            {
                if (instance == null)
                {
                    System.Console.WriteLine("Please init with driver before using SessionPX");
                    return null;
                }
                return instance;
            }
        }

        /// <summary>
        /// Initializes
        /// </summary>
        public static void Initialize(IGPXDriver handler, PXConfiguration configuration, Action<String, Dictionary<string, Object>, string> completionBlock = null,
                Action<PXEngagementMetaData> engagementCallback = null)
        {
            // Only a driver that also implements IGPXHandler is accepted; any other IGPXDriver, or
            // null, throws.
            if (!(handler is IGPXHandler driver))
            {
                throw new System.Exception("Please use the correct IGPXDriverFactory.Build() to provide a correct IGPXDriver instance");
            }
            // Stored before the driver initializes. A second Initialize replaces the earlier
            // driver without resetting it.
            instance = driver;
            instance.Initialize(configuration, completionBlock, engagementCallback);
        }

        public static void HardReset()
        {
            // Resets the driver, then drops it, so later calls only print the hint until
            // Initialize runs again.
            ValidInstance?.HardReset();
            instance = null;
        }
		
        /// <summary>
        /// Identify method is used to identify the user, it must be passed UserID
        /// </summary>
        public static void Identify(User user, Account account = null, Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            ValidInstance?.Identify(user, account, completionBlock);
        }

        /// <summary>
        /// Identifies by id alone, with no account.
        /// </summary>
        public static void Identify(string userID, Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            User user = new User(userID);
            Identify(user, null, completionBlock);
        }

        /// <summary>
        /// Resets the user and clears the current session, but does not reset the user context 
        /// </summary>
        public static void Unidentify()
        {
            ValidInstance?.Unidentify();
        }

        /// <summary>
        /// Custom Event allows to track any custom events which are not captures as built-in events such as login, logout, etc. These include events generated in response to user actions such as clicking on a menu button, fill an form or viewing specific content.
        /// </summary>
        public static void CustomEvent(string eventName, Dictionary<string, object> properties = null, Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            // DateTime values are rewritten as text in the caller's own dictionary. Null
            // properties pass through unchanged.
            if (properties != null)
            {
                // Keys are copied first because the loop writes back into the dictionary it walks.
                List<string> keys = new List<string>(properties.Keys);

                foreach (string key in keys)
                {
                    object value = properties[key];

                    if (value is DateTime date)
                    {
                        // ToString formats with the current culture, so the text differs between
                        // devices.
                        properties[key] = date.ToString();
                    }
                }
            }
            ValidInstance?.CustomEvent(eventName, properties, completionBlock);
        }

        /// <summary>
        /// A Screen event is used to track the transitions between various screens or page views in a product. E.g. Viewing of Reports, Dashboard, User Details, Opportunities, Leads page etc. Tracking these events helps you understand the features that users prefer and use extensively in your product.
        /// </summary>
        public static void Screen(string eventName, string eventClass = "", Dictionary<string, object> properties = null, Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            // eventClass defaults to an empty string, not null.
            Screen(new ScreenEvent(eventName, eventClass), properties, completionBlock);
        }

        public static void Screen(ScreenEvent screenEvent, Dictionary<string, object> properties = null, Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            ValidInstance?.Screen(screenEvent, properties, completionBlock);
        }

        public static void Flush(Action<String, Dictionary<string, Object>, string> completionBlock = null)
        {
            ValidInstance?.Flush(completionBlock);
        }  
        public static void Enable()
        {
            ValidInstance?.Enable();
        }

        public static void Disable()
        {
            ValidInstance?.Disable();
        }
		
		/// <summary>
        /// Method to enable or disable client-side engagements.
        /// </summary>
        public static void EnableEngagements(bool enable)
        {
            ValidInstance?.EnableEngagements(enable);
        }

        public static void DebugLogsWithEnable(bool enable)
        {
            ValidInstance?.DebugLogsWithEnable(enable);
        }

        /// <summary>
        /// Sets the key value context globally. These values will be added to all future events. Existing or future event specific values will not be overridden by these key values.
        /// This method should not be used to pass sensitive information.
        /// </summary>
        public static void SetGlobalContext(Dictionary<string, object> keyValues)
        {
            ValidInstance?.SetGlobalContext(keyValues);
        }

        /// <summary>
        /// Checks if the key is present in the global context.
        /// </summary>
        public static bool HasGlobalContextKey(string key)
        {
            // A null key answers false without reaching the driver; with no driver the answer is
            // also false.
            if (key == null)
            {
                return false;
            }
            return ValidInstance?.HasGlobalContextKey(key) ?? false;
        }

        /// <summary>
        /// Removes the key-values from the global context.
        /// </summary>
        public static void RemoveGlobalContextKeys(params string[] keys)
        {
            // remove all null strings from the array
            if (keys == null)
            {
                // Returns before the driver is checked, so no hint is printed.
                return;
            }
            // Drops null keys by counting, then copying, so the array has no empty slots; e.g.
            // {"a", null, "b"} becomes {"a", "b"}. All-null input still reaches the driver as an
            // empty array.
            int count = 0;
            foreach (string key in keys)
            {
                if (key != null)
                {
                    count++;
                }
            }
            string[] keysArray = new string[count];
            int index = 0;
            foreach (string key in keys)
            {
                if (key != null)
                {
                    keysArray[index] = key;
                    index++;
                }
            }
            ValidInstance?.RemoveGlobalContextKeys(keysArray);
        }

        public static void EnterEditingMode(string editorURLString)
        {
            ValidInstance?.EnterEditing(editorURLString);
        }

        public static void ExitEditing()
        {
            ValidInstance?.ExitEditing();
        }
    }
}
