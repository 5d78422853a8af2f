/*
 * Splits the low 32 bits of a message parameter into 16-bit halves on both 32- and 64-bit
 * processes, so 0x12345678 gives LoWord 0x5678 and HiWord 0x1234. On 64-bit the upper 32 bits are
 * ignored, and any other pointer size yields 0.
 */
using System;

namespace FenleRix.IPC.Types
{
    public class Dword
    {
        IntPtr _value = IntPtr.Zero;

        public Dword(IntPtr value)
        {
            this._value = value;
        }

        public UInt32 Value
        {
            get
            {
                if (IntPtr.Size == 4)
                {
                    return (UInt32)(int)this._value;
                }
                else if (IntPtr.Size == 8)
                {
                    return (UInt32)((long)this._value & 0xFFFFFFFF);
                }
                return 0;
            }
        }

        public ushort LoWord
        {
            get
            {
                if (IntPtr.Size == 4)
                {
                    return (ushort)((int)this._value & 0xFFFF);
                }
                else if (IntPtr.Size == 8)
                {
                    return (ushort)((long)this._value & 0xFFFF);
                }
                return 0;
            }
        }

        public ushort HiWord
        {
            get
            {
                if (IntPtr.Size == 4)
                {
                    // Casting to uint first makes the shift logical, so 0x80000000 gives HiWord
                    // 0x8000 with no sign bits.
                    return (ushort)(((uint)(int)this._value >> 16) & 0xFFFF);
                }
                else if (IntPtr.Size == 8)
                {
                    return (ushort)(((ulong)(long)this._value >> 16) & 0xFFFF);
                }
                return 0;
            }
        }
    }
}
