namespace LanveDex;

/// <summary>
/// The platform driver an app gets from IGPXDriverFactory.Build() and hands to GainsightPX.Initialize.
/// </summary>
public interface IGPXDriver
{
}
