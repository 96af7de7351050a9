/*
 * Passes engagement notifications from the native Android library to a managed callback. The
 * native side calls OnCallback with its own metadata object. That object is copied field by field
 * into a PXEngagementMetaData, which is then given to the Action supplied at construction.
 */
using Com.Gainsight.PX.Mobile;
using System;
using Java.Lang;
using System.Collections.Generic;
using Exception = System.Exception;

namespace LanveDex
{
    class EngagementCallback : Java.Lang.Object, Com.Gainsight.PX.Mobile.GainsightPX.IEngagementCallback
    {
        private Action<PXEngagementMetaData> handler;

        internal EngagementCallback(Action<PXEngagementMetaData> handler)
        {
            this.handler = handler;
        }

        public bool OnCallback(EngagementMetaData engagementMetaData)
        {
            // Nothing is forwarded when no managed callback was given or the native metadata is
            // null.
            if (handler != null && engagementMetaData != null)
            {
                ScreenEvent parsedScreenEvent = null;
                if (engagementMetaData.Scope != null)
                {
                    // A missing screen name becomes an empty string, and the screen class is
                    // passed through as it is.
                    parsedScreenEvent = new ScreenEvent(engagementMetaData.Scope.ScreenName() ?? "", engagementMetaData.Scope.ScreenClass());
                }
                Dictionary<string, object> parsedParams = engagementMetaData.Params.ValueMapToDictionary();
                // A null engagement id also becomes an empty string, because the id is the
                // constructor argument.
                PXEngagementMetaData metaData = new PXEngagementMetaData(engagementMetaData.EngagementId ?? "")
                {
                    EngagementName = engagementMetaData.EngagementName,
                    ActionText = engagementMetaData.ActionText,
                    ActionType = engagementMetaData.ActionType,
                    ActionData = engagementMetaData.ActionData,
                    Scope = parsedScreenEvent,
                    Params = parsedParams,
                };
                handler(metaData);
            }
            // Returns true in every case, including when nothing was forwarded.
            return true;
        }
    }
}
