using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using FenleRix.Models.Device.Features;
using Feature = FenleRix.Models.Device.Features.Feature;

namespace FenleRix.Models.Device
{
  /// <summary>
  /// This class models a device type.
  /// </summary>
  [XmlRoot("device", IsNullable = false)]
  public class Device
  {
    /// <summary>
    /// Device name.
    /// </summary>
    [XmlAttribute("name")]
    public string DeviceName { get; set; }

    /// <summary>
    /// Device image.
    /// </summary>
    [XmlAttribute("image")]
    public string DeviceImage { get; set; }

    /// <summary>
    /// device Id. 
    /// </summary>
    [XmlIgnore]
    public UInt16 DeviceId { get; set; }

    /// <summary>
    /// Device Id as hex string.
    /// This needs to be a string because the XML serializer doesn't know how to serialize or deserialize a UInt to hex.
    /// </summary>
    [XmlAttribute("id")]
    public string DeviceIdAsHexString
    {
      get { return String.Format("0x{0:x4}", DeviceId); }
      set {
        // Strip an optional "0x" prefix.
        var manipulatedStr = value;
        if (manipulatedStr.StartsWith("0x"))
        {
          manipulatedStr = manipulatedStr.Substring(2, manipulatedStr.Length - 2);
        }
        DeviceId = UInt16.Parse(manipulatedStr, System.Globalization.NumberStyles.HexNumber);
      }
    }

    /// <summary>
    /// Device type.
    /// </summary>
    [XmlAttribute("devicetype")]
    public string DeviceType { get; set; }

    /// <summary>
    /// Collection of features for the device.
    /// </summary>
    [XmlArray("features")]
    [SuppressMessage("Microsoft.Design", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design leverages Convert's XML serializer, which requires a settable collection property. Furthermore, protecting the collection itself as read-only would be insufficient as the content of the collection is mutated after loading.")]
    public List<Feature> Features { get; set; }
  }
}
