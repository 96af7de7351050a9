/*
 * Carries data about an engagement. The id is fixed when the object is built, and the other
 * properties can be set only from within this assembly.
 */
namespace LanveDex;

public class PXEngagementMetaData
{
    public string EngagementId { get; }
    public string EngagementName { get; internal set; }
    public string ActionText { get; internal set; }
    public string ActionType { get; internal set; }
    public string ActionData { get; internal set; }
    public ScreenEvent Scope { get; internal set; }
    public Dictionary<string, object> Params { get; internal set; }

    public PXEngagementMetaData(string engagementId)
    {
        EngagementId = engagementId;
    }
}
