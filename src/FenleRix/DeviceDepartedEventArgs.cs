/*
 * Routed event data naming a departed device by id. Both constructors set RoutedEvent to
 * MainWindow.DeviceDepartedEvent.
 */
using System.Windows;

namespace FenleRix
{
    public class DeviceDepartedEventArgs : RoutedEventArgs
    {
        public int DeviceId { get; set; }

        public DeviceDepartedEventArgs()
            : base()
        {
            this.RoutedEvent = MainWindow.DeviceDepartedEvent;
        }

        public DeviceDepartedEventArgs(ushort devId)
            : this()
        {
            this.DeviceId = devId;
        }
    }
}
