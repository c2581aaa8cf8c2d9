// Stand-in for VdcLocalization, the host program's translated texts.
namespace VdcLocalization
{
    public static class Resources
    {
        public static string No_collisions_detected
        {
            get { return "No collisions detected."; }
        }
    }
}
