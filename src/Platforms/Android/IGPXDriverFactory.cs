/*
 * Supplies the Android client as the driver for GainsightPX.Initialize.
 */
namespace LanveDex
{
    public static class IGPXDriverFactory
    {
        public static IGPXDriver Build()
        {
            return new GainsightPXClient();
        }
    }
}
