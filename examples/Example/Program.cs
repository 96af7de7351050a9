// An app's use of LanveDex, run on the stand-ins of stubs/: what the PX server would receive is printed
// as JSON lines by the stand-in SDK, and kept in its Sent list.
using LanveDex;
using Newtonsoft.Json.Linq;
using Mobile = Com.Gainsight.PX.Mobile;

// Shared by every call below; a null error means the call succeeded, and any other value is
// printed as the failure.
void Completion(string method, Dictionary<string, object> properties, string error) =>
    Console.WriteLine($"completion: {method} {(error == null ? "ok" : "error: " + error)}");

// Scope is read with ?. because an engagement forwarded without a scope arrives with a null Scope.
GainsightPX.Initialize(IGPXDriverFactory.Build(), new PXConfiguration("example-api-key") { FlushQueueSize = 10 }, Completion,
    engagement => Console.WriteLine($"engagement: {engagement.EngagementName} ({engagement.ActionType}: {engagement.ActionData}) on {engagement.Scope?.ScreenName}"));

GainsightPX.Identify(new User("user-1") { Email = "ada@example.com", Gender = "female" },
    new Account("account-1") { Name = "Example Inc.", NumberOfEmployees = 12 }, Completion);
GainsightPX.SetGlobalContext(new Dictionary<string, object> { ["appVersion"] = "1.0" });
GainsightPX.CustomEvent("Purchase", new Dictionary<string, object>
{
    ["amount"] = 9.99,
    ["cart"] = JObject.Parse("{\"items\": [\"book\", \"pen\"], \"coupon\": {\"code\": \"NEW\"}}")
}, Completion);
GainsightPX.Screen("Checkout", "CheckoutPage", new Dictionary<string, object> { ["step"] = 2 }, Completion);

// the user taps the button of an engagement that the SDK showed on the checkout screen
var scope = new Mobile.ScreenEventData("Checkout");
scope.PutScreenClass("CheckoutPage");
// The screen name and class set on scope become the Scope that the engagement callback receives.
Mobile.GainsightPX.Instance.ActOnEngagement(new Mobile.EngagementMetaData
{
    EngagementId = "e-1", EngagementName = "Welcome", ActionText = "Go", ActionType = "link",
    ActionData = "app://offers", Scope = scope, Params = new Mobile.ValueMap().Put("source", "example")
});

GainsightPX.Flush(Completion);
Console.WriteLine($"sent: {Mobile.GainsightPX.Sent.Count} events");
