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

    /// <summary>
    /// Registers read by name; the other addresses are in NorsanexRegisterMap.
    /// </summary>
    public enum NORSANEX_REG : byte
    {
        BATTERY_LEVEL_SHADOW = NorsanexRegisterMap.BATTERY_PERCENTAGE,
        /// <summary>
        /// Two bytes from the overlay sensors, matched against RallaNixDevices.OVERLAY_REGS.
        /// </summary>
        DEVICE_LOCATION_1 = NorsanexRegisterMap.HALL_EFFECT_STATUS,
        MAPPINGS_EEPROM = NorsanexRegisterMap.FLASH_OVERLAYS,
    }

    public struct NorsanexDeviceInfo
    {
        public byte idx;
        public string SerialNumber;
    }

    /// <summary>
    /// A struct, so the default (no devices, null array) is valid before any enumeration.
    /// </summary>
    public struct NorsanexDeviceList
    {
        public int num_devices;
        public NorsanexDeviceInfo[] devices;
    }

    /// <summary>
    /// One pad opened through the vendor's native library. idx is the position in the list of
    /// the last GetDeviceList.
    /// </summary>
    public class NorsanexDevice
    {
        int handle;

        NorsanexDevice(int h)
        {
            handle = h;
        }

        public bool IsOpen
        {
            get { return handle > 0; }
        }

        public static NorsanexDeviceList GetDeviceList()
        {
            NorsanexDeviceList list = new NorsanexDeviceList();
            list.num_devices = StandIn.PadLibrary.Enumerate();
            list.devices = new NorsanexDeviceInfo[list.num_devices];
            for (int i = 0; i < list.num_devices; i++)
            {
                list.devices[i].idx = (byte)i;
                list.devices[i].SerialNumber = StandIn.PadLibrary.GetSerialNumber(i);
            }
            return list;
        }

        /// <summary>
        /// Never null: a pad that cannot be opened gives a device whose IsOpen is false.
        /// </summary>
        public static NorsanexDevice GetDeviceByID(byte idx)
        {
            NorsanexDevice device = new NorsanexDevice(StandIn.PadLibrary.Open(idx));
            if (device.IsOpen)
                device.WriteRegister(NorsanexRegisterMap.DEVICE_OPEN, new byte[] { 1 });
            return device;
        }

        public NorsanexFirmwareInfo GetFirmwareInfo()
        {
            const int first = NorsanexRegisterMap.FW_VERSION_PROTOCOL;
            byte[] data = ReadRegister(NorsanexRegisterMap.FW_VERSION_PROTOCOL, NorsanexRegisterMap.DEVICE_REVISION - first + 1);
            NorsanexFirmwareInfo info;
            info.fw_protocol_version = data[NorsanexRegisterMap.FW_VERSION_PROTOCOL - first];
            info.fw_version_major = data[NorsanexRegisterMap.FW_VERSION_MAJOR - first];
            info.fw_version_minor = data[NorsanexRegisterMap.FW_VERSION_MINOR - first];
            info.fw_version_build = (UInt16)(data[NorsanexRegisterMap.FW_VERSION_BUILD - first] | data[NorsanexRegisterMap.FW_VERSION_BUILD - first + 1] << 8);
            info.fw_version_release = data[NorsanexRegisterMap.FW_VERSION_RELEASE - first];
            info.device_id = (UInt16)(data[NorsanexRegisterMap.DEVICE_ID - first] | data[NorsanexRegisterMap.DEVICE_ID - first + 1] << 8);
            info.device_revision = data[NorsanexRegisterMap.DEVICE_REVISION - first];
            return info;
        }

        /// <summary>
        /// Returns size bytes; they stay 0 when the read fails.
        /// </summary>
        public byte[] ReadRegister(byte reg, int size)
        {
            byte[] data = new byte[size];
            StandIn.PadLibrary.Read(handle, reg, data);
            return data;
        }

        /// <summary>
        /// Reads a variable-size register into buf; returns the byte count, 0 on failure.
        /// </summary>
        public uint ReadRegisterVS(byte reg, byte[] buf)
        {
            int read = StandIn.PadLibrary.ReadVS(handle, reg, buf);
            return read > 0 ? (uint)read : 0;
        }

        public NorsanexStatus WriteRegister(byte reg, byte[] data)
        {
            return StandIn.PadLibrary.Write(handle, reg, data) == 0 ? NorsanexStatus.NORSANEX_OK : NorsanexStatus.NORSANEX_ERROR;
        }

        /// <summary>
        /// Writes buf into a variable-size register, starting offset bytes in.
        /// </summary>
        public NorsanexStatus WriteRegisterVS(byte reg, byte[] buf, int offset)
        {
            return StandIn.PadLibrary.WriteVS(handle, reg, buf, offset) == 0 ? NorsanexStatus.NORSANEX_OK : NorsanexStatus.NORSANEX_ERROR;
        }

        /// <summary>
        /// notify tells the pad the host is done with it. Leave it false after a write to
        /// FLASH_APP_RESET: the pad is restarting and no longer answers.
        /// </summary>
        public void Close(bool notify)
        {
            if (!IsOpen)
                return;
            if (notify)
                WriteRegister(NorsanexRegisterMap.DEVICE_OPEN, new byte[] { 0 });
            StandIn.PadLibrary.Close(handle);
            handle = 0;
        }
    }
}
