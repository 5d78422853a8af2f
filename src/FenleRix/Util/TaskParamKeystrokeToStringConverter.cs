/*
 * WPF one-way binding converter that turns a TaskParams keystroke assignment into display text.
 * Convert appends the checked modifiers in a fixed order. It then gets the key's name from user32:
 * MapVirtualKey turns the virtual-key code into a scan code, and GetKeyNameText names that scan
 * code. When no name comes back, the ConverterParameter text stands in for "no key", and any other
 * code is shown as its WPF Key name plus hex value.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using System.Windows.Input;
using FenleRix.Models.Assignments;
using System.Runtime.InteropServices;

namespace FenleRix.Util
{

    class TaskParamKeystrokeToStringConverter : IValueConverter
    {

        // Virtual Key
        public const uint MAPVK_VK_TO_VSC = 0x0;
        public const uint MAPVK_VSC_TO_VK = 0x1;
        public const uint MAPVK_VK_TO_CHAR = 0x2;
        public const uint MAPVK_VSC_TO_VK_EX = 0x3;

        /// <summary>
        /// Gets the name of the key that corresponds the specific virtual key.
        /// </summary>
        /// <param name="lParam">The second parameter received by a window key event handler. 
        /// This parameter should not contain the extended-key flag that might be present in the second parameter. 
        /// You can filter the extended-key flag out by using the MapVirtualKey function. For example, a call to the MapVirtualKey function 
        /// with the second parameter set to MAPVK_VK_TO_VSC_EX will return the scan code for the specified virtual key and its extended-key flag, 
        /// if the extended-key flag is present in the second parameter. You can then pass the resulting scan code to the GetKeyNameText function</param>
        /// <param name="lpString">The buffer to receive the key name</param>
        /// <param name="nSize">The maximum length, in char, of the key name, including 
        /// the terminating null character. This parameter should allow at least 80 characters, 
        /// or key names may not be recognized. If this parameter allows 80 or fewer characters, 
        /// no international characters will be recognized even if loaded.</param>
        /// <returns>If the function succeeds, the return value is the length, in 
        /// characters, of the string copied to the buffer, not including the terminating 
        /// null character. If the function fails, the return value is zero</returns>
        [DllImport("user32.dll")]
        private static extern int GetKeyNameText(uint lParam, [Out] StringBuilder lpString, int nSize);

        /// <summary>
        /// Translates (maps) a virtual-key code into a scan code or character value, or translates 
        /// a scan code into a virtual-key code.
        /// </summary>
        /// <param name="uCode"></param>
        /// <param name="uMapType"></param>
        /// <returns>The return value is either a scan code, a virtual-key code, or 
        /// a character value, depending on the value of uCode and uMapType. If 
        /// there is no translation, the return value is zero</returns>
        [DllImport("user32.dll")]
        private static extern uint MapVirtualKey(uint uCode, uint uMapType);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TaskParams tp = value as TaskParams;
            if (tp == null)
            {
                // Input that is not a TaskParams, including null, shows as an empty string instead
                // of failing the binding.
                return string.Empty;
            }
            // Modifiers are always written in the order Ctrl, Alt, Win, Shift, no matter how they
            // were set. Each is followed by " + " so the key name can be appended directly. A null
            // flag counts as unchecked.
            StringBuilder keyBuilder = new StringBuilder();
            /* Check the modifier keys which are controlled by check boxes */
            if (tp.CtrlKey != null && tp.CtrlKey.Value)
            {
                keyBuilder.Append("Ctrl + ");
            }
            if (tp.AltKey != null && tp.AltKey.Value)
            {
                keyBuilder.Append("Alt + ");
            }
            if (tp.WinKey != null && tp.WinKey.Value)
            {
                keyBuilder.Append("Win + ");
            }
            if (tp.ShiftKey != null && tp.ShiftKey.Value)
            {
                keyBuilder.Append("Shift + ");
            }

            /* Deal with rest key*/
            if (tp.VirtualKey != null)
            {
                StringBuilder keyName = new StringBuilder(240);
                // GetKeyNameText reads the scan code from bits 16 to 23 of its lParam, hence the
                // shift by 16. The buffer holds 240 chars, but only 20 are offered as nSize, so at
                // most 19 characters plus the terminator come back. Example: with Ctrl and Shift
                // checked and virtual key 0x41, the name returned is "A" and the result is "Ctrl +
                // Shift + A".
                int error = GetKeyNameText(MapVirtualKey((uint)tp.VirtualKey.Value, MAPVK_VK_TO_VSC) << 16, keyName, 20);

                // The return value is the length of the name, so zero means no name was produced
                // for this scan code.
                if (error > 0)
                {
                    keyBuilder.Append(keyName.ToString());
                }
                else
                {
                    // A failed lookup splits two ways. Code 0 means no key was picked, so the
                    // ConverterParameter text is shown; parameter must then be non-null. Any other
                    // code shows its WPF Key name and the code as four-digit lower-case hex, so
                    // 173 ends in "0x00ad".
                    if (tp.VirtualKey.Value == 0)
                    {
                        keyBuilder.Append(parameter.ToString());
                    }
                    else
                    {
                        /* Something wrong is happening */
                        keyBuilder.Append(KeyInterop.KeyFromVirtualKey(tp.VirtualKey.Value).ToString()).Append(" ").Append(string.Format("0x{0:x4}", tp.VirtualKey));
                    }
                }
            }
            else
            {
                /* Its should be a Keystrokes without anything */
                keyBuilder.Append(parameter.ToString());
            }
            return keyBuilder.ToString();
        }

        /// <summary>
        /// Display text cannot be turned back into TaskParams, so only OneWay or OneTime bindings
        /// can use this converter. A TwoWay binding throws here on write-back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
