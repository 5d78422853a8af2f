/*
 * Carries no data; it only ties a routed event instance to MainWindow.EnumerateDeviceBeginEvent.
 */
using System.Windows;

namespace FenleRix
{
    public class EnumerateDeviceBeginEventArgs : RoutedEventArgs
    {
        public EnumerateDeviceBeginEventArgs() : base()
        {
            this.RoutedEvent = MainWindow.EnumerateDeviceBeginEvent;
        }
    }
}
