namespace RallaNix
{
    /// <summary>
    /// What the version check reads and reports: the line prefixes of app_version.txt, the
    /// firmware version on the update server (version.h) and on the pad last checked, and the
    /// host the analytics report goes to.
    /// </summary>
    public class RallaNixVersion
    {
        /// <summary>
        /// app_version.txt holds two lines: VERSION_STRING + "major.minor.build", then
        /// PRIORITY_STRING + an integer.
        /// </summary>
        public string VERSION_STRING = "Version: ";
        public string PRIORITY_STRING = "Priority: ";
        public int updatePriority;

        public int MajorVersionFWServer;
        public int MinorVersionFWServer;
        public int BuildVersionFWServer;

        public int MajorVersionFW;
        public int MinorVersionFW;
        public int BuildVersionFW;
        public string SerialNumber;

        /// <summary>
        /// Host name only; the report is posted to "http://" + targetURL + "/api/...".
        /// </summary>
        public string targetURL = "analytics.example";

        public RallaNixVersion(RallaNixMapper map)
        {
        }
    }
}
