using System.Collections;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Norsanex;

namespace RallaNix
{
    /// <summary>
    /// Firmware update of a pad: the image is downloaded once at startup from the same channel as
    /// the version check, then written to the pad's FLASH_APP on a thread. stateFW and progress are
    /// read by the mapper every frame to fill the update dialog.
    /// </summary>
    public class RallaNixUpdate
    {
        /// <summary>
        /// Progress of a Bluetooth radio update. The server offers no radio image, so it stays null
        /// and the dialog shows the firmware progress.
        /// </summary>
        public class BleUpdate
        {
            public float progress;
        }

        public UpdateState stateFW;
        public float progress;
        public BleUpdate bleUpdate;

        /// <summary>
        /// Bytes per write to FLASH_APP; progress advances once per chunk.
        /// </summary>
        const int CHUNK_SIZE = 256;

        RallaNixMapper mapper;
        byte[] firmware;
        int major_server, minor_server, build_server;
        int morph;

        public RallaNixUpdate(RallaNixMapper map)
        {
            mapper = map;
        }

        /// <summary>
        /// Fetches version.h and the firmware image of the channel chosen by Internal.dat or
        /// Developer.dat, as ReadVersion does. Without both, FlashLatestFirmware fails.
        /// </summary>
        public IEnumerator DownloadFirmware()
        {
            string channel = "release";
            if (System.IO.File.Exists(Application.persistentDataPath + "/Internal.dat"))
                channel = "internal";
            else if (System.IO.File.Exists(Application.persistentDataPath + "/Developer.dat"))
                channel = "firmware";

            WWW www = new WWW("http://updates.example/" + channel + "/version.h");
            yield return www;
            if (www.error != null)
                yield break;

            Match major = Regex.Match(www.text, @"VERSION_MAJOR\s+(\d+)");
            Match minor = Regex.Match(www.text, @"VERSION_MINOR\s+(\d+)");
            Match build = Regex.Match(www.text, @"VERSION_BUILD\s+(\d+)");
            if (!major.Success || !minor.Success || !build.Success)
                yield break;

            www = new WWW("http://updates.example/" + channel + "/firmware.bin");
            yield return www;
            if (www.error != null || www.bytes == null || www.bytes.Length == 0)
                yield break;

            major_server = int.Parse(major.Groups[1].Value);
            minor_server = int.Parse(minor.Groups[1].Value);
            build_server = int.Parse(build.Groups[1].Value);
            firmware = www.bytes;
        }

        /// <summary>
        /// The state leaves COMPLETE/FAILED here, before the thread starts, so the dialog the
        /// mapper opens in the same frame is not closed by a previous update's end state.
        /// </summary>
        public void FlashLatestFirmware(int index)
        {
            morph = index;
            progress = 0f;
            stateFW = UpdateState.UPDATE_IN_PROGRESS;
            Thread t = new Thread(new ThreadStart(Flash));
            t.Start();
        }

        void Flash()
        {
            stateFW = WriteAndVerify() ? UpdateState.UPDATE_COMPLETE : UpdateState.UPDATE_FAILED;
            mapper.RereadOverlay();
        }

        bool WriteAndVerify()
        {
            RallaNixDevices devices = mapper.GetNorsanexDevices();
            int num_dev = mapper.GetDevices().num_devices;
            if (firmware == null || !devices.WaitForUnlock())
                return false;

            devices.SetLocked(true);
            NorsanexDevice device = NorsanexDevice.GetDeviceByID((byte)morph);
            if (!device.IsOpen)
            {
                devices.SetLocked(false);
                return false;
            }

            for (int offset = 0; offset < firmware.Length; offset += CHUNK_SIZE)
            {
                int length = System.Math.Min(CHUNK_SIZE, firmware.Length - offset);
                byte[] chunk = new byte[length];
                System.Array.Copy(firmware, offset, chunk, 0, length);
                if (device.WriteRegisterVS(NorsanexRegisterMap.FLASH_APP, chunk, offset) != NorsanexStatus.NORSANEX_OK)
                {
                    device.Close(true);
                    devices.SetLocked(false);
                    return false;
                }
                progress = (float)(offset + length) / firmware.Length;
            }

            stateFW = UpdateState.UPDATE_RESTART;
            device.WriteRegister(NorsanexRegisterMap.FLASH_APP_RESET, new byte[] { 1 });
            device.Close(false);
            devices.SetLocked(false);

            // The pad first drops off the bus, then comes back; waiting only for the count to be
            // whole again would return before the restart was even noticed.
            for (int i = 0; i < 100 && mapper.GetDevices().num_devices >= num_dev; i++)
                Thread.Sleep(100);
            if (!mapper.WaitForReconnect(num_dev))
                return false;

            stateFW = UpdateState.UPDATE_VERIFY;
            if (!devices.WaitForUnlock())
                return false;

            devices.SetLocked(true);
            device = NorsanexDevice.GetDeviceByID((byte)morph);
            bool verified = false;
            if (device.IsOpen)
            {
                NorsanexFirmwareInfo fw = device.GetFirmwareInfo();
                verified = fw.fw_version_major == major_server && fw.fw_version_minor == minor_server && fw.fw_version_build == build_server;
                device.Close(true);
            }
            devices.SetLocked(false);
            return verified;
        }
    }
}
