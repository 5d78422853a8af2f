/*
 * Maps a descriptions XML document onto three lists of id–text pairs for tasks, gestures and
 * gesture tasks. Each entry keeps its id as an int that the serializer ignores, and exposes it
 * through a string property bound to the id attribute, so reading parses hex text and writing
 * formats it back.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenleRix.Models.Common.Description
{
    [XmlRoot("descriptions")]
    public class Descriptions
    {
        /// <summary>
        /// With no XmlArrayItem, each child of taskids takes the item type's XmlType name, so
        /// entries read as task elements; gestureids and gesturetaskids work the same way.
        /// </summary>
        [XmlArray("taskids")]
        public List<TaskDescription> TaskDescriptions { get; set; }
        [XmlArray("gestureids")]
        public List<GestureDescription> GestureDescriptions { get; set; }
        [XmlArray("gesturetaskids")]
        public List<GestureTaskDescription> GestureTaskDescriptions { get; set; }
    }

    [XmlType("task")]
    public class TaskDescription
    {
        [XmlIgnore]
        public int TaskId { get; set; }

        [XmlElement("description")]
        public string Description;

        [XmlAttribute("id")]
        public string TaskIdAsHexString
        {
            // Writes lowercase hex with no padding, so TaskId 26 becomes 0x1a and -1 becomes
            // 0xffffffff.
            get { return String.Format("0x{0:x}", TaskId); }
            set
            {
                string s = value;
                // Only a lowercase 0x prefix is stripped, and HexNumber takes no prefix or sign,
                // so what is left must be bare hex digits; a null value throws here.
                if (s.StartsWith("0x"))
                    s = s.Substring(2, s.Length-2);
                // The digits are read as a 32-bit pattern: 80000000 gives Int32.MinValue, and more
                // than eight digits raise OverflowException.
                TaskId = Int32.Parse(s, System.Globalization.NumberStyles.HexNumber); ;
            }
        }
    }

    [XmlType("gesture")]
    public class GestureDescription
    {
        [XmlIgnore]
        public int GestureId { get; set; }

        [XmlElement("description")]
        public string Description;

        [XmlAttribute("id")]
        public string GestureIdAsHexString
        {
            get { return String.Format("0x{0:x}", GestureId); }
            set
            {
                string s = value;
                if (s.StartsWith("0x"))
                    s = s.Substring(2, s.Length - 2);
                GestureId = Int32.Parse(s, System.Globalization.NumberStyles.HexNumber); ;
            }
        }
    }

    [XmlType("gesturetask")]
    public class GestureTaskDescription
    {
        [XmlIgnore]
        public int GestureTaskId { get; set; }

        [XmlElement("description")]
        public string Description;

        [XmlAttribute("id")]
        public string GestureTaskIdAsHexString
        {
            get { return String.Format("0x{0:x}", GestureTaskId); }
            set
            {
                string s = value;
                if (s.StartsWith("0x"))
                    s = s.Substring(2, s.Length - 2);
                GestureTaskId = Int32.Parse(s, System.Globalization.NumberStyles.HexNumber); ;
            }
        }
    }

}
