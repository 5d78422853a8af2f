/*
 * Routed event data reporting one software update result for a device and component, flagged as
 * coming from an automatic check or not. Both constructors set RoutedEvent to
 * MainWindow.SoftwareUpdateResultsEvent.
 */
using FenleRix.IPC.Message.CheckSoftwareUpdate;
using System.Windows;

namespace FenleRix
{
    public class SoftwareUpdateResultsEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Unlike the other event args here, DeviceId keeps the ushort type instead of widening to
        /// int.
        /// </summary>
        public ushort DeviceId { get; set; }
        public SoftwareId SwId { get; set; }
        public SoftwareUpdateResult Result { get; set; }
        public bool AutomaticCheck { get; set; }

        public SoftwareUpdateResultsEventArgs()
            : base()
        {
            this.RoutedEvent = MainWindow.SoftwareUpdateResultsEvent;
        }

        public SoftwareUpdateResultsEventArgs(ushort devId, SoftwareId swId, bool automaticCheck, SoftwareUpdateResult res)
            : this()
        {
            this.DeviceId = devId;
            this.SwId = swId;
            this.AutomaticCheck = automaticCheck;
            this.Result = res;
        }
    }
}
