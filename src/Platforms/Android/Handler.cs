/*
 * Wraps a managed completion block as the native exception handler. The native library calls
 * OnExceptionOccurred on failure, and the client calls OnCompleted after sending each request to
 * report success.
 */
using Com.Gainsight.PX.Mobile;
using System;
using Java.Lang;
using System.Collections.Generic;
using Exception = System.Exception;
using Object = System.Object;
using String = System.String;

namespace LanveDex
{
    class Handler : Java.Lang.Object, Com.Gainsight.PX.Mobile.GainsightPX.IExceptionHandler
    {
        bool invoked = false;
        string methodName;
        Action<String, Dictionary<string, Object>, string> handler;

        internal Handler(string methodName, Action<String, Dictionary<string, Object>, string> errorHandler = null)
        {
            this.methodName = methodName;
            this.handler = errorHandler;
        }

        public void OnExceptionOccurred(string functionName, ValueMap properties, string error)
        {
            if (handler != null)
            {
                string errorMessage = "";
                Dictionary<string, Object> propertiesKVP = properties.ValueMapToDictionary();
                if (error != null)
                {
                    errorMessage = error;
                }
                // Marking the handler as invoked stops OnCompleted from also reporting success. A
                // null function name or error becomes an empty string.
                invoked = true;
                handler(functionName ?? "", propertiesKVP, errorMessage);
            }
        }

        public void OnCompleted()
        {
            // Success is reported with this handler's own method name, with null properties and a
            // null error.
            if (!invoked)
            {
                handler?.Invoke(methodName, null, null);
            }
        }
    }
}
