// Stand-in for the Android host (Mono.Android): only the types and members that LanveDex calls.
// A Java.Lang.Object keeps the plain value it was made from, so the PX SDK stand-in can write it out.
namespace Java.Lang
{
    public class Object
    {
        internal object Value { get; }

        public Object() { }

        internal Object(object value) { Value = value; }

        public static implicit operator Object(string value) => new Object(value);
        public static implicit operator Object(int value) => new Object(value);
        public static implicit operator Object(long value) => new Object(value);
        public static implicit operator Object(float value) => new Object(value);
        public static implicit operator Object(double value) => new Object(value);
        public static implicit operator Object(bool value) => new Object(value);
    }
}

namespace Java.Util
{
    public class ArrayList : Java.Lang.Object
    {
        public ArrayList() : base(new List<Java.Lang.Object>()) { }

        public void Add(Java.Lang.Object item) => ((List<Java.Lang.Object>)Value).Add(item);
    }

    public class Date : Java.Lang.Object
    {
        internal Date(DateTimeOffset instant) : base(instant) { }
    }

    public class Calendar
    {
        DateTime time = DateTime.Now;

        public static Calendar Instance => new Calendar();

        /// <summary>Sets the local date and time; months count from 0, as in Java.</summary>
        public void Set(int year, int month, int day, int hour, int minute, int second)
        {
            // An out-of-range field throws here, as DateTime does. Java's default lenient Calendar
            // rolls it over instead.
            time = new DateTime(year, month + 1, day, hour, minute, second, DateTimeKind.Local);
        }

        public Date Time => new Date(new DateTimeOffset(time));
    }
}

namespace Java.Util.Concurrent
{
    public enum TimeUnit
    {
        Seconds
    }
}

namespace Android.Content
{
    public class Context
    {
    }

    public class Intent
    {
        public Android.Net.Uri Data { get; private set; }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;
    }
}

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
    }

    public static class Application
    {
        /// <summary>The application's context; here, one plain Context for the process.</summary>
        public static Android.Content.Context Context { get; } = new Android.Content.Context();
    }
}
