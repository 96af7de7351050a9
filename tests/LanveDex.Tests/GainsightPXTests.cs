using LanveDex;
using Newtonsoft.Json.Linq;
using Xunit;
using Native = Com.Gainsight.PX.Mobile.GainsightPX;
using NativeLogLevel = Com.Gainsight.PX.Mobile.LogLevel;

// the native SDK is one instance: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveDex.Tests;

public class GainsightPXTests : IDisposable
{
    readonly List<(string method, Dictionary<string, object> properties, string error)> completions = new();
    readonly List<PXEngagementMetaData> engagements = new();

    public GainsightPXTests()
    {
        Native.Sent.Clear();
    }

    public void Dispose() => GainsightPX.HardReset();

    void Complete(string method, Dictionary<string, object> properties, string error) => completions.Add((method, properties, error));

    void Initialize(PXConfiguration configuration = null)
    {
        GainsightPX.Initialize(IGPXDriverFactory.Build(), configuration ?? new PXConfiguration("key"), Complete, engagements.Add);
    }

    // flushes and gives what the stand-in PX server received
    static List<JObject> Flushed()
    {
        GainsightPX.Flush();
        return Native.Sent;
    }

    static JObject SentProperties(string eventName, Dictionary<string, object> properties)
    {
        GainsightPX.CustomEvent(eventName, properties);
        return (JObject)Assert.Single(Flushed())["properties"];
    }

    static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    static DateTimeOffset Instant(JToken date) => date.Value<DateTimeOffset>();

    [Fact]
    public void InitializeBuildsTheNativeSdkFromTheConfiguration()
    {
        Initialize(new PXConfiguration("key")
        {
            FlushQueueSize = 5, MaxQueueSize = 50, FlushInterval = 60, TrackApplicationLifeCycleEvents = false,
            ReportTrackingIssues = false, ShouldTrackTapEvents = true, RecordScreenViews = true, EnableCrashReporting = true
        });

        IReadOnlyDictionary<string, object> settings = Native.Instance.Settings;
        Assert.Equal("key,MAU", settings["apiKey"]);
        Assert.Equal((5, 50), ((int)settings["flushQueueSize"], (int)settings["maxQueueSize"]));
        Assert.Equal(TimeSpan.FromSeconds(60), settings["flushInterval"]);
        Assert.Equal(new object[] { false, false, true, true, true }, new[] { "trackApplicationLifecycleEvents",
            "shouldReportIssuesToServer", "shouldTrackTapEvents", "recordScreenViews", "trackApplicationCrash" }.Select(k => settings[k]));
        Assert.Equal(Native.PXHost.Us, settings["pxHost"]);
        Assert.Equal(NativeLogLevel.None, settings["logLevel"]);
        Assert.Equal(("Initialize", (Dictionary<string, object>)null, (string)null), Assert.Single(completions));
    }

    [Fact]
    public void InitializeWithEnableFalseSendsNothing()
    {
        Initialize(new PXConfiguration("key") { Enable = false });
        GainsightPX.CustomEvent("Tapped");
        Assert.Empty(Flushed());
    }

    [Fact]
    public void IdentifyAndFlushSendTheUserAndAccount()
    {
        Initialize();
        GainsightPX.Identify(new User("u1") { Email = "u1@example.com" }, new Account("a1") { Name = "Acme" }, Complete);
        Assert.Empty(Native.Sent);
        GainsightPX.Flush(Complete);

        JObject sent = Assert.Single(Native.Sent);
        Assert.Equal("identify", (string)sent["type"]);
        Assert.Equal("u1@example.com", (string)sent["user"]["email"]);
        Assert.Equal("a1", (string)sent["account"]["id"]);
        Assert.Equal("Acme", (string)sent["account"]["name"]);
        Assert.Equal(new[] { "Initialize", "Identify", "Flush" }, completions.Select(c => c.method));
    }
}
