/*
 * Declares the internal Android-side contract for initialization, user identification, event and
 * screen tracking, flushing, global context and editor mode. Most calls take an optional
 * completion callback.
 */
using System;

namespace LanveDex;

internal interface IGPXHandler: IGPXDriver
{
    /// <summary>
    /// The engagement callback receives a PXEngagementMetaData. Both callbacks default to null, so
    /// callers can omit them.
    /// </summary>
    void Initialize(PXConfiguration configuration, Action<string, Dictionary<string, object>, string> completionBlock = null, Action<PXEngagementMetaData> engagementCallback = null);
    void HardReset();
    void DebugLogsWithEnable(bool enable);
    String GetLibraryVersion();
    void Enable();
    void Disable();
    void EnableEngagements(bool enabled);
    void Identify(User user, Account account = null, Action<string, Dictionary<string, object>, string> completionBlock = null);
    void Unidentify();
    void CustomEvent(string eventName, Dictionary<string, object> properties = null, Action<string, Dictionary<string, object>, string> completionBlock = null);
    void Screen(ScreenEvent screenEvent, Dictionary<string, object> properties = null, Action<string, Dictionary<string, object>, string> completionBlock = null);
    void Flush(Action<string, Dictionary<string, object>, string> completionBlock = null);
    void SetGlobalContext(Dictionary<string, object> context);
    void RemoveGlobalContextKeys(string[] keys);
    bool HasGlobalContextKey(string key);
    void EnterEditing(string editorURLString);
    void ExitEditing();
}
