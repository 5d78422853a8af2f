/*
 * Wraps a 16-bit device id and converts it to and from a message parameter, keeping only the low
 * 16 bits when reading one, so wParam 0x00010005 gives id 5.
 */
using System;

namespace FenleRix.IPC.Types
{
    public class DeviceId
    {
        private ushort _deviceId;

        public DeviceId(ushort deviceId)
        {
            _deviceId = deviceId;
        }

        public DeviceId(IntPtr wParam)
        {
            _deviceId = (ushort)(uint)(long)wParam;
        }

        public ushort Id
        {
            get
            {
                return _deviceId;
            }
            set
            {
                _deviceId = value;
            }
        }

        public IntPtr WParam
        {
            get
            {
                // The id is zero-extended, so the high word of the posted wParam is 0.
                return (IntPtr)_deviceId;
            }
            set
            {
                _deviceId = (ushort)(uint)(long)value;
            }
        }
    }
}
