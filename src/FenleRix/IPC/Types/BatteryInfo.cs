/*
 * Decodes a battery report from lParam, taking the level from bits 16–31 and the status from bits
 * 0–15, so 0x00320002 gives level 50 and status 2.
 */
using System;

namespace FenleRix.IPC.Types
{
    public class BatteryInfo
    {
        public BatteryInfo(IntPtr lParam)
        {
            this.BatteryLevel = (uint)(((unchecked((int)((long)lParam)) & 0xffff0000) >> 16) & 0xFFFF);
            this.batteryStatus = (BatteryStatus)(uint)((long)lParam & 0x000000000000ffff);
        }

        public BatteryStatus batteryStatus;

        private uint _batteryLevel;
        public uint BatteryLevel
        {
            get
            {
                return _batteryLevel;
            }
            set
            {
                // Values above 100 are stored as 100.
                _batteryLevel = Math.Max(0, Math.Min(100, value));
            }
        }
    }
}
