/*
 * Command-line example that looks a device up by the asset code in the first argument, or CAM-001
 * when none is given. It prints that device, the device found at its IP, its lamp and every
 * camera, then records one alarm against it. DeviceOra and AlarmOra do all the database work. Exit
 * code 1 means no device matched and nothing was written, and 0 means the alarm was inserted.
 */
using System;
using System.Collections.Generic;
using CameraDb.model;
using CameraDb.oracle;

namespace CameraDb.Example
{
    /// <summary>
    /// Looks a device up by the asset code given, shows what the library finds for it and records
    /// an alarm for it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string assetCode = args.Length > 0 ? args[0] : "CAM-001";
            DeviceOra deviceOra = new DeviceOra();
            // Gives null when no row has this asset code, as DeviceOraTests expects, and the check
            // below then exits before any alarm is written.
            Device device = deviceOra.getDeviceByAssetCode(assetCode);
            if (device == null)
            {
                Console.WriteLine("No device found for asset code " + assetCode);
                return 1;
            }
            Print("By asset code", device);
            Print("By IP", deviceOra.getDeviceByIp(device.IP));
            // DeviceOraTests expects getDengByDev to throw ArgumentOutOfRangeException for a short
            // position such as K1, so such a device ends the run here with no alarm recorded.
            Print("Lamp", deviceOra.getDengByDev(device));
            List<Device> cameras = deviceOra.getCameraDevList();
            Console.WriteLine("Cameras: " + cameras.Count);
            foreach (Device camera in cameras)
            {
                Print("  Camera", camera);
            }
            Alarm alarm = new Alarm();
            alarm.ALARM_DATE = DateTime.Now;
            alarm.ALARM_VALUE = "1";
            alarm.DESCRIPTION = "Example alarm";
            alarm.ALARMDEVID = device.ID;
            alarm.ALARMTYPEID = 1;
            alarm.ACTIVE = 1;
            alarm.ALARM_GRADE = "1";
            alarm.LOG_TIME = DateTime.Now;
            // Per AlarmOraTests, this insert also marks the device's earlier alarms inactive, and
            // an insert that fails leaves them as they were.
            new AlarmOra().insert(alarm);
            Console.WriteLine("Alarm recorded for device " + device.ID);
            return 0;
        }

        private static void Print(string label, Device device)
        {
            if (device == null)
            {
                Console.WriteLine(label + ": none");
                return;
            }
            Console.WriteLine(label + ": ID=" + device.ID + " ACTIVE=" + device.ACTIVE + " ASSETBARCODE=" + device.ASSETBARCODE
                + " ASSETCODE=" + device.ASSETCODE + " ASSETNAME=" + device.ASSETNAME + " DEVCODE=" + device.DEVCODE
                + " DEVTYPE=" + device.DEVTYPE + " IP=" + device.IP + " ISOPEN=" + device.ISOPEN + " MODBUS=" + device.MODBUS
                + " MOME=" + device.MOME + " PARTITION=" + device.PARTITION + " PIPEGALLERY=" + device.PIPEGALLERY
                + " POSITION=" + device.POSITION + " ROAD=" + device.ROAD + " MLUSERID=" + device.MLUSERID);
        }
    }
}
