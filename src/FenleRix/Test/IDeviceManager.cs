/*
 * A device manager exposes devices keyed by ushort id and a current device; ITaihoDeviceManager
 * adds enumeration and arrival or removal callbacks.
 */
using System.Collections.Generic;

namespace FenleRix.Test
{
    public interface IDeviceManager
    {
        IDictionary<ushort, IDevice> Devices { get; }
        IDevice CurrentDevice { get; set; }
    }

    public interface ITaihoDeviceManager : IDeviceManager
    {
        void OnEnumerateDevicesBegin();
        void OnEnumerateDevicesEnd();
        void OnDeviceArrival(ushort quadId);
        void OnDeviceRemoval(ushort quadId);
    }
}
