/*
 * Names the pad's register addresses as byte constants that NorsanexDevice passes to its register
 * reads and writes. GetFirmwareInfo reads FW_VERSION_PROTOCOL through DEVICE_REVISION as one block
 * and indexes it by address minus FW_VERSION_PROTOCOL, so every firmware field must lie between
 * those two addresses. NORSANEX_REG copies three of these values, and GetDeviceByID and Close
 * write DEVICE_OPEN. Because they are byte constants, every value must fit in 0 to 255 or the
 * class does not compile.
 */
namespace Norsanex
{
    internal static class NorsanexRegisterMap
    {
        /// <summary>
        /// MAJOR_VERSION, MINOR_VERSION and BUILD_VERSION share 0, 15 and 16 with MAGIC,
        /// DEVICE_SERIAL_NUMBER and SENSOR_NUM_COLS, so a switch over these constants cannot use
        /// both members of such a pair as case labels.
        /// </summary>
        internal const byte PROTOCOL_VERSION = 1;
        internal const byte MAJOR_VERSION = 0;
        internal const byte MINOR_VERSION = 15;
        internal const byte BUILD_VERSION = 16;
        internal const byte MAGIC = 0;
        /// <summary>
        /// First address of the block GetFirmwareInfo reads: it asks for DEVICE_REVISION - 6 + 1 =
        /// 9 bytes, so the register at address 6 lands in data[0].
        /// </summary>
        internal const byte FW_VERSION_PROTOCOL = 6;
        internal const byte FW_VERSION_MAJOR = 7;
        internal const byte FW_VERSION_MINOR = 8;
        /// <summary>
        /// Spans 9 and 10, two bytes, matching the UInt16 fw_version_build in NorsanexFirmwareInfo.
        /// </summary>
        internal const byte FW_VERSION_BUILD = 9;
        internal const byte FW_VERSION_RELEASE = 11;
        /// <summary>
        /// DEVICE_ID covers 12 and 13: GetFirmwareInfo takes data[6] as the low byte and data[7]
        /// shifted left 8 as the high byte, so bytes 0x34 then 0x12 give 0x1234.
        /// </summary>
        internal const byte DEVICE_ID = 12;
        /// <summary>
        /// Last register GetFirmwareInfo reads; moving it changes the block size, and a firmware
        /// field placed above it would index past the end of the array.
        /// </summary>
        internal const byte DEVICE_REVISION = 14;
        internal const byte DEVICE_SERIAL_NUMBER = 15;  
        /// <summary>
        /// SENSOR_NUM_COLS and SENSOR_NUM_ROWS are two addresses apart and the ACTIVE_AREA pair
        /// four, but ReadRegister's size argument, not this map, decides how many bytes come back.
        /// </summary>
        internal const byte SENSOR_NUM_COLS = 16;
        internal const byte SENSOR_NUM_ROWS = 18;
        internal const byte SENSOR_ACTIVE_AREA_WIDTH_UM = 20;
        internal const byte SENSOR_ACTIVE_AREA_HEIGHT_UM = 24;
        internal const byte COMPRESSION_METADATA = 28;
        internal const byte SCAN_FRAME_RATE = 32;
        internal const byte SCAN_BUFFER_CONTROL = 34;
        internal const byte SCAN_DETAIL_CONTROL = 35;
        internal const byte FRAME_CONTENT_CONTROL = 36;
        internal const byte SCAN_ENABLED = 37;
        internal const byte SCAN_READ_FRAME = 38;
        internal const byte SCAN_DYNAMIC = 39;
        internal const byte FRAME_CONTENT_SUPPORTED = 40;
        internal const byte PRESSURE_MAP_MAX_VALUE = 48;
        internal const byte PRESSURE_MAP_COMPRESSION_THRESHOLD = 50;
        internal const byte PRESSURE_MAP_CALIBRATED = 51;
        internal const byte FILTER_XY_BETA = 52;  
        internal const byte FILTER_XY_FCMIN = 53;
        internal const byte FILTER_FORCE_DISTANCE = 54;
        internal const byte FILTER_FORCE_MODIFIER = 55;
        internal const byte PTP_CLICK_FORCE_G_DIV_2 = 56;
        internal const byte PTP_EDGE_TAP_REJECTION_MM = 57;
        internal const byte PTP_XY_SCALE_FACTOR = 58;
        internal const byte PRESSURE_MAP_SEND_RAW = 59;
        internal const byte CONTACTS_MAX_COUNT = 64;
        internal const byte CONTACTS_ENABLE_BLOB_MERGE = 65;
        internal const byte CONTACTS_AREA_THRESHOLD = 66;
        internal const byte CONTACTS_MIN_PEAK = 67;
        internal const byte CONTACTS_MIN_VALUE = 69;
        internal const byte CONTACTS_MIN_FORCE = 71;
        internal const byte CONTACTS_MAX_MOVE_DIST = 73;
        internal const byte CONTACTS_MASK = 75;
        internal const byte CONTACTS_FILTER_ENABLED = 76;
        internal const byte CONTACTS_PALM_AREA_MM_2 = 77;
        internal const byte CONTACTS_PALM_ELLIPSE_MM_2 = 78;
        internal const byte BASELINE_ENABLED = 80;
        internal const byte BASELINE_INCREASE_RATE = 81;
        internal const byte BASELINE_DECREASE_RATE = 83;
        internal const byte CONTACTS_DEBOUNCE_PERCENT = 85;
        internal const byte BIAS_SUBTRACT_ENABLED = 86;
        internal const byte BASELINE_DYNAMIC_ENABLED = 87;
        /// <summary>
        /// Each axis has two bytes here, while NorsanexAccelData keeps each axis as a UInt32.
        /// </summary>
        internal const byte ACCEL_X = 96;
        /// <summary>
        /// ACCEL_Y and ACCEL_Z follow in steps of two, matching the per-axis width noted on
        /// ACCEL_X.
        /// </summary>
        internal const byte ACCEL_Y = 98;
        internal const byte ACCEL_Z = 100;
        internal const byte SPEAKER_TRIGGER = 102;
        internal const byte SPEAKER_EFFECT = 103;
        internal const byte HAPTICS_TRIGGER = 104;
        internal const byte HAPTICS_EFFECT_DOWN = 105;
        internal const byte HAPTICS_EFFECT_UP = 106;
        internal const byte HAPTICS_INTENSITY_DOWN = 107;
        internal const byte HAPTICS_INTENSITY_UP = 108;
        internal const byte HAPTICS_TEST_MODE = 109;
        internal const byte HAPTICS_ENABLED = 110;
        internal const byte BATTERY_STATUS = 112;
        /// <summary>
        /// NORSANEX_REG.BATTERY_LEVEL_SHADOW takes its value from this constant, so changing it
        /// also changes the public enum.
        /// </summary>
        internal const byte BATTERY_PERCENTAGE = 113;
        internal const byte POWER_BUTTON_PRESSED = 114;
        internal const byte LED_BRIGHTNESS = 128;
        internal const byte LED_BRIGHTNESS_SIZE = 129;
        internal const byte LED_BRIGHTNESS_MAX = 130;
        internal const byte LED_COUNT = 132;
        internal const byte PTP_CLICK_FORCE_G_DIV_2_UP = 144;
        internal const byte PTP_3HB_CLICK_FORCE_LEFT_G_DIV_2 = 145;
        internal const byte PTP_3HB_CLICK_FORCE_LEFT_G_DIV_2_UP = 146;
        internal const byte PTP_3HB_CLICK_FORCE_RIGHT_G_DIV_2 = 147;
        internal const byte PTP_3HB_CLICK_FORCE_RIGHT_G_DIV_2_UP = 148;
        internal const byte PTP_3HB_CLICK_FORCE_MIDDLE_G_DIV_2 = 149;
        internal const byte PTP_3HB_CLICK_FORCE_MIDDLE_G_DIV_2_UP = 150;
        internal const byte UNIT_SHIFT_DIMS = 160;
        internal const byte UNIT_SHIFT_FORCE = 161;
        internal const byte UNIT_SHIFT_AREA = 162;
        internal const byte UNIT_SHIFT_ANGLE = 163;
        internal const byte UNIT_SHIFT_TIME = 164;    
        internal const byte BLE_VERSION_MAJOR = 176;
        internal const byte BLE_VERSION_MINOR = 177;
        internal const byte BLE_EVENT = 178;
        internal const byte BLE_PAIR = 179;
        internal const byte BLE_RESET = 180;
        internal const byte BLE_DFU = 181;
        internal const byte BLE_FIRMWARE = 182;
        internal const byte BLE_ACTIVATE_FIRMWARE = 183;
        internal const byte BLE_DEBUG = 184;
        internal const byte BLE_ADVERTISING_SERIAL = 185;
        internal const byte FLASH_HEADER = 192;
        internal const byte FLASH_CALIBRATION = 193;
        internal const byte FLASH_FACTORY = 194;
        internal const byte FLASH_STATS = 195;
        internal const byte FLASH_APP = 196;
        /// <summary>
        /// Source of NORSANEX_REG.MAPPINGS_EEPROM; the enum is public while this class is internal,
        /// so code outside the assembly reaches this address only through the enum.
        /// </summary>
        internal const byte FLASH_OVERLAYS = 197;
        internal const byte FLASH_ERRORS = 198;
        internal const byte FLASH_FACTORY_APP = 199;  
        /// <summary>
        /// NorsanexDevice.Close expects notify to be false after a write here, which skips the
        /// DEVICE_OPEN write and only releases the handle.
        /// </summary>
        internal const byte FLASH_APP_RESET = 200;
        internal const byte FLASH_READ_PROTECT = 201;
        /// <summary>
        /// GetDeviceByID writes the single byte 1 here right after a successful open, and
        /// Close(true) writes 0 before releasing the handle.
        /// </summary>
        internal const byte DEVICE_OPEN = 208;
        internal const byte DEVICE_FW_MODE = 209;
        internal const byte DEVICE_UID = 210;
        internal const byte DEVICE_DIGITIZER_MAC = 211;
        internal const byte DEVICE_SERIAL_BLOCK = 212;
        internal const byte SOFT_RESET = 224;
        internal const byte FORCEPAD_ENABLE = 225;
        internal const byte ERROR_CODE = 236;
        internal const byte DFU_RESET = 237;
        internal const byte BATTERY_VOLTAGE_MV = 240;
        internal const byte HALL_EFFECT_STATUS = 242;
        internal const byte SPEAKER_TEST = 244;
        internal const byte SELF_TEST_ROWS_FLOAT_MV = 245;
        internal const byte SELF_TEST_ROWS_GROUND_MV = 247;
        internal const byte SELF_TEST_COLS_FLOAT_MV = 249;
        /// <summary>
        /// Highest address in the map, at 251; the byte type leaves 252 to 255 before a new
        /// constant stops compiling.
        /// </summary>
        internal const byte SELF_TEST_COLS_GROUND_MV = 251;
    }
}
