using System;
using FenleRix.IPC.Types;
using Xunit;

namespace FenleRix.Tests
{
    /// <summary>The words that TaihoCore.WindowProc decodes from the core's messages.</summary>
    public class IpcTests
    {
        [Fact]
        public void DeviceIdAndDwordSplitTheWords()
        {
            // An arrival's wParam carries the connection flag in its high word.
            Assert.Equal(0x4032, new DeviceId((IntPtr)0x00014032).Id);

            var dword = new Dword((IntPtr)0x12345678);
            Assert.Equal(0x5678, dword.LoWord);
            Assert.Equal(0x1234, dword.HiWord);
            Assert.Equal(0x12345678u, dword.Value);

            // A negative int widened to a pointer keeps its two words.
            var signed = new Dword((IntPtr)unchecked((int)0xFFFE0001));
            Assert.Equal(0xFFFE, signed.HiWord);
            Assert.Equal(0x0001, signed.LoWord);
        }

        [Fact]
        public void BatteryInfoReadsStatusAndLevelAndClampsTheLevel()
        {
            var info = new BatteryInfo((IntPtr)(55 << 16 | (int)BatteryStatus.Charge));
            Assert.Equal(BatteryStatus.Charge, info.batteryStatus);
            Assert.Equal(55u, info.BatteryLevel);

            var overfull = new BatteryInfo((IntPtr)(150 << 16 | (int)BatteryStatus.ChargeComplete));
            Assert.Equal(BatteryStatus.ChargeComplete, overfull.batteryStatus);
            Assert.Equal(100u, overfull.BatteryLevel);
        }

        [Fact]
        public void FirmwareVersionTextIsVersionRevisionBuild()
        {
            // wParam: device id | revision << 16; lParam: build | version << 16.
            var firmware = new FirmwareVersion((IntPtr)(0x3 << 16 | 0x4032), (IntPtr)(0x12 << 16 | 0x45));
            Assert.Equal("012.003.00045", firmware.Value);
        }
    }
}
