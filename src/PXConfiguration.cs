/*
 * Defines the SDK settings: enums for log verbosity and connection region, and a configuration
 * object. Its API key is fixed at construction, and its other options are settable with defaults
 * such as FlushQueueSize 30, MaxQueueSize 1000 and FlushInterval 20.
 */
namespace LanveDex;

public enum XLogLevel : int
{
    NONE = 0,
    INFO = 1,
    DEBUG = 2,
    VERBOSE = 3
}

/// <summary>
/// The enum is backed by ulong, and its members take the values 0, 1 and 2 in declaration order, so
/// reordering them changes their numbers.
/// </summary>
public enum PXConnectionHost : ulong
{
    Us,
    Eu,
    Us2
}

public class PXConfiguration
{
    public string ApiKey { get; private set; }
    public int FlushQueueSize { get; set; } = 30;
    public int MaxQueueSize { get; set; } = 1000;
    public double FlushInterval { get; set; } = 20;
    public bool TrackApplicationLifeCycleEvents { get; set; } = true;
    public bool ReportTrackingIssues { get; set; } = true;
    public bool ShouldTrackTapEvents { get; set; }
    public bool RecordScreenViews { get; set; }
    public bool Enable { get; set; } = true;
    public bool EnableCrashReporting { get; set; }
    public string Proxy { get; set; }
    public PXConnectionHost Host { get; set; } = PXConnectionHost.Us;
    public XLogLevel LogLevel { get; set; } = XLogLevel.NONE;

    public PXConfiguration(string apiKey)
    {
        ApiKey = apiKey;
    }
}
