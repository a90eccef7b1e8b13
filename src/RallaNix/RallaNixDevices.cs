/*
 * Tracks attached devices from a background thread and caches what it reads from each. The
 * constructor flags a first pass and starts CheckRallaNixDevices. Every 100 ms, when new_joysticks
 * is set, that loop counts devices in lsusb output. If the count differs from the last scan and
 * `locked` is clear, it enumerates the devices again and reads firmware info, battery level,
 * location bytes matched against OVERLAY_REGS, and, on newer firmware, the mapping EEPROM into
 * overlay lists and per-device settings, then calls mapper.DevicesChanged. Callers read results
 * through the getters and coordinate through `locked`, WaitForUnlock and WaitForReconnect.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using Norsanex;

namespace RallaNix
{
    public class RallaNixDevices
    {
        NorsanexDeviceList device_list;
        NorsanexFirmwareInfo[] firmware_info;
        List<RallaNixMapData>[] overlays;
        int[] overlay_id;
        int[] firmware_update;
        int[] battery;
        byte[,] morph_settings; 
        RallaNixMapper mapper;
        Thread check_thread;

        /// <summary>
        /// Each row is a two-byte value compared against the DEVICE_LOCATION_1 register; the index
        /// of the matching row becomes the device's overlay id.
        /// </summary>
        public byte[,] OVERLAY_REGS = { { 0x00, 0x00 }, { 0x01, 0x38 }, { 0x02, 0x34 }, { 0x04, 0x38 }, { 0x04, 0x34 }, { 0x02, 0x38 }, { 0x01, 0x32 }, { 0x02, 0x32 }, { 0x01, 0x34 } };
        /// <summary>
        /// Eight bytes, one per settings column.
        /// </summary>
        byte[] default_settings = { 0x00, 0x00, 0x01, 0x0F, 0x01, 0x01, 0x01, 0x00 };// OS, keyboard layout, MPE start and end channels, pressure, X/Y, round, range and flags

        string[] joystick_names;
        string joystick_name = "Norsanex Trackpad";
        int num_joysticks;
        int num_devices;
        bool stop_thread;
        bool new_joysticks;
        bool isWin7;
        bool locked;

        public RallaNixDevices(RallaNixMapper map)
        {
            isWin7 = false;
            if (SystemInfo.operatingSystem.Contains("Windows 7"))
                isWin7 = true;
            
            mapper = map;
            num_devices = 0;

            // Sets new_joysticks before the thread starts, so its first loop runs a pass. With
            // num_devices at 0, that pass reads devices as soon as lsusb reports any.
            CheckJoysticks();

            stop_thread = false;
            check_thread = new Thread(CheckRallaNixDevices);
            check_thread.Start();
        }

        /// <summary>
        /// Aborts the worker thread if the object is finalized.
        /// </summary>
        ~RallaNixDevices()
        {
            check_thread.Abort();
        }

        /// <summary>
        /// Ends the worker loop. The running thread keeps this object alive, so the owner calls
        /// this when it is destroyed.
        /// </summary>
        public void Stop()
        {
            stop_thread = true;
        }

        /// <summary>
        /// Does nothing while a pass is pending. Otherwise it counts Unity joystick names equal to
        /// joystick_name and flags a pass; the worker then replaces this count with the lsusb count
        /// before comparing.
        /// </summary>
        public void CheckJoysticks()
        {
            if (!new_joysticks)
            {
                joystick_names = Input.GetJoystickNames();



                num_joysticks = 0;
                for (int i = 0; i < joystick_names.Length; i++)
                    if (joystick_names[i].Equals(joystick_name))
                        num_joysticks++;

                new_joysticks = true;

            }
        }

        public NorsanexDeviceList GetDevices()
        {
            return device_list;
        }

        /// <summary>
        /// Polls once a second, up to 30 times, until both the scanned count and the lsusb count
        /// equal num_dev. Returns true at once if they already match, or false after about 30
        /// seconds. The caller's thread blocks meanwhile.
        /// </summary>
        public bool WaitForReconnect(int num_dev)
        {
            if (num_dev != num_devices || num_joysticks != num_dev)
            {
                for (int i = 0; i < 30; i++)
                {
                    if (num_dev == num_devices && num_joysticks == num_dev)
                        return true;

                    Thread.Sleep(1000);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Waits up to 50 checks 200 ms apart, about 10 seconds, for the flag to clear.
        /// </summary>
        public bool WaitForUnlock()
        {
            if (locked)
            {
                for (int i = 0; i < 50; i++)
                {
                    if (!locked)
                        return true;

                    Thread.Sleep(200);
                }

                return false;
            }

            return true;
        }

        public void CheckRallaNixDevices()
        {            
            // Each pass clears new_joysticks, so another scan needs another CheckJoysticks call.
            while (!stop_thread)
            {
                if (new_joysticks)
                {
                    CheckDevicesMac();

                    // A rescan runs only when the lsusb count differs from the device count of the
                    // last scan and the lock is clear; equal counts mean nothing is reread.
                    if (num_joysticks != num_devices && !locked)
                    {
                            // Taken before the arrays are cleared, so callers in WaitForUnlock
                            // stay blocked until the rebuilt data is in place. firmware_info,
                            // firmware_update, overlays and battery are null meanwhile.
                            locked = true;
                            firmware_info = null;
                            firmware_update = null;
                            overlays = null;
                            battery = null;

                            device_list = NorsanexDevice.GetDeviceList();
                            num_devices = device_list.num_devices;

                            // After a one-second pause the count is read again from the same list
                            // object.
                            Thread.Sleep(1000);
                            num_devices = device_list.num_devices;
                            firmware_info = new NorsanexFirmwareInfo[num_devices];
                            overlay_id = new int[num_devices];
                            firmware_update = new int[num_devices];
                            battery = new int[num_devices];
                            morph_settings = new byte[num_devices, default_settings.Length];
                            overlays = new List<RallaNixMapData>[num_devices];

                            for (int i = 0; i < num_devices; i++)
                            {
                                for (int j = 0; j < default_settings.Length; j++)
                                    morph_settings[i,j] = default_settings[j];

                                NorsanexDevice device = NorsanexDevice.GetDeviceByID(device_list.devices[i].idx);
                                firmware_info[i] = device.GetFirmwareInfo();
                                // Stays -1 if the location bytes match no OVERLAY_REGS row.
                                overlay_id[i] = -1;
                                firmware_update[i] = 0;
                                overlays[i] = new List<RallaNixMapData>();

                                byte[] battery_data = device.ReadRegister((byte)NORSANEX_REG.BATTERY_LEVEL_SHADOW, 1);
                                battery[i] = battery_data[0];

                                // Location and mappings are read only when the major version is
                                // above 0 or the minor is at least 14. A device on 0.13 keeps
                                // overlay id -1, an empty overlay list and the default settings.
                                if (firmware_info[i].fw_version_major != 0 || firmware_info[i].fw_version_minor >= 14)
                                {
                                    byte[] device_data = device.ReadRegister((byte)NORSANEX_REG.DEVICE_LOCATION_1, 2);
                                    // If several rows match, the last one wins.
                                    for (int j = 0; j < OVERLAY_REGS.GetLength(0); j++)
                                        if (device_data[0] == OVERLAY_REGS[j, 0] && device_data[1] == OVERLAY_REGS[j, 1])
                                            overlay_id[i] = j;

                                    ReadOverlays(i, device);
                                }

                                device.Close(true);
                            }

                            // mapper.DevicesChanged runs on this worker thread, not on Unity's
                            // main thread.
                            locked = false;
                            mapper.DevicesChanged();
                    }

                    new_joysticks = false;
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Lets callers hold the flag; while it is true, the worker skips rescans.
        /// </summary>
        public void SetLocked(bool l)
        {
            locked = l;
        }

        public bool GetLocked()
        {
            return locked;
        }

        /// <summary>
        /// headerPos is a header byte index from 12 to 48. The block starts at (headerPos - 8) *
        /// 256. For example, header 20 gives 12 &lt;&lt; 8 = 3072. The block opens with a 4-byte
        /// header whose first byte is the version.
        /// </summary>
        void ReadMap(byte[] data, int headerPos, RallaNixMapData overlay)
        {
            int pos = (headerPos - 8) << 8;

            byte[,] map_data = overlay.values[0];
            byte[,] led_data = overlay.led;

            // A version outside MAP_VERSION_START..MAP_VERSION_END, inclusive, leaves the
            // overlay's tables as they were.
            byte version = data[pos];
            pos += 4;
            if (version >= RallaNixOverlay.MAP_VERSION_START && version <= RallaNixOverlay.MAP_VERSION_END)
            {
                // Rows are interleaved: each row's map columns come first, then its LED columns. A
                // row takes map width plus LED width bytes, plus 8 skipped bytes for the
                // Innovator's overlay. Only values[0] is filled.
                for (int i = 0; i < map_data.GetLength(0); i++)
                {
                    for (int j = 0; j < map_data.GetLength(1); j++)
                        map_data[i,j] = data[pos++];
                    
                    for (int j = 0; j < led_data.GetLength(1); j++)
                        led_data[i,j] = data[pos++];

                    if (overlay.overlay.Equals("Innovator's"))
                        pos += 8;

                }
            }
        }

        void ReadOverlays(int morph, NorsanexDevice norsanex_device)
        {
            // 12800 bytes is 50 blocks of 256, enough for the highest block: header 48 starts at
            // offset 10240.
            byte[] overlayData = new byte[12800];

            if (norsanex_device != null && norsanex_device.IsOpen)
            {
                // Nothing is added if the read returns no bytes, or if the device is null or
                // closed.
                uint num_read = norsanex_device.ReadRegisterVS((byte)NORSANEX_REG.MAPPINGS_EEPROM, overlayData);
                if (num_read == 0)
                    return;
                
                // A header byte of 0xFF marks an empty slot. Maps are appended in the order of
                // these checks, not header order, so header 20 lands first, then 12, 16, 24 and so
                // on.
                if((overlayData[20]) != 0xFF)
                {
                    overlays[morph].Add(new RallaNixMusicProduction());
                    ReadMap (overlayData, 20, overlays [morph] [overlays[morph].Count - 1]);
                }
                if((overlayData[12]) != 0xFF)
                {
                    overlays[morph].Add(new RallaNixKeyboard());
                    ReadMap (overlayData, 12, overlays [morph] [overlays[morph].Count - 1]);
                }
                if((overlayData[16]) != 0xFF)
                {
                    overlays[morph].Add(new RallaNixPiano());
                    ReadMap (overlayData, 16, overlays [morph] [overlays[morph].Count - 1]);
                }
                if((overlayData[24]) != 0xFF)
                {
                    overlays[morph].Add(new RallaNixDrumpad());
                    ReadMap (overlayData, 24, overlays [morph] [overlays[morph].Count - 1]);
                }
                if((overlayData[28]) != 0xFF)
                {
                    overlays[morph].Add(new RallaNixArt());
                    ReadMap(overlayData, 28, overlays[morph][overlays[morph].Count - 1]);
                }
                if((overlayData[32]) != 0xFF)
                {
                    overlays[morph].Add(new RallaNixGame());
                    ReadMap(overlayData, 32, overlays[morph][overlays[morph].Count - 1]);
                }
                // Header 36 holds device settings instead of a map. Its block starts at 7168, and
                // after the 4-byte header eight bytes overwrite this device's defaults, but only
                // if the version is in range.
                if((overlayData[36]) != 0xFF)
                {
                    int pos = (36 - 8) << 8;
                    byte version = overlayData[pos];
                    pos += 4;
                    if (version >= RallaNixOverlay.MAP_VERSION_START && version <= RallaNixOverlay.MAP_VERSION_END)
                        for (int j = 0; j < default_settings.Length; j++)
                            morph_settings[morph,j] = overlayData[pos++];
                }
                if((overlayData[40]) != 0xFF)
                {
                    overlays[morph].Add(new RallaNixVideo());
                    ReadMap(overlayData, 40, overlays[morph][overlays[morph].Count - 1]);
                }                
                if((overlayData[44]) != 0xFF)
                {
                    overlays[morph].Add(new RallaNixInnovator());
                    ReadMap(overlayData, 44, overlays[morph][overlays[morph].Count - 1]);
                }
                if((overlayData[48]) != 0xFF)
                {
                    overlays[morph].Add(new RallaNixNoOverlay());
                    ReadMap(overlayData, 48, overlays[morph][overlays[morph].Count - 1]);
                }
            }
        }

        /// <summary>
        /// Null before the first scan finishes, during a rescan, or for an index past the device
        /// count.
        /// </summary>
        public List<RallaNixMapData> GetOverlays(int morph)
        {
            if (overlays == null || morph >= overlays.Length)
                return null;

            return overlays[morph];
        }

        /// <summary>
        /// Returns the array itself. A rescan replaces it, so a held reference keeps the old
        /// values; the same holds for the getters below.
        /// </summary>
        public int[] GetOverlayID()
        {
            return overlay_id;
        }

        public NorsanexFirmwareInfo[] GetFirmwareInfo()
        {
            return firmware_info;
        }

        public int[] GetFirmwareUpdate()
        {
            return firmware_update;
        }

        public int[] GetBattery()
        {
            return battery;
        }

        public byte[,] GetSettings()
        {
            return morph_settings;
        }

        /// <summary>
        /// Runs lsusb without a shell, waits for it to exit, and stores the number of occurrences
        /// of "2c2f:" in its output as num_joysticks. A TimeoutException is swallowed and leaves
        /// the count unchanged.
        /// </summary>
        public void CheckDevicesMac()
        {
            try
            {
                Process proc = new Process();
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.CreateNoWindow = true;

                proc.StartInfo.FileName = "lsusb";
                proc.StartInfo.Arguments = string.Empty;
                proc.Start();
                proc.WaitForExit();

                string error = proc.StandardError.ReadToEnd();
                string output = proc.StandardOutput.ReadToEnd();

                num_joysticks = Regex.Matches(output, "2c2f:").Count;
                proc.Dispose();
                
            }
            catch (TimeoutException)
            {

            }
        }
    }
}
