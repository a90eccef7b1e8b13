using System;

namespace RallaNix
{
    /// <summary>
    /// The report posted as JSON after each version check. JsonUtility writes public fields only.
    /// </summary>
    [Serializable]
    public class NorsanexAnalyticsReport
    {
        public long TimeStamp;
        public string SerialNumber;
        public string DeviceVersionNumber;
        public string AppVersionNumber;
    }
}
