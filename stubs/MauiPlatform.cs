// Stand-in for MAUI's Microsoft.Maui.ApplicationModel.Platform: the served Microsoft.Maui.Essentials
// build for net10.0 has no CurrentActivity. This machine has no foreground activity, so it is null.
namespace Microsoft.Maui.ApplicationModel
{
    public static class Platform
    {
        public static Android.App.Activity CurrentActivity => null;
    }
}
