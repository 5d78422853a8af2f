/*
 * Maps gesture definitions to and from XML through XmlSerializer. Each typed value such as Id or
 * CanEnable is hidden from the serializer and exposed through a string twin that reads and writes
 * the attribute. Ids use hex with a 0x prefix, flags use 1 or 0, and counts use decimal. A null
 * typed value makes the twin null, so the attribute is left out on write. Attributes with no
 * mapped member stay raw in OptionalAttributes, and typed views over them go through the
 * OptionalFloat and OptionalHexInt32 helpers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using FenleRix.Models.Types;

namespace FenleRix.Models.Device.Gestures
{
    /// <summary>
    /// One gesture element, holding its task as a nested gesturetask element and its flags as
    /// attributes.
    /// </summary>
    [XmlType("gesture")]
    public class Gesture
    {
        /// <summary>
        /// Numeric form of the id; it reaches XML only through IdAsHexString.
        /// </summary>
        [XmlIgnore]
        public int Id { get; set; }

        /// <summary>
        /// Writes lowercase hex with no padding, so 26 becomes 0x1a, and reads digits with or
        /// without a lowercase 0x prefix. Eight digits can wrap to negative: ffffffff reads as -1
        /// and writes back as 0xffffffff. Any other prefix or non-hex text makes int.Parse throw
        /// FormatException.
        /// </summary>
        [XmlAttribute("id")]
        public string IdAsHexString
        {
            get
            {
                return string.Format("0x{0:x}", this.Id);
            }
            set
            {
                string hexString = value;

                // Remove extraneous prefix if present
                if (hexString.StartsWith("0x")) {
                    hexString = hexString.Substring(2, hexString.Length - 2);
                }

                this.Id = int.Parse(hexString, NumberStyles.HexNumber);
            }
        }

        /// <summary>
        /// Kept as raw text; nothing here splits or checks the list.
        /// </summary>
        [XmlAttribute("gestureidlist")]
        public string GestureIdList { get; set; }

        [XmlElement("gesturetask")]
        public GestureTask GestureTask { get; set; }

        [XmlAttribute("class")]
        public string Class { get; set; }

        [XmlAttribute("index")]
        public short Index { get; set; }

        [XmlAttribute("uitab")]
        public short UITab { get; set; }

        /// <summary>
        /// Receives the element's attributes that no other member maps; the Optional helpers treat
        /// a null array as having no attributes.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] OptionalAttributes;

        /*
         * Optional Attributes in <gesture> element
         */
        [XmlIgnore]
        public float? MinimumOSVersion
        {
            // Reads the minver attribute as a float, or null when it is absent or does not parse.
            get
            {
                return OptionalFloat.GetValue(OptionalAttributes, "minver");
            }
            // Only rewrites an existing minver attribute; if none was read from XML, or the value
            // is null, nothing changes.
            set
            {
                OptionalFloat.SetValue(OptionalAttributes, "minver", value);
            }
        }

        [XmlIgnore]
        public float? MaximumOSVersion
        {
            get
            {
                return OptionalFloat.GetValue(OptionalAttributes, "maxver");
            }
            // maxver follows the same rule, so the setter cannot add the attribute.
            set
            {
                OptionalFloat.SetValue(OptionalAttributes, "maxver", value);
            }
        }

		/// <summary>
		/// Null means the can_enable attribute was absent.
		/// </summary>
		[XmlIgnore]
		public bool? CanEnable { get; set; }

		[XmlAttribute("can_enable")]
		public string CanEnableAsNullableBoolean
		{
			get
			{
				if (!this.CanEnable.HasValue)
				{
					return null;
				}
				return string.Format("{0}", this.CanEnable.Value ? 1 : 0);
			}
			// 1 or true in any letter case gives true; any other text, such as 0, yes or empty,
			// gives false. The getter writes 1 or 0, so a file saying true comes back as 1.
			set
			{
				if (value != null)
				{
					this.CanEnable = value == "1" || 0 == string.Compare(value, "true", true);
				}
				else
				{
					this.CanEnable = null;
				}
			}
		}

		[XmlIgnore]
		public bool? EnableDefault { get; set; }

		[XmlAttribute("enable_default")]
		public string EnableDefaultAsNullableBoolean
		{
			get
			{
				if (!this.EnableDefault.HasValue)
				{
					return null;
				}
				return string.Format("{0}", this.EnableDefault.Value ? 1 : 0);
			}
			// Parsed the same way as can_enable: only 1 or case-insensitive true reads as true.
			set
			{
				if (value != null)
				{
					this.EnableDefault = value == "1" || 0 == string.Compare(value, "true", true);
				}
				else
				{
					this.EnableDefault = null;
				}
			}
		}

		[XmlIgnore]
		public bool? CanDivert { get; set; }

		[XmlAttribute("can_divert")]
		public string CanDivertAsNullableBoolean
		{
			get
			{
				if (!this.CanDivert.HasValue)
				{
					return null;
				}
				return string.Format("{0}", this.CanDivert.Value ? 1 : 0);
			}
			// The text must match exactly, so true with surrounding spaces reads as false.
			set
			{
				if (value != null)
				{
					this.CanDivert = value == "1" || 0 == string.Compare(value, "true", true);
				}
				else
				{
					this.CanDivert = null;
				}
			}
		}

		[XmlIgnore]
		public bool? ShowInUI { get; set; }

		[XmlAttribute("show_in_ui")]
		public string ShowInUIAsNullableBoolean
		{
			get
			{
				if (!this.ShowInUI.HasValue)
				{
					return null;
				}
				return string.Format("{0}", this.ShowInUI.Value ? 1 : 0);
			}
			set
			{
				if (value != null)
				{
					this.ShowInUI = value == "1" || 0 == string.Compare(value, "true", true);
				}
				else
				{
					this.ShowInUI = null;
				}
			}
		}

		[XmlIgnore]
		public bool? UIDefault { get; set; }

		[XmlAttribute("ui_default")]
		public string UIDefaultAsNullableBoolean
		{
			get
			{
				if (!this.UIDefault.HasValue)
				{
					return null;
				}
				return string.Format("{0}", this.UIDefault.Value ? 1 : 0);
			}
			set
			{
				if (value != null)
				{
					this.UIDefault = value == "1" || 0 == string.Compare(value, "true", true);
				}
				else
				{
					this.UIDefault = null;
				}
			}
		}

		[XmlIgnore]
		public bool? Persistent { get; set; }

		[XmlAttribute("persistent")]
		public string PersistentAsNullableBoolean
		{
			get
			{
				if (!this.Persistent.HasValue)
				{
					return null;
				}
				return string.Format("{0}", this.Persistent.Value ? 1 : 0);
			}
			// Round-trips as 1 or 0, and null drops the attribute on write.
			set
			{
				if (value != null)
				{
					this.Persistent = value == "1" || 0 == string.Compare(value, "true", true);
				}
				else
				{
					this.Persistent = null;
				}
			}
		}

		[XmlIgnore]
		public int? Specs { get; set; }

		[XmlAttribute("specs")]
		public string SpecsAsString
		{
			get
			{
				if (!this.Specs.HasValue)
				{
					return null;
				}
				return string.Format("{0}", this.Specs);
			}
			set
			{
				// NumberStyles.Integer allows surrounding whitespace and a sign; other text throws
				// FormatException, which XmlSerializer reports from Deserialize as
				// InvalidOperationException.
				if (value != null)
				{
					this.Specs = int.Parse(value, NumberStyles.Integer);
				}
				else
				{
					this.Specs = null;
				}
			}
		}

		[XmlIgnore]
		public int? Params { get; set; }

		[XmlAttribute("params")]
		public string ParamsAsString
		{
			get
			{
				if (!this.Params.HasValue)
				{
					return null;
				}
				return string.Format("{0}", this.Params);
			}
			set
			{
				if (value != null)
				{
					this.Params = int.Parse(value, NumberStyles.Integer);
				}
				else
				{
					this.Params = null;
				}
			}
		}
	}

    /*
     * Support classes for serialization of Gesture.xml base file
     */

    [XmlType("gesturetasklist")]
    public class GestureTaskList
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// XmlElement on the list puts each gesturetask directly under gesturetasklist, with no
        /// wrapping element.
        /// </summary>
        [XmlElement("gesturetask")]
        public List<GestureTask> GestureTasks { get; set; }
    }

    /// <summary>
    /// The same task shape serves both inside a gesture and in a task list.
    /// </summary>
    [XmlType("gesturetask")]
    public class GestureTask
    {
        [XmlIgnore]
        public int Id { get; set; }

        /// <summary>
        /// Follows the same hex rules as Gesture.IdAsHexString.
        /// </summary>
        [XmlAttribute("id")]
        public string IdAsHexString
        {
            get
            {
                return string.Format("0x{0:x}", this.Id);
            }
            set
            {
                string hexString = value;

                // Chop off prefix if present
                if (hexString.StartsWith("0x")) {
                    hexString = hexString.Substring(2, hexString.Length - 2);
                }

                this.Id = int.Parse(hexString, NumberStyles.HexNumber);
            }
        }

        [XmlIgnore]
        public bool? Enabled { get; set; }

        [XmlAttribute("enabled")]
        public string EnabledAsNullableBoolean
        {
            get
            {
                if (!this.Enabled.HasValue)
                {
                    return null;
                }
                return string.Format("{0}", this.Enabled.Value ? 1 : 0);
            }
            // Parsed the same way as the gesture flags, so anything other than 1 or true is false.
            set
            {
                if (value != null)
                {
                    this.Enabled = value == "1" || 0 == string.Compare(value, "true", true);
                }
                else
                {
                    this.Enabled = null;
                }
            }
        }

        /// <summary>
        /// Holds min, cur and max for the pointer-speed properties below when the XML provides
        /// them.
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] OptionalAttributes;

        /*
         * Optional Attributes for GestureTask
         */
        [XmlIgnore]
        public int? PointerSpeed_Min
        {
            // Reads min as hex, with or without 0x, so 0x10 and 10 both give 16; text that is not
            // hex throws instead of giving null.
            get
            {
                return OptionalHexInt32.GetValue(OptionalAttributes, "min");
            }
            // Writes 0x-prefixed lowercase hex, but only into a min attribute that is already
            // present.
            set
            {
                OptionalHexInt32.SetValue(OptionalAttributes, "min", value);
            }
        }

        [XmlIgnore]
        public int? PointerSpeed_Cur
        {
            get
            {
                return OptionalHexInt32.GetValue(OptionalAttributes, "cur");
            }
            set
            {
                OptionalHexInt32.SetValue(OptionalAttributes, "cur", value);
            }
        }

        [XmlIgnore]
        public int? PointerSpeed_Max
        {
            // max follows the same hex read and writes only into an existing attribute.
            get
            {
                return OptionalHexInt32.GetValue(OptionalAttributes, "max");
            }
            set
            {
                OptionalHexInt32.SetValue(OptionalAttributes, "max", value);
            }
        }
    }
}
