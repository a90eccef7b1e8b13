// Stand-in for the pad (Morph) and the vendor's native library that reaches it over USB.
// The pads plugged in are the lines of the file NORSANEX_PADS names (unset: no pad); pads.txt
// beside this file explains the columns. Each pad keeps its flash and installed firmware in
// NORSANEX_STATE/<serial>/ (unset: <temp>/norsanex-pads/<serial>/), so it survives runs.
// Writing 1 to FLASH_APP_RESET restarts the pad: it is gone for RestartMs, then comes back running
// the image in FLASH_APP. stubs/bin/lsusb reads the same file and folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Norsanex.StandIn
{
    public static class PadLibrary
    {
        public const int RestartMs = 3000;

        const byte FW_VERSION_PROTOCOL = 6;
        const byte BATTERY_PERCENTAGE = 113;
        const byte HALL_EFFECT_STATUS = 242;
        const byte FLASH_APP = 196;
        const byte FLASH_OVERLAYS = 197;
        const byte FLASH_APP_RESET = 200;
        const int FLASH_APP_SIZE = 256 * 1024;
        const int FLASH_OVERLAYS_SIZE = 12800;
        const ushort DEVICE_ID_VALUE = 0x0002;

        /// <summary>
        /// What the overlay sensors read for each overlay, by the overlay column of pads.txt.
        /// </summary>
        static readonly byte[,] OVERLAY_SENSORS = { { 0x00, 0x00 }, { 0x01, 0x38 }, { 0x02, 0x34 }, { 0x04, 0x38 }, { 0x04, 0x34 }, { 0x02, 0x38 }, { 0x01, 0x32 }, { 0x02, 0x32 }, { 0x01, 0x34 } };

        class Pad
        {
            public string serial;
            public byte major, minor, battery, overlay;
            public ushort build;
        }

        class Handle
        {
            public string serial;
            public long opened;
            public byte[] regs = new byte[256];
        }

        static readonly object sync = new object();
        static List<string> listed = new List<string>();
        static Dictionary<int, Handle> handles = new Dictionary<int, Handle>();
        static int next_handle = 1;

        /// <summary>
        /// Lists the pads plugged in and not restarting; returns their count.
        /// </summary>
        public static int Enumerate()
        {
            lock (sync)
            {
                listed.Clear();
                foreach (Pad pad in ReadPads())
                    if (RestartEnd(pad.serial) <= Now())
                        listed.Add(pad.serial);
                return listed.Count;
            }
        }

        public static string GetSerialNumber(int idx)
        {
            lock (sync)
                return listed[idx];
        }

        /// <summary>
        /// Opens the pad at idx of the last Enumerate; returns a handle, or -1.
        /// </summary>
        public static int Open(int idx)
        {
            lock (sync)
            {
                if (idx >= listed.Count)
                    return -1;
                Pad pad = ReadPads().Find(p => p.serial == listed[idx]);
                if (pad == null || RestartEnd(pad.serial) > Now())
                    return -1;

                Handle h = new Handle { serial = pad.serial, opened = Now() };
                string firmware = Path.Combine(StateDir(pad.serial), "firmware");
                if (File.Exists(firmware))
                    ParseVersion(File.ReadAllText(firmware).Trim(), pad);
                byte[] r = h.regs;
                r[FW_VERSION_PROTOCOL] = 1;
                r[FW_VERSION_PROTOCOL + 1] = pad.major;
                r[FW_VERSION_PROTOCOL + 2] = pad.minor;
                r[FW_VERSION_PROTOCOL + 3] = (byte)pad.build;
                r[FW_VERSION_PROTOCOL + 4] = (byte)(pad.build >> 8);
                r[FW_VERSION_PROTOCOL + 6] = (byte)DEVICE_ID_VALUE;
                r[FW_VERSION_PROTOCOL + 7] = (byte)(DEVICE_ID_VALUE >> 8);
                r[FW_VERSION_PROTOCOL + 8] = 1;
                r[BATTERY_PERCENTAGE] = pad.battery;
                r[HALL_EFFECT_STATUS] = OVERLAY_SENSORS[pad.overlay, 0];
                r[HALL_EFFECT_STATUS + 1] = OVERLAY_SENSORS[pad.overlay, 1];

                handles[next_handle] = h;
                return next_handle++;
            }
        }

        public static void Close(int handle)
        {
            lock (sync)
                handles.Remove(handle);
        }

        /// <summary>
        /// Fixed-size read of buf.Length bytes from reg on; 0 = done, -1 = failed.
        /// </summary>
        public static int Read(int handle, byte reg, byte[] buf)
        {
            lock (sync)
            {
                Handle h = Live(handle);
                if (h == null || reg + buf.Length > h.regs.Length)
                    return -1;
                Array.Copy(h.regs, reg, buf, 0, buf.Length);
                return 0;
            }
        }

        /// <summary>
        /// Fixed-size write; writing 1 to FLASH_APP_RESET restarts the pad. 0 = done, -1 = failed.
        /// </summary>
        public static int Write(int handle, byte reg, byte[] data)
        {
            lock (sync)
            {
                Handle h = Live(handle);
                if (h == null || reg + data.Length > h.regs.Length)
                    return -1;
                Array.Copy(data, 0, h.regs, reg, data.Length);
                if (reg == FLASH_APP_RESET && data[0] == 1)
                    Restart(h.serial);
                return 0;
            }
        }

        /// <summary>
        /// Reads a flash area into buf; returns the byte count, or -1.
        /// </summary>
        public static int ReadVS(int handle, byte reg, byte[] buf)
        {
            lock (sync)
            {
                Handle h = Live(handle);
                if (h == null || (reg != FLASH_APP && reg != FLASH_OVERLAYS))
                    return -1;
                byte[] flash = ReadFlash(h.serial, reg);
                int count = Math.Min(buf.Length, flash.Length);
                Array.Copy(flash, buf, count);
                return count;
            }
        }

        /// <summary>
        /// Programs buf into a flash area from offset on. 0 = done, -1 = failed.
        /// </summary>
        public static int WriteVS(int handle, byte reg, byte[] buf, int offset)
        {
            lock (sync)
            {
                Handle h = Live(handle);
                if (h == null || (reg != FLASH_APP && reg != FLASH_OVERLAYS))
                    return -1;
                byte[] flash = ReadFlash(h.serial, reg);
                if (offset < 0 || offset + buf.Length > flash.Length)
                    return -1;
                Array.Copy(buf, 0, flash, offset, buf.Length);
                Directory.CreateDirectory(StateDir(h.serial));
                File.WriteAllBytes(FlashPath(h.serial, reg), flash);
                return 0;
            }
        }

        /// <summary>
        /// A handle stops working once its pad restarts.
        /// </summary>
        static Handle Live(int handle)
        {
            Handle h;
            if (!handles.TryGetValue(handle, out h) || RestartEnd(h.serial) > h.opened)
                return null;
            return h;
        }

        /// <summary>
        /// Installs the image in FLASH_APP (byte 0 major, 1 minor, 2-3 build little-endian) when
        /// one is there, and takes the pad off the bus for RestartMs.
        /// </summary>
        static void Restart(string serial)
        {
            string dir = StateDir(serial);
            Directory.CreateDirectory(dir);
            byte[] image = ReadFlash(serial, FLASH_APP);
            if (image[0] != 0xFF || image[1] != 0xFF || image[2] != 0xFF || image[3] != 0xFF)
                File.WriteAllText(Path.Combine(dir, "firmware"), image[0] + "." + image[1] + "." + (image[2] | image[3] << 8) + "\n");
            string restart = Path.Combine(dir, "restart");
            File.WriteAllText(restart + ".new", (Now() + RestartMs) + "\n");
            File.Move(restart + ".new", restart, true);
        }

        static byte[] ReadFlash(string serial, byte reg)
        {
            string path = FlashPath(serial, reg);
            if (File.Exists(path))
                return File.ReadAllBytes(path);
            byte[] erased = new byte[reg == FLASH_APP ? FLASH_APP_SIZE : FLASH_OVERLAYS_SIZE];
            Array.Fill(erased, (byte)0xFF);
            return erased;
        }

        static string FlashPath(string serial, byte reg)
        {
            return Path.Combine(StateDir(serial), reg == FLASH_APP ? "app.bin" : "overlays.bin");
        }

        static string StateDir(string serial)
        {
            string root = Environment.GetEnvironmentVariable("NORSANEX_STATE");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Path.GetTempPath(), "norsanex-pads");
            return Path.Combine(root, serial);
        }

        /// <summary>
        /// Unix time in ms at which the pad is back from its last restart; 0 if it never restarted.
        /// </summary>
        static long RestartEnd(string serial)
        {
            string path = Path.Combine(StateDir(serial), "restart");
            return File.Exists(path) ? long.Parse(File.ReadAllText(path).Trim()) : 0;
        }

        static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// One pad a line: serial firmware battery overlay; '#' starts a comment line.
        /// </summary>
        static List<Pad> ReadPads()
        {
            List<Pad> pads = new List<Pad>();
            string path = Environment.GetEnvironmentVariable("NORSANEX_PADS");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return pads;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 4 || f[0].StartsWith("#"))
                    continue;
                Pad pad = new Pad { serial = f[0], battery = byte.Parse(f[2]), overlay = byte.Parse(f[3]) };
                ParseVersion(f[1], pad);
                pads.Add(pad);
            }
            return pads;
        }

        static void ParseVersion(string version, Pad pad)
        {
            string[] v = version.Split('.');
            pad.major = byte.Parse(v[0]);
            pad.minor = byte.Parse(v[1]);
            pad.build = ushort.Parse(v[2]);
        }
    }
}
