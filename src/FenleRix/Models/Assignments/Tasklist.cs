/*
 * Maps task list, task and task parameter XML elements to objects for XmlSerializer. Tri-state
 * flags and numbers are held in nullable properties marked XmlIgnore, and the serializer sees them
 * only through twin string properties. An absent attribute therefore stays null, and because
 * XmlSerializer skips null string attributes when writing, it is not written back. Task ids travel
 * as hex strings. The minver and maxver attributes are not mapped to members; they sit in a
 * catch-all attribute array that Task reads and writes through OptionalFloat.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenleRix.Models.Assignments
{
    [XmlType("tasklist")]
    public class Tasklist
    {
        [XmlAttribute("name")]
        public string TaskName { get; set; }

        [XmlAttribute("fulltaskidlist")]
        public string FullTaskIdList { get; set; }

        [XmlArray("tasks")]
        public List<Task> Tasks { get; set; }
    }

    /// <summary>
    /// Contents of a task's params element; every attribute here is optional and maps to null when
    /// absent.
    /// </summary>
    public class TaskParams
    {
        [XmlIgnore]
        public bool? AltKey { get; set; }

        [XmlAttribute("alt")]
        public string AltKeyAsNullableBoolean
        {
            // Writes true as "1" and false as "0", never "true" or "false", so reading "TRUE" and
            // writing it back yields "1".
            get { return AltKey == null ? null : String.Format("{0}", AltKey.GetValueOrDefault() ? 1 : 0); }
            // Reads "1" or a case-insensitive "true" as true. Any other text becomes false rather
            // than failing, including "0", "yes", "2" and the empty string.
            set { AltKey = value == null ? null : (bool?)(value == "1" || (String.Compare(value, "true", true) == 0)); }
        }

        [XmlAttribute("command")]
        public string Command { get; set; }

        [XmlAttribute("command7")]
        public string Command7 { get; set; }

        [XmlAttribute("command8")]
        public string Command8 { get; set; }

        [XmlAttribute("commandlineargs")]
        public string CommandLineArgs { get; set; }

        [XmlAttribute("clientname")]
        public string ClientName { get; set; }

        [XmlIgnore]
        public bool? Configure { get; set; }

        [XmlAttribute("configure")]
        public string ConfigureAsNullableBoolean
        {
            get { return Configure == null ? null : String.Format("{0}", Configure.GetValueOrDefault() ? 1 : 0); }
            // Same string conversion rules as the alt flag above; every other flag in this class
            // repeats them as well.
            set { Configure = value == null ? null : (bool?)(value == "1" || (String.Compare(value, "true", true) == 0)); }
        }

        [XmlIgnore]
        public bool? CtrlKey { get; set; }

        [XmlAttribute("ctrl")]
        public string CtrlKeyAsNullableBoolean
        {
            get { return CtrlKey == null ? null : String.Format("{0}", CtrlKey.GetValueOrDefault() ? 1 : 0); }
            set { CtrlKey = value == null ? null : (bool?)(value == "1" || (String.Compare(value, "true", true) == 0)); }
        }
  
        [XmlAttribute("exe")]
        public string Executable { get; set; }

        [XmlIgnore]
        public bool? LookUpPath { get; set; }

        [XmlAttribute("lookuppath")]
        public string LookUpPathAsNullableBoolean
        {
            get { return LookUpPath == null ? null : String.Format("{0}", LookUpPath.GetValueOrDefault() ? 1 : 0); }
            set { LookUpPath = value == null ? null : (bool?)(value == "1" || (String.Compare(value, "true", true) == 0)); }
        }

        [XmlAttribute("foldername")]
        public string FolderName { get; set; }

        [XmlIgnore]
        public bool? OpenFile { get; set; }

        [XmlAttribute("openfile")]
        public string OpenFileAsNullableBoolean
        {
            get { return OpenFile == null ? null : String.Format("{0}", OpenFile.GetValueOrDefault() ? 1 : 0); }
            set { OpenFile = value == null ? null : (bool?)(value == "1" || (String.Compare(value, "true", true) == 0)); }
        }

        [XmlIgnore]
        public bool? OpenFolder { get; set; }

        [XmlAttribute("openfolder")]
        public string OpenFolderAsNullableBoolean
        {
            get { return OpenFolder == null ? null : String.Format("{0}", OpenFolder.GetValueOrDefault() ? 1 : 0); }
            set { OpenFolder = value == null ? null : (bool?)(value == "1" || (String.Compare(value, "true", true) == 0)); }
        }

        [XmlIgnore]
        public bool? ShiftKey { get; set; }

        [XmlAttribute("shift")]
        public string ShiftKeyAsNullableBoolean
        {
            get { return ShiftKey == null ? null : String.Format("{0}", ShiftKey.GetValueOrDefault() ? 1 : 0); }
            set { ShiftKey = value == null ? null : (bool?)(value == "1" || (String.Compare(value, "true", true) == 0)); }
        }

        [XmlIgnore]
        public int? VirtualKey { get; set; }

        [XmlAttribute("vkey")]
        public string VirtualKeyAsNullableInteger
        {
            // Written in plain decimal, which is the only form the setter below can read back.
            get { return VirtualKey == null ? null : String.Format("{0}", VirtualKey.GetValueOrDefault()); }
            // Unlike the flags, bad text throws a FormatException during deserialization.
            // NumberStyles.Integer accepts decimal digits with an optional sign and surrounding
            // whitespace, so " 65" gives 65 while "0x41" throws.
            set { VirtualKey = value == null ? null : (int?)(int.Parse(value, System.Globalization.NumberStyles.Integer)); }
        }

        [XmlAttribute("weburl")]
        public string WebUrl { get; set; }

        [XmlIgnore]
        public bool? WinKey { get; set; }

        [XmlAttribute("win")]
        public string WinKeyAsNullableBoolean
        {
            get { return WinKey == null ? null : String.Format("{0}", WinKey.GetValueOrDefault() ? 1 : 0); }
            set { WinKey = value == null ? null : (bool?)(value == "1" || (String.Compare(value, "true", true) == 0)); }
        }
    }

    [XmlType("task")]
    public class Task
    {
        [XmlIgnore]
        public int TaskId { get; set; }

        [XmlAttribute("id")]
        public string TaskIdAsHexString
        {
            // Always written as "0x" followed by at least four lower-case hex digits: 26 gives
            // "0x001a" and 70000 gives "0x11170".
            get { return String.Format("0x{0:x4}", TaskId); }
            set
            {
                string hexevalue = value;
                // Only a lower-case "0x" prefix is removed, and NumberStyles.HexNumber accepts no
                // prefix of its own. So "0x001a" becomes "001a" and parses to 26, "1a" also gives
                // 26, but "0X1A" throws a FormatException.
                if (hexevalue.StartsWith("0x"))
                {
                    hexevalue = hexevalue.Substring(2, hexevalue.Length - 2);
                }
                TaskId = int.Parse(hexevalue, System.Globalization.NumberStyles.HexNumber);
            }
        }

        /// <summary>
        /// Receives each attribute of the task element that no other member maps; this is where
        /// minver and maxver arrive. It is a public field, which XmlSerializer fills directly.
        /// </summary>
        [XmlAnyAttribute] 
        public System.Xml.XmlAttribute[] OptionalAttributes;

        [XmlAttribute("handler")]
        public string TaskHandler { get; set; }

        [XmlAttribute("class")]
        public string TaskClass { get; set; }

        [XmlElement("params")]
        public TaskParams TaskParameters { get; set; }

        [XmlIgnore]
        public float? MinimumOSVersion
        {
            // Marked XmlIgnore, so the serializer sees the minimum version only through
            // OptionalAttributes, the array handed to OptionalFloat together with the attribute
            // name.
            get { return Types.OptionalFloat.GetValue(OptionalAttributes, "minver"); }
            set { Types.OptionalFloat.SetValue(OptionalAttributes, "minver", value); }
        }

        [XmlIgnore]
        public float? MaximumOSVersion
        {
            get { return Types.OptionalFloat.GetValue(OptionalAttributes, "maxver"); }
            set { Types.OptionalFloat.SetValue(OptionalAttributes, "maxver", value); }
        }
    }
}
