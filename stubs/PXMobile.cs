// Stand-in for the native PX Android SDK binding (Com.Gainsight.PX.Mobile), written from LanveDex's calls:
// only the members that it calls. It keeps the settings, users, accounts and global context that it is given
// and queues events; sending writes each event as one JSON line to standard output and keeps it in
// GainsightPX.Sent, which stands in for the PX server. No timers, threads, network or files.
using Android.Content;
using Java.Util.Concurrent;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Com.Gainsight.PX.Mobile
{
    public enum LogLevel
    {
        None,
        Info,
        Debug,
        Verbose
    }

    public class GainsightPX
    {
        public interface IExceptionHandler
        {
            void OnExceptionOccurred(string functionName, ValueMap properties, string error);
        }

        public interface IEngagementCallback
        {
            bool OnCallback(EngagementMetaData engagementMetaData);
        }

        public enum PXHost
        {
            Us,
            Eu,
            Us2
        }

        public class Builder
        {
            internal readonly Dictionary<string, object> settings = new();

            public Builder(Context context, string apiKey, IExceptionHandler handler)
            {
                settings["context"] = context;
                settings["apiKey"] = apiKey;
                settings["handler"] = handler;
            }

            Builder Set(string name, object value)
            {
                settings[name] = value;
                return this;
            }

            // TimeUnit.Seconds is the only unit that the callers use
            public Builder TrackApplicationLifecycleEvents(bool track) => Set("trackApplicationLifecycleEvents", track);
            public Builder ShouldTrackTapEvents(bool track) => Set("shouldTrackTapEvents", track);
            public Builder ShouldReportIssuesToServer(bool report) => Set("shouldReportIssuesToServer", report);
            public Builder RecordScreenViews(bool record) => Set("recordScreenViews", record);
            public Builder TrackApplicationCrash(bool track) => Set("trackApplicationCrash", track);
            /// <summary>
            /// ConnectionTimeout, ReadTimeout and FlushInterval here ignore their TimeUnit argument
            /// and always read the number as seconds, whereas a Java builder that takes a TimeUnit
            /// converts the number by the unit it is given.
            /// </summary>
            public Builder ConnectionTimeout(long timeout, TimeUnit unit) => Set("connectionTimeout", TimeSpan.FromSeconds(timeout));
            public Builder ReadTimeout(long timeout, TimeUnit unit) => Set("readTimeout", TimeSpan.FromSeconds(timeout));
            public Builder MaxQueueSize(int size) => Set("maxQueueSize", size);
            public Builder FlushQueueSize(int size) => Set("flushQueueSize", size);
            public Builder FlushInterval(double interval, TimeUnit unit) => Set("flushInterval", TimeSpan.FromSeconds(interval));
            public Builder EngagementCallback(IEngagementCallback callback) => Set("engagementCallback", callback);
            public Builder LogLevel(LogLevel level) => Set("logLevel", level);
            public Builder Proxy(string proxy) => Set("proxy", proxy);
            public Builder PxHost(PXHost host) => Set("pxHost", host);

            public GainsightPX Build() => new GainsightPX(new Dictionary<string, object>(settings));
        }

        /// <summary>The events sent so far, in order: stands in for the PX server.</summary>
        public static readonly List<JObject> Sent = new();

        /// <summary>The instance that SetSingletonInstance was given last.</summary>
        public static GainsightPX Instance { get; private set; }

        public static void SetSingletonInstance(GainsightPX instance) => Instance = instance;

        readonly List<JObject> queue = new();
        bool enabled = true, engagementsEnabled = true, stopped;
        string userId;

        public IReadOnlyDictionary<string, object> Settings { get; }
        public GlobalContextData GlobalContext { get; set; }
        public string EditorUrl { get; private set; }

        GainsightPX(Dictionary<string, object> settings) { Settings = settings; }

        public void SetEnable(bool enable) => enabled = enable;
        public void EnableEngagements(bool enable) => engagementsEnabled = enable;
        public void Reset() => userId = null;
        public void EnterEditingMode(Intent intent) => EditorUrl = intent.Data?.ToString();
        public void ExitEditingMode() => EditorUrl = null;

        public void Shutdown()
        {
            stopped = true;
            queue.Clear();
            if (Instance == this) { Instance = null; }
        }

        public void Identify(User user, IExceptionHandler handler) => Identify(user, null, handler);

        public void Identify(User user, Account account, IExceptionHandler handler)
        {
            if (Refused(user.Id, "identify", null, handler)) { return; }
            userId = user.Id;
            Queue(new JObject { ["type"] = "identify", ["userId"] = userId, ["user"] = user.ToJson(), ["account"] = account?.ToJson() });
        }

        public void Custom(string eventName, IExceptionHandler handler) => Custom(eventName, null, handler);

        public void Custom(string eventName, IDictionary<string, Java.Lang.Object> properties, IExceptionHandler handler)
        {
            if (Refused(eventName, "custom", properties, handler)) { return; }
            Queue(Event("custom", eventName, properties));
        }

        public void Screen(ScreenEventData screen, IExceptionHandler handler)
        {
            if (Refused(screen.ScreenName(), "screen", screen.Properties, handler)) { return; }
            JObject e = Event("screen", screen.ScreenName(), screen.Properties);
            e["screenClass"] = screen.ScreenClass();
            Queue(e);
        }

        public void Flush(IExceptionHandler handler)
        {
            foreach (JObject e in queue)
            {
                Console.WriteLine(e.ToString(Formatting.None));
                Sent.Add(e);
            }
            queue.Clear();
        }

        /// <summary>Stands in for the app's user acting on an engagement that the SDK showed.</summary>
        public void ActOnEngagement(EngagementMetaData engagement)
        {
            if (engagementsEnabled && !stopped && Settings.GetValueOrDefault("engagementCallback") is IEngagementCallback callback)
            {
                callback.OnCallback(engagement);
            }
        }

        static bool Refused(string name, string functionName, IDictionary<string, Java.Lang.Object> properties, IExceptionHandler handler)
        {
            if (!string.IsNullOrEmpty(name)) { return false; }
            handler?.OnExceptionOccurred(functionName, properties == null ? null : new ValueMap(properties), functionName + ": the id or name is empty");
            return true;
        }

        // the event's own properties, with the global context's values added where it has none of its own
        JObject Event(string type, string name, IDictionary<string, Java.Lang.Object> properties)
        {
            var all = new Dictionary<string, Java.Lang.Object>(properties ?? new Dictionary<string, Java.Lang.Object>());
            foreach (var kv in GlobalContext?.values ?? new())
            {
                all.TryAdd(kv.Key, kv.Value);
            }
            return new JObject { ["type"] = type, ["name"] = name, ["userId"] = userId, ["properties"] = Json.Of(all) };
        }

        void Queue(JObject e)
        {
            if (!enabled || stopped) { return; }
            queue.Add(e);
            if (queue.Count > (int)Settings["maxQueueSize"]) { queue.RemoveAt(0); }
            if (queue.Count >= (int)Settings["flushQueueSize"]) { Flush(null); }
        }
    }

    static class Json
    {
        internal static JToken Of(object value) => value switch
        {
            null => JValue.CreateNull(),
            Java.Lang.Object o => Of(o.Value),
            IDictionary<string, Java.Lang.Object> map => new JObject(map.Select(kv => new JProperty(kv.Key, Of(kv.Value)))),
            IEnumerable<Java.Lang.Object> list => new JArray(list.Select(Of)),
            _ => new JValue(value)
        };
    }

    public class ValueMap : Java.Lang.Object
    {
        public ValueMap() : this(new Dictionary<string, Java.Lang.Object>()) { }

        internal ValueMap(IDictionary<string, Java.Lang.Object> values) : base(values) { }

        public ValueMap Put(string key, Java.Lang.Object value)
        {
            ((IDictionary<string, Java.Lang.Object>)Value)[key] = value;
            return this;
        }

        public JObject ToJsonObject() => (JObject)Json.Of(this);
    }

    public class GlobalContextData
    {
        internal readonly Dictionary<string, Java.Lang.Object> values = new();

        public void PutString(string key, string value) => values[key] = value;
        public void PutNumber(string key, double value) => values[key] = value;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public bool HasKey(string key) => values.ContainsKey(key);
        public bool ContainsKey(string key) => values.ContainsKey(key);

        public void RemoveKey(params string[] keys)
        {
            foreach (string key in keys) { values.Remove(key); }
        }
    }

    /// <summary>What User and Account share: an id, the attributes put into it and the setters that both have.</summary>
    public abstract class Attributes
    {
        readonly ValueMap attributes = new();

        public string Id { get; }

        protected Attributes(string id) { Id = id; }

        protected void Put(string key, Java.Lang.Object value) => attributes.Put(key, value);

        public void PutSubscriptionId(string subscriptionId) => Put("subscriptionId", subscriptionId);
        public void PutCountryCode(string countryCode) => Put("countryCode", countryCode);
        public void PutCountryName(string countryName) => Put("countryName", countryName);
        public void PutStateCode(string stateCode) => Put("stateCode", stateCode);
        public void PutStateName(string stateName) => Put("stateName", stateName);
        public void PutCity(string city) => Put("city", city);
        public void PutStreet(string street) => Put("street", street);
        public void PutPostalCode(string postalCode) => Put("postalCode", postalCode);
        public void PutRegionName(string regionName) => Put("regionName", regionName);
        public void PutTimeZone(string timeZone) => Put("timeZone", timeZone);
        public void PutLatitude(double latitude) => Put("latitude", latitude);
        public void PutLongitude(double longitude) => Put("longitude", longitude);
        public void PutSfdcContactId(string sfdcContactId) => Put("sfdcContactId", sfdcContactId);
        public void PutCustomAttributes(IDictionary<string, Java.Lang.Object> customAttributes) => Put("customAttributes", new ValueMap(customAttributes));

        internal JObject ToJson()
        {
            JObject json = attributes.ToJsonObject();
            json["id"] = Id;
            return json;
        }
    }

    public class User : Attributes
    {
        public enum Gender
        {
            Male,
            Female,
            Other,
            NotSet
        }

        public User(string id) : base(id) { }

        public void PutEmail(string email) => Put("email", email);
        public void PutIdentifyIdHash(string identifyIdHash) => Put("identifyIdHash", identifyIdHash);
        public void PutGender(Gender gender) => Put("gender", gender.ToString());
        public void PutFirstName(string firstName) => Put("firstName", firstName);
        public void PutLastName(string lastName) => Put("lastName", lastName);
        public void PutSignUpDate(Java.Util.Date signUpDate) => Put("signUpDate", signUpDate);
        public void PutTitle(string title) => Put("title", title);
        public void PutRole(string role) => Put("role", role);
        public void PutScore(double score) => Put("score", score);
        public void PutPhone(string phone) => Put("phone", phone);
        public void PutContinentCode(string continentCode) => Put("continentCode", continentCode);
        public void PutOrganizationName(string organizationName) => Put("organizationName", organizationName);
        public void PutOrganizationEmployees(string organizationEmployees) => Put("organizationEmployees", organizationEmployees);
        public void PutOrganizationRevenue(string organizationRevenue) => Put("organizationRevenue", organizationRevenue);
        public void PutOrganizationIndustry(string organizationIndustry) => Put("organizationIndustry", organizationIndustry);
        public void PutOrganizationSicCode(string organizationSicCode) => Put("organizationSicCode", organizationSicCode);
        public void PutOrganizationDuns(long organizationDuns) => Put("organizationDuns", organizationDuns);
        public void PutAccountId(string accountId) => Put("accountId", accountId);
        public void PutFirstVisitDate(Java.Util.Date firstVisitDate) => Put("firstVisitDate", firstVisitDate);
    }

    public class Account : Attributes
    {
        public Account(string id) : base(id) { }

        public void PutName(string name) => Put("name", name);
        public void PutIndustry(string industry) => Put("industry", industry);
        public void PutEmployees(long employees) => Put("employees", employees);
        public void PutSicCode(string sicCode) => Put("sicCode", sicCode);
        public void PutWebsite(string website) => Put("website", website);
        public void PutNaicsCode(string naicsCode) => Put("naicsCode", naicsCode);
        public void PutPlan(string plan) => Put("plan", plan);
        public void PutContinent(string continent) => Put("continent", continent);
    }

    public class ScreenEventData
    {
        readonly string screenName;
        string screenClass;

        internal IDictionary<string, Java.Lang.Object> Properties { get; private set; }

        public ScreenEventData(string screenName) { this.screenName = screenName; }

        public void PutScreenClass(string screenClass) => this.screenClass = screenClass;
        public void PutProperties(IDictionary<string, Java.Lang.Object> properties) => Properties = properties;
        public string ScreenName() => screenName;
        public string ScreenClass() => screenClass;
    }

    /// <summary>What the SDK tells the app of an engagement that its user acted on.</summary>
    public class EngagementMetaData
    {
        public string EngagementId { get; set; }
        public string EngagementName { get; set; }
        public string ActionText { get; set; }
        public string ActionType { get; set; }
        public string ActionData { get; set; }
        public ScreenEventData Scope { get; set; }
        public ValueMap Params { get; set; }
    }
}
