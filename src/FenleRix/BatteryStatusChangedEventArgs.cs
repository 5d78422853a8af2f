/*
 * Carries a device's battery status and charge level as routed event data. Both constructors set
 * RoutedEvent to MainWindow.BatteryStatusChangedEvent, so an instance can be raised without
 * further setup.
 */
using FenleRix.IPC.Types;
using System.Windows;

namespace FenleRix
{
    public class BatteryStatusChangedEventArgs : RoutedEventArgs
    {
        public int DeviceId { get; set; }
        public BatteryStatus Status { get; set; }
        public uint ChargeLevel { get; set;}

        public BatteryStatusChangedEventArgs()
            : base()
        {
            this.RoutedEvent = MainWindow.BatteryStatusChangedEvent;
        }

        /// <summary>
        /// The ushort id widens into the int DeviceId.
        /// </summary>
        public BatteryStatusChangedEventArgs(ushort devId, BatteryStatus stat, uint level)
            : this()
        {
            this.DeviceId = devId;
            this.Status = stat;
            this.ChargeLevel = level;
        }
    }
}
