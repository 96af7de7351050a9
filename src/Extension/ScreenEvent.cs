/*
 * Identifies a screen by a name that is fixed when the object is built, plus an optional class
 * that only this assembly can set.
 */
namespace LanveDex;

public class ScreenEvent
{
    public string ScreenName { get; private set; }
    public string ScreenClass { get; internal set; }

    public ScreenEvent(string screenName, string screenClass = null)
    {
        
        ScreenName = screenName;
        ScreenClass = screenClass;
    }
}
