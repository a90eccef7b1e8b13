using System;

namespace RallaNix
{
    /// <summary>
    /// The app's own version, set in the scene on the mapper's versionInfo field. It is compared
    /// with app_version.txt and shown as "v" + major.minor.build.
    /// </summary>
    [Serializable]
    public class NorsanexVersionInfo
    {
        public int MajorVersionNumber;
        public int MinorVersionNumber;
        public int BuildVersionNumber;
    }
}
