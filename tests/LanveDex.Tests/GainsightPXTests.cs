using LanveDex;
using Newtonsoft.Json.Linq;
using Xunit;
using Mobile = Com.Gainsight.PX.Mobile;
using Native = Com.Gainsight.PX.Mobile.GainsightPX;
using NativeLogLevel = Com.Gainsight.PX.Mobile.LogLevel;

// the native SDK is one instance: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveDex.Tests;

public class GainsightPXTests : IDisposable
{
    /// <summary>
    /// Each completion the facade reports, in order. A null error marks success, as the Initialize
    /// assertion expects.
    /// </summary>
    readonly List<(string method, Dictionary<string, object> properties, string error)> completions = new();
    /// <summary>
    /// Engagements handed to the app. Initialize passes this list's Add method as the engagement
    /// callback.
    /// </summary>
    readonly List<PXEngagementMetaData> engagements = new();

    public GainsightPXTests()
    {
        Native.Sent.Clear();
    }

    /// <summary>
    /// Runs after every test. The HardReset test shows that this shuts the native SDK down and
    /// clears Native.Instance, so the next Initialize starts fresh.
    /// </summary>
    public void Dispose() => GainsightPX.HardReset();

    void Complete(string method, Dictionary<string, object> properties, string error) => completions.Add((method, properties, error));

    void Initialize(PXConfiguration configuration = null)
    {
        // A null configuration falls back to one with the key "key" and every other setting left
        // at its default.
        GainsightPX.Initialize(IGPXDriverFactory.Build(), configuration ?? new PXConfiguration("key"), Complete, engagements.Add);
    }

    // flushes and gives what the stand-in PX server received
    static List<JObject> Flushed()
    {
        // Returns the live Sent list, not a copy, so anything sent later in the same test also
        // shows up in it.
        GainsightPX.Flush();
        return Native.Sent;
    }

    static JObject SentProperties(string eventName, Dictionary<string, object> properties)
    {
        GainsightPX.CustomEvent(eventName, properties);
        // Assert.Single fails if anything else was queued before, such as an identify event, so
        // callers must send only this one event.
        return (JObject)Assert.Single(Flushed())["properties"];
    }

    static string Printed(Action action)
    {
        // Captures everything written to Console.Out while the action runs. The finally block puts
        // the old writer back even if the action throws, so later tests still print to the real
        // console.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Compares instants rather than text, so the check holds whatever offset the JSON date
    /// carries.
    /// </summary>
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
        // The facade is expected to append ",MAU" to the key it was given before passing it to the
        // native builder.
        Assert.Equal("key,MAU", settings["apiKey"]);
        Assert.Equal((5, 50), ((int)settings["flushQueueSize"], (int)settings["maxQueueSize"]));
        Assert.Equal(TimeSpan.FromSeconds(60), settings["flushInterval"]);
        // TrackApplicationLifeCycleEvents maps to trackApplicationLifecycleEvents and
        // ReportTrackingIssues maps to shouldReportIssuesToServer. The expected false, false,
        // true, true, true therefore follows this key list, not the order of the configuration's
        // properties.
        Assert.Equal(new object[] { false, false, true, true, true }, new[] { "trackApplicationLifecycleEvents",
            "shouldReportIssuesToServer", "shouldTrackTapEvents", "recordScreenViews", "trackApplicationCrash" }.Select(k => settings[k]));
        // No Host or LogLevel was set, so the native builder is expected to receive PXHost.Us and
        // LogLevel.None.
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

    /// <summary>
    /// In the third row a proxy is given, and the expected host is null. The proxy is therefore
    /// expected to take the place of the host setting, and GetValueOrDefault gives null for a key
    /// that was never set.
    /// </summary>
    [Theory]
    [InlineData(PXConnectionHost.Eu, null, XLogLevel.INFO, Native.PXHost.Eu, NativeLogLevel.Info)]
    [InlineData(PXConnectionHost.Us2, null, XLogLevel.DEBUG, Native.PXHost.Us2, NativeLogLevel.Debug)]
    [InlineData(PXConnectionHost.Eu, "proxy.example.com", XLogLevel.VERBOSE, null, NativeLogLevel.Verbose)]
    public void InitializePassesTheHostOrTheProxyAndTheLogLevel(PXConnectionHost host, string proxy, XLogLevel logLevel,
        Native.PXHost? expectedHost, NativeLogLevel expectedLogLevel)
    {
        Initialize(new PXConfiguration("key") { Host = host, Proxy = proxy, LogLevel = logLevel });

        IReadOnlyDictionary<string, object> settings = Native.Instance.Settings;
        Assert.Equal(expectedHost, settings.GetValueOrDefault("pxHost"));
        Assert.Equal(proxy, settings.GetValueOrDefault("proxy"));
        Assert.Equal(expectedLogLevel, settings["logLevel"]);
    }

    [Fact]
    public void IdentifyAndFlushSendTheUserAndAccount()
    {
        Initialize();
        GainsightPX.Identify(new User("u1") { Email = "u1@example.com" }, new Account("a1") { Name = "Acme" }, Complete);
        // Identify on its own only queues the event, so nothing is sent until Flush.
        Assert.Empty(Native.Sent);
        GainsightPX.Flush(Complete);

        JObject sent = Assert.Single(Native.Sent);
        Assert.Equal("identify", (string)sent["type"]);
        Assert.Equal("u1@example.com", (string)sent["user"]["email"]);
        Assert.Equal("a1", (string)sent["account"]["id"]);
        Assert.Equal("Acme", (string)sent["account"]["name"]);
        // Each facade call that is given Complete reports exactly once, in call order.
        Assert.Equal(new[] { "Initialize", "Identify", "Flush" }, completions.Select(c => c.method));
    }

    [Fact]
    public void IdentifyByIdAloneSendsTheUserWithoutAccount()
    {
        Initialize();
        GainsightPX.Identify("u2");

        JObject sent = Assert.Single(Flushed());
        Assert.Equal("u2", (string)sent["user"]["id"]);
        Assert.Equal(JTokenType.Null, sent["account"].Type);
    }

    /// <summary>
    /// Gender words are matched without regard to case, and any other word, such as "unknown", is
    /// expected to become NotSet.
    /// </summary>
    [Theory]
    [InlineData("Male", "Male")]
    [InlineData("female", "Female")]
    [InlineData("other", "Other")]
    [InlineData("unknown", "NotSet")]
    public void GenderWordsBecomeTheSdksGender(string gender, string expected)
    {
        Initialize();
        GainsightPX.Identify(new User("u1") { Gender = gender });
        Assert.Equal(expected, (string)Assert.Single(Flushed())["user"]["gender"]);
    }

    [Fact]
    public void UserDatesAndCustomAttributesOfUserAndAccountArrive()
    {
        Initialize();
        // The local time is compared as an instant through DateTimeOffset, so the test holds in
        // any time zone. The 29 February date also checks that a leap day passes through.
        var signUp = new DateTime(2024, 2, 29, 13, 45, 10, DateTimeKind.Local);
        GainsightPX.Identify(new User("u1") { SignUpDate = signUp, CustomAttributes = new() { ["plan"] = "pro" } },
            new Account("a1") { CustomAttributes = new() { ["seats"] = 12 } });

        JObject sent = Assert.Single(Flushed());
        Assert.Equal(new DateTimeOffset(signUp), Instant(sent["user"]["signUpDate"]));
        Assert.Equal("pro", (string)sent["user"]["customAttributes"]["plan"]);
        Assert.Equal(12, (int)sent["account"]["customAttributes"]["seats"]);
    }

    [Fact]
    public void FirstVisitDateIsSetFromMillisecondsTextOrDateTime()
    {
        Initialize();
        // The same instant, 1700000000000 ms after the Unix epoch, is given three ways: as a long
        // of milliseconds, as round-trip "o" text and as a local DateTime. Each is expected to
        // arrive as that instant.
        var instant = DateTimeOffset.FromUnixTimeMilliseconds(1700000000000);
        foreach (object value in new object[] { 1700000000000L, instant.ToString("o"), instant.LocalDateTime })
        {
            var user = new User("u1");
            user.SetFirstVisitDate(value);
            GainsightPX.Identify(user);
        }
        Assert.All(Flushed(), sent => Assert.Equal(instant, Instant(sent["user"]["firstVisitDate"])));
        // The count is checked on its own because Assert.All also passes on an empty list.
        Assert.Equal(3, Native.Sent.Count);
    }

    [Fact]
    public void UnidentifyForgetsTheUser()
    {
        Initialize();
        GainsightPX.Identify("u1");
        GainsightPX.Unidentify();
        GainsightPX.CustomEvent("Tapped");
        // Index 1 is the custom event after the identify event at index 0. Its userId is expected
        // to be null once Unidentify has run.
        Assert.Null((string)Flushed()[1]["userId"]);
    }

    [Fact]
    public void CustomEventSendsItsPropertiesWithDatesAsTextAndJsonNested()
    {
        Initialize();
        var date = new DateTime(2024, 5, 1, 8, 30, 0);
        JObject properties = SentProperties("Purchase", new Dictionary<string, object>
        {
            ["item"] = "book", ["count"] = 2, ["price"] = 9.5, ["gift"] = true, ["at"] = date,
            ["cart"] = JObject.Parse("{\"ids\": [4, 5], \"coupon\": {\"code\": \"X\"}, \"at\": 1700000000000}"),
            ["tags"] = JArray.Parse("[\"new\", {\"code\": 7}, 1700000000000]")
        });

        Assert.Equal(("book", 2, 9.5, true), ((string)properties["item"], (int)properties["count"], (double)properties["price"], (bool)properties["gift"]));
        // A DateTime is expected as its ToString() text, which depends on the current culture, so
        // the test compares against the same call rather than fixed text.
        Assert.Equal(date.ToString(), (string)properties["at"]);
        Assert.Equal("X", (string)properties["cart"]["coupon"]["code"]);
        Assert.Equal(5, (int)properties["cart"]["ids"][1]);
        Assert.Equal(7, (int)properties["tags"][1]["code"]);
        // 1700000000000 is beyond the int range and is expected to stay a long, both inside a
        // nested object and inside an array.
        Assert.Equal((1700000000000L, 1700000000000L), ((long)properties["cart"]["at"], (long)properties["tags"][2]));
    }

    [Fact]
    public void ScreenEventsSendNameClassAndProperties()
    {
        Initialize();
        GainsightPX.Screen("Home", "HomePage", new Dictionary<string, object> { ["tab"] = 1 });
        GainsightPX.Screen(new ScreenEvent("Cart", "CartPage"));

        List<JObject> sent = Flushed();
        // The second screen has no properties. e["properties"]["tab"] is then null and
        // interpolates as an empty string, giving "Cart/CartPage/".
        Assert.Equal(new[] { "Home/HomePage/1", "Cart/CartPage/" }, sent.Select(e => $"{e["name"]}/{e["screenClass"]}/{e["properties"]["tab"]}"));
    }

    [Fact]
    public void DisableStopsTrackingAndEnableResumesIt()
    {
        Initialize();
        GainsightPX.Disable();
        GainsightPX.CustomEvent("Hidden");
        GainsightPX.Enable();
        GainsightPX.CustomEvent("Shown");
        // Only the event made while tracking was enabled is sent.
        Assert.Equal("Shown", (string)Assert.Single(Flushed())["name"]);
    }

    [Fact]
    public void GlobalContextIsAddedToLaterEventsWithoutOverridingTheirOwnValues()
    {
        Initialize();
        var date = new DateTime(2024, 1, 2, 3, 4, 5);
        GainsightPX.SetGlobalContext(new Dictionary<string, object> { ["source"] = "ctx", ["n"] = 3, ["ratio"] = 0.5, ["beta"] = true, ["since"] = date, ["at"] = 1700000000000L });

        Assert.True(GainsightPX.HasGlobalContextKey("ratio"));
        JObject properties = SentProperties("Tapped", new Dictionary<string, object> { ["source"] = "own" });
        Assert.Equal(("own", 3.0, 0.5, true, date.ToString(), 1700000000000.0),
            ((string)properties["source"], (double)properties["n"], (double)properties["ratio"], (bool)properties["beta"], (string)properties["since"], (double?)properties["at"]));
    }

    [Fact]
    public void GlobalContextKeysAreRemovedByNullValuesByNameOrAllAtOnce()
    {
        Initialize();
        GainsightPX.SetGlobalContext(new Dictionary<string, object> { ["a"] = "1", ["b"] = "2", ["c"] = "3" });
        // A null value is expected to remove that key rather than store null.
        GainsightPX.SetGlobalContext(new Dictionary<string, object> { ["a"] = null });
        // The null name is expected to be skipped without error, and "b" is removed.
        GainsightPX.RemoveGlobalContextKeys(null, "b");

        Assert.Equal(new[] { false, false, true, false }, new[] { "a", "b", "c", null }.Select(GainsightPX.HasGlobalContextKey));
        // SetGlobalContext(null) is expected to clear every key that is left.
        GainsightPX.SetGlobalContext(null);
        Assert.False(GainsightPX.HasGlobalContextKey("c"));
    }

    [Fact]
    public void EngagementsReachTheAppUntilDisabled()
    {
        Initialize();
        var scope = new Mobile.ScreenEventData("Home");
        scope.PutScreenClass("HomePage");
        var ids = new Java.Util.ArrayList();
        // The long converts implicitly to a Java.Lang.Object that keeps its value. The facade's
        // engagement conversion must turn it back into a long.
        ids.Add(1700000000000L);
        var nested = new Mobile.ValueMap().Put("ids", ids).Put("level", 2).Put("at", 1700000000000L).Put("when", "2024-05-01T08:30:00Z");
        var engagement = new Mobile.EngagementMetaData
        {
            EngagementId = "e1", EngagementName = "Welcome", ActionText = "Go", ActionType = "link", ActionData = "app://go",
            Scope = scope, Params = new Mobile.ValueMap().Put("source", "tour").Put("step", nested)
        };
        Native.Instance.ActOnEngagement(engagement);
        GainsightPX.EnableEngagements(false);
        Native.Instance.ActOnEngagement(engagement);

        PXEngagementMetaData received = Assert.Single(engagements);
        Assert.Equal("e1/Welcome/Go/link/app://go", string.Join("/", received.EngagementId, received.EngagementName, received.ActionText, received.ActionType, received.ActionData));
        Assert.Equal(("Home", "HomePage"), (received.Scope.ScreenName, received.Scope.ScreenClass));
        Assert.Equal("tour", received.Params["source"]);
        // Nested ValueMaps are expected as Dictionary<string, object> and ArrayLists as
        // List<object>. Numbers keep their int or long type, and the date-like string stays text.
        var step = (Dictionary<string, object>)received.Params["step"];
        Assert.Equal((2, 1700000000000L, 1700000000000L, "2024-05-01T08:30:00Z"), (step["level"], step["at"], ((List<object>)step["ids"])[0], step["when"]));
    }

    [Fact]
    public void EditingModeIsEnteredWithTheEditorUrlAndExited()
    {
        Initialize();
        // The editor URL given as text is expected to reach the native SDK as an Intent's data and
        // come back unchanged as EditorUrl.
        GainsightPX.EnterEditingMode("px-editor://session/42");
        Assert.Equal("px-editor://session/42", Native.Instance.EditorUrl);
        GainsightPX.ExitEditing();
        Assert.Null(Native.Instance.EditorUrl);
    }

    [Fact]
    public void HardResetShutsTheSdkDownAndLaterCallsDoNothing()
    {
        Initialize();
        GainsightPX.HardReset();
        // After HardReset the call is expected to print a notice instead of calling the SDK. The
        // completion is not called either, so completions still holds only Initialize's entry.
        string printed = Printed(() => GainsightPX.CustomEvent("Tapped", null, Complete));

        Assert.Contains("Please init with driver before using SessionPX", printed);
        Assert.Null(Native.Instance);
        Assert.Single(completions);
    }

    [Fact]
    public void AnErrorThatTheSdkReportsReachesTheCompletionBlockOnce()
    {
        Initialize();
        completions.Clear();
        GainsightPX.CustomEvent("", new Dictionary<string, object> { ["count"] = 2 }, Complete);

        var (method, properties, error) = Assert.Single(completions);
        Assert.Equal("custom", method);
        Assert.Equal(2, properties["count"]);
        Assert.NotEmpty(error);
    }

    class ForeignDriver : IGPXDriver
    {
    }

    [Fact]
    public void CallsBeforeInitializeDoNothingAndOnlyTheFactorysDriverIsTaken()
    {
        // Before Initialize, Flush prints a notice and reports no completion.
        Assert.Contains("Please init with driver before using SessionPX", Printed(() => GainsightPX.Flush(Complete)));
        Assert.Empty(completions);
        // A driver not made by IGPXDriverFactory.Build is expected to make Initialize throw
        // Exception itself. Assert.Throws fails if a subclass is thrown instead.
        Assert.Throws<Exception>(() => GainsightPX.Initialize(new ForeignDriver(), new PXConfiguration("key")));
    }
}
