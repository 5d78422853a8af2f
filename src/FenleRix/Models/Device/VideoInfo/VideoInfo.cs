/*
 * Maps a videoinfo XML element: version data, a list of clips with a begin time and duration, and
 * gestures that refer to clips by number and carry their own task lists. Clip numbers are plain
 * attributes, while gesture and task ids are read and written as hex strings through int
 * properties marked XmlIgnore. The Task type here is separate from Assignments.Task and holds only
 * a clip number and an id.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace FenleRix.Models.Device.VideoInfo
{
    [XmlType("videoinfo")]
    public class VideoInfo
    {
        [XmlElement("versioninfo")]
        public VersionInfo Version { get; set; }

        [XmlArray("clips")]
        public List<Clip> Clips { get; set; }

        [XmlArray("gestures")]
        public List<Gesture> Gestures { get; set; }
    }

    public class VersionInfo
    {
        [XmlAttribute("osver")]
        public float OsVersion;

        [XmlAttribute("filename")]
        public string FileName;

        [XmlAttribute("bytesize")]
        public int FileSize;

        [XmlText]
        public string Version;
    }

    [XmlType("clip")]
    public class Clip
    {
        [XmlAttribute("id")]
        public ushort Id;

        [XmlAttribute("begin")]
        public float Begin;

        [XmlAttribute("duration")]
        public float Duration;

        [XmlAttribute("name")]
        public string Name;
    }

    [XmlType("gesture")]
    public class Gesture
    {
        public Gesture()
        {
        }

        [XmlAttribute("clip")]
        public ushort Clip;

        [XmlIgnore]
        public int Id { get; set; }

        [XmlAttribute("id")]
        public string IdAsHexString
        {
            // Unlike Assignments.Task, no padding is added: 26 is written as "0x1a".
            get { return string.Format("0x{0:x}", Id); }
            set
            {
                string hexevalue = value;
                // Accepts "0x1a" or "1a", both giving 26. An upper-case "0X" prefix is not
                // stripped, so int.Parse throws a FormatException on it.
                if (hexevalue.StartsWith("0x"))
                {
                    hexevalue = hexevalue.Substring(2, hexevalue.Length - 2);
                }
                Id = int.Parse(hexevalue, System.Globalization.NumberStyles.HexNumber);
            }
        }        

        [XmlArray("tasks")]
        public List<Task> Tasks { get; set; }
    }

    [XmlType("task")]
    public class Task
    {
        [XmlAttribute("clip")]
        public ushort Clip;

        [XmlIgnore]
        public int Id { get; set; }

        [XmlAttribute("id")]
        public string IdAsHexString
        {
            // Same unpadded hex output and parsing rules as Gesture.IdAsHexString.
            get { return string.Format("0x{0:x}", Id); }
            set
            {
                string hexevalue = value;
                if (hexevalue.StartsWith("0x"))
                {
                    hexevalue = hexevalue.Substring(2, hexevalue.Length - 2);
                }
                Id = int.Parse(hexevalue, System.Globalization.NumberStyles.HexNumber);
            }
        }
    }
}
