/*
 * Routed event data for a device's connectivity flag. The parameterless constructor binds it to
 * MainWindow.ConnectivityStatusChangedEvent, and the two-argument one chains to it first.
 */
using System.Windows;

namespace FenleRix
{
    public class ConnectivityStatusChangedEventArgs : RoutedEventArgs
    {
        public int DeviceId { get; set; }
        public bool Status { get; set; }

        public ConnectivityStatusChangedEventArgs()
            : base()
        {
            this.RoutedEvent = MainWindow.ConnectivityStatusChangedEvent;
        }

        public ConnectivityStatusChangedEventArgs(ushort devId, bool stat)
            : this()
        {
            this.DeviceId = devId;
            this.Status = stat;
        }
    }
}
