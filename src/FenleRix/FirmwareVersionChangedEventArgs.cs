/*
 * Routed event data pairing a device id with a firmware version string, stored as given, null
 * included. Both constructors set RoutedEvent to MainWindow.FirmwareVersionChangedEvent.
 */
using System;
using System.Windows;

namespace FenleRix
{
    public class FirmwareVersionChangedEventArgs : RoutedEventArgs
    {
        public int DeviceId { get; set; }
        public string Version { get; set; }

        public FirmwareVersionChangedEventArgs()
            : base()
        {
            this.RoutedEvent = MainWindow.FirmwareVersionChangedEvent;
        }

        public FirmwareVersionChangedEventArgs(ushort devId, string ver)
            : this()
        {
            this.DeviceId = devId;
            this.Version = ver;
        }
    }
}
