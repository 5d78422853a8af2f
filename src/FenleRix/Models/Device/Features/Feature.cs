/*
 * Describes a device feature as XML: a hex id attribute plus lists of name–value parameters,
 * control entries and gestures. Feature and ControlId hold their ids as ints that the serializer
 * ignores and round-trip them through hex attribute strings padded to four digits.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FenleRix.Models.Device.Gestures;
using FenleRix.Models.Assignments;

namespace FenleRix.Models.Device.Features
{
    [XmlType("feature")]
    public class Feature
    {
        [XmlIgnore]
        public int FeatureId { get; set; }
        [XmlAttribute("id")]
        public string FeatureIdAsHexString
        {
            // x4 pads to at least four digits: FeatureId 26 gives 0x001a, while 0x12345 stays five
            // digits; the setter accepts any width.
            get { return String.Format("0x{0:x4}", FeatureId); }
            set
            {
                string s = value;
                // Only a lowercase 0x is stripped, and at most eight hex digits are then read as a
                // 32-bit pattern.
                if (s.StartsWith("0x"))
                    s = s.Substring(2, s.Length - 2);
                FeatureId = Int32.Parse(s, System.Globalization.NumberStyles.HexNumber);
            }
        }

        [XmlArray("params")]
        public List<Parameter> Parameters { get; set; }

        [XmlArray("controlids")]
        public List<ControlId> ControlIds { get; set; }

        [XmlArray("gestures")]
        public List<Gesture> Gestures { get; set; }
    }



    [XmlType("controlid")]
    public class ControlId
    {
        [XmlIgnore]
        public int Id { get; set; }
        [XmlAttribute("id")]
        public string IdAsHexString
        {
            get { return String.Format("0x{0:x4}", Id); }
            set
            {
                string s = value;
                if (s.StartsWith("0x"))
                    s = s.Substring(2, s.Length - 2);
                Id = Int32.Parse(s, System.Globalization.NumberStyles.HexNumber);
            }
        }
        /// <summary>
        /// Read as an XML boolean, so true, false, 1 or 0 are accepted; an absent attribute leaves
        /// the value false.
        /// </summary>
        [XmlAttribute("reprogrammable")]
        public bool Reprogrammable { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// Kept as raw attribute text; nothing here splits or checks it.
        /// </summary>
        [XmlAttribute("taskidlist")]
        public string TaskIdList { get; set; }

        [XmlElement("task")]
        public Task Task { get; set; }
    }

    [XmlType("param")]
    public class Parameter
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
