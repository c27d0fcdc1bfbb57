/*
 * Reads and sets the display brightness through WMI in the root\WMI namespace, always using the
 * first monitor instance a query returns. GetBrightnessLevels caches its result in a static field
 * that FindLevelIndex searches. It therefore has to be called before FindLevelIndex or
 * GetCurrentLevelIndex. Only the level query catches failures: it reports them in a message box
 * and returns an empty array. The other queries let exceptions through.
 */
using System;
using System.Management;
using System.Windows.Forms;

namespace Wmi
{
    static class BrightnessService
    {
        /// <summary>
        /// Null until GetBrightnessLevels runs; after that, the last array it returned, which is
        /// empty after a failure.
        /// </summary>
        private static byte[] _levels;

        /// <summary>
        /// Gets the current screen brightness level of the actual screen brightness device
        /// </summary>
        public static int GetCurrentBrightness()
        {
            ManagementScope managementScope = new ManagementScope("root\\WMI");
            SelectQuery query = new SelectQuery("SELECT * FROM WmiMonitorBrightness");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(managementScope, query);
            ManagementObjectCollection moc = searcher.Get();
            // Stays 0 when the query returns no monitor instance.
            byte brightness = 0;
            foreach (ManagementObject o in moc)            
            {
                brightness = (byte)o.GetPropertyValue("CurrentBrightness");
                break;                
            }
            moc.Dispose();
            searcher.Dispose();
            return brightness;
        }

        /// <summary>
        /// Gets available screen brightness steps of the current screen brightness device
        /// </summary>
        public static byte[] GetBrightnessLevels()
        {
            ManagementScope managementScope = new ManagementScope("root\\WMI");
            SelectQuery query = new SelectQuery("SELECT * FROM WmiMonitorBrightness");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(managementScope, query);
            byte[] levels = new byte[0];
            try
            {
                ManagementObjectCollection moc = searcher.Get();

                foreach (ManagementObject o in moc)
                {
                    // Level lists the brightness values the monitor supports; only the first
                    // instance's list is kept.
                    levels = (byte[])o.GetPropertyValue("Level");
                    break;
                }

                moc.Dispose();
                searcher.Dispose();
            }
            catch (Exception)
            {
                MessageBox.Show("Bildschirm Helligkeit wird nicht unterstützt");
            }
            return _levels = levels;
        }
        /// <summary>
        /// Returns slider ticks of brightness
        /// </summary>
        public static int FindLevelIndex(int bright)
        {
            // Looks the raw brightness up in the cached levels; a miss returns 1, not -1, e.g. 37
            // over {0,25,50,75,100} gives 1.
            int index = Array.IndexOf(_levels, (byte)bright);
            if (index < 0)
            {
                index = 1;
            }
            return index;
        }
        /// <summary>
        /// Gets current slider value of brightness
        /// </summary>
        public static int GetCurrentLevelIndex()
        {
            return FindLevelIndex(GetCurrentBrightness());
        }

        /// <summary>
        /// changes screen brightness
        /// </summary>
        public static void SetBrightness(byte brightness)
        {
            ManagementScope managementScope = new ManagementScope("root\\WMI");
            SelectQuery query = new SelectQuery("SELECT * FROM WmiMonitorBrightnessMethods");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(managementScope, query);
            ManagementObjectCollection moc = searcher.Get();

            foreach (ManagementObject o in moc)
            {
                // The two arguments fill the method's timeout and target brightness parameters,
                // with uint.MaxValue as the timeout.
                o.InvokeMethod("WmiSetBrightness", new object[]
                {
                    uint.MaxValue,
                    brightness
                });

                break;
            }

            moc.Dispose();
            searcher.Dispose();
        }
    }
}
