/*
 * Routed event data announcing a device, optionally with its connectivity and battery state. Every
 * constructor chains to the parameterless one, which sets RoutedEvent to
 * MainWindow.DeviceArrivedEvent.
 */
using FenleRix.IPC.Types;
using System.Windows;

namespace FenleRix
{
    public class DeviceArrivedEventArgs : RoutedEventArgs
    {
        public int DeviceId { get; set; }
        public BatteryStatus BatteryStatus { get; set; }
        public uint ChargeLevel { get; set; }
        public bool ConnectivityStatus { get; set; }

        public DeviceArrivedEventArgs()
            : base()
        {
            this.RoutedEvent = MainWindow.DeviceArrivedEvent;
        }

        /// <summary>
        /// Leaves the other properties at their defaults: connectivity false, battery status
        /// Discharging (value 0) and charge level 0.
        /// </summary>
        public DeviceArrivedEventArgs(ushort devId)
            : this()
        {
            this.DeviceId = devId;
        }

        public DeviceArrivedEventArgs(ushort devId, bool connStat, BatteryStatus battStat, uint battLevel)
            : this()
        {
            this.DeviceId = devId;
            this.ConnectivityStatus = connStat;
            this.BatteryStatus = battStat;
            this.ChargeLevel = battLevel;
        }
    }
}
