using System;

namespace Norsanex
{
    public enum NorsanexContactState
    {
        CONTACT_INVALID = 0, // May exist, but excluded: eg newly merged contact
        CONTACT_START, // first creation of a contact
        CONTACT_MOVE,
        CONTACT_END // last element of a deleted contact
    };

    public enum NorsanexStatus
    {
        /// <summary>
        /// As the first member it takes 0, so success is 0 and failure -1.
        /// </summary>
        NORSANEX_OK,
        NORSANEX_ERROR = -1,
    };

    public enum NorsanexScanMode
    {
        SCAN_MODE_DISABLE = 0,
        SCAN_MODE_SYNC,
        SCAN_MODE_ASYNC
    };

    public enum NorsanexScanDetail
    {
        /// <summary>
        /// Finer detail has the lower value; members count up from 0, so UNKNOWN is 3.
        /// </summary>
        SCAN_DETAIL_HIGH = 0,
        SCAN_DETAIL_MEDIUM,
        SCAN_DETAIL_LOW,
        SCAN_DETAIL_UNKNOWN
    };

    public enum NorsanexAck
    {
        /// <summary>
        /// Codes start at 1; each ACK is odd and its NACK is the next even value.
        /// </summary>
        PT_READ_ACK = 1,
        PT_READ_NACK = 2,
        PT_RVS_ACK = 3,
        PT_RVS_NACK = 4,
        PT_WRITE_ACK = 5,
        PT_WRITE_NACK = 6,
        PT_WVS_ACK = 7,
        PT_WVS_NACK = 8,
        PT_ASYNC_DATA = 9,
        PT_BUFFERED_FRAME = 10,
    }

    public struct NorsanexAccelData
    {
        public UInt32 x;
        public UInt32 y;
        public UInt32 z;
    }

    public struct NorsanexFirmwareInfo
    {
        public byte fw_protocol_version;
        public byte fw_version_major;
        public byte fw_version_minor;
        public UInt16 fw_version_build;
        public byte fw_version_release;
        public UInt16 device_id;
        public byte device_revision;
    }
}
