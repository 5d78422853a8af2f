/*
 * Carries no data; it only ties a routed event instance to MainWindow.EnumerateDeviceEndEvent.
 */
using System.Windows;

namespace FenleRix
{
    public class EnumerateDeviceEndEventArgs : RoutedEventArgs
    {
        public EnumerateDeviceEndEventArgs() : base()
        {
            this.RoutedEvent = MainWindow.EnumerateDeviceEndEvent;
        }
    }
}
