/*
 * Three helpers give typed access to XML attributes held in an XmlAttribute array:
 * OptionalHexInt32 stores hex with a 0x prefix, OptionalInt32 stores decimal and OptionalFloat
 * stores floats. Lookup is by attribute name, the first match wins, and a null array means no
 * attributes. Setters only rewrite an attribute already in the array; they never add one, and they
 * return false when it is missing or the value is null.
 */
using System;
using System.Xml;
using System.Globalization;

namespace FenleRix.Models.Types
{
    public class OptionalHexInt32
    {
        public static int? GetValue(XmlAttribute[] OptionalAttributes, string Name)
        {
            if (OptionalAttributes != null)
            {
                for (var i = 0; i < OptionalAttributes.Length; ++i)
                {
                    // Name is the qualified name and is compared case-sensitively, so a prefixed
                    // attribute does not match a bare name.
                    if (OptionalAttributes[i].Name == Name)
                    {
                        var str = OptionalAttributes[i].Value;
                        if (str.StartsWith("0x"))
                        {
                            str = str.Substring(2, str.Length - 2);
                        }
    
                        // Unlike the other two getters, text that is not hex throws
                        // FormatException instead of returning null; 0xff and ff both give 255.
                        return int.Parse(str, NumberStyles.HexNumber);
                    }
                }
            }
            return null;
        }

        public static bool SetValue(XmlAttribute[] OptionalAttributes, string Name, int? Value)
        {
            if (OptionalAttributes != null)
            {
                for (var i = 0; i < OptionalAttributes.Length; ++i)
                {
                    // A null Value leaves the attribute untouched and the call returns false, so a
                    // value cannot be cleared this way.
                    if (OptionalAttributes[i].Name == Name && Value != null)
                    {
                        // 255 is written as 0xff.
                        OptionalAttributes[i].Value = string.Format("0x{0:x}", Value.Value);
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class OptionalInt32
    {
        public static int? GetValue(XmlAttribute[] OptionalAttributes, string Name)
        {
            if (OptionalAttributes != null)
            {
                for (var i = 0; i < OptionalAttributes.Length; ++i)
                {
                    if (OptionalAttributes[i].Name == Name)
                    {
                        int value;
                        if ( int.TryParse(OptionalAttributes[i].Value, out value))
                        {
                            return value;
                        }
                        // Stops at the first matching name, and text that int.TryParse rejects
                        // gives null.
                        break;
                    }
                }
            }
            return null;
        }

        public static bool SetValue(XmlAttribute[] OptionalAttributes, string Name, int? Value)
        {
            if (OptionalAttributes != null)
            {
                for (var i = 0; i < OptionalAttributes.Length; ++i)
                {
                    if (OptionalAttributes[i].Name == Name && Value != null)
                    {
                        OptionalAttributes[i].Value = string.Format("{0}", Value.Value);
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public class OptionalFloat
    {
        public static float? GetValue(XmlAttribute[] OptionalAttributes, string Name)
        {
            if (OptionalAttributes != null)
            {
                for (var i = 0; i < OptionalAttributes.Length; ++i)
                {
                    if (OptionalAttributes[i].Name == Name)
                    {
                        float value;
                        // TryParse uses the current culture's number format, so the decimal
                        // separator in the file has to match it.
                        if (float.TryParse(OptionalAttributes[i].Value, out value))
                        {
                            return value;
                        }
                        break;
                    }
                }
            }
            return null;
        }

        public static bool SetValue(XmlAttribute[] OptionalAttributes, string Name, float? Value)
        {
            if (OptionalAttributes != null)
            {
                for (var i = 0; i < OptionalAttributes.Length; ++i)
                {
                    if (OptionalAttributes[i].Name == Name && Value != null)
                    {
                        // Values are written with the current culture too, so a value written and
                        // read under the same culture round-trips.
                        OptionalAttributes[i].Value = string.Format("{0}", Value.Value);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
