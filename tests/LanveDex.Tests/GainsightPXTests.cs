using LanveDex;
using Newtonsoft.Json.Linq;
using Xunit;
using Native = Com.Gainsight.PX.Mobile.GainsightPX;

// the native SDK is one instance: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveDex.Tests;

public class GainsightPXTests : IDisposable
{
    readonly List<(string method, Dictionary<string, object> properties, string error)> completions = new();

    public GainsightPXTests()
    {
        Native.Sent.Clear();
    }

    public void Dispose() => GainsightPX.HardReset();

    void Complete(string method, Dictionary<string, object> properties, string error) => completions.Add((method, properties, error));

    void Initialize(PXConfiguration configuration = null)
    {
        GainsightPX.Initialize(IGPXDriverFactory.Build(), configuration ?? new PXConfiguration("key"), Complete);
    }

    [Fact]
    public void InitializeIdentifyAndFlushSendTheUserAndAccount()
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
        Assert.Equal("key,MAU", Native.Instance.Settings["apiKey"]);
        Assert.Equal(new[] { "Initialize", "Identify", "Flush" }, completions.Select(c => c.method));
    }
}
