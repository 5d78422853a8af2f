using System;
using Calbelia;

namespace FenleRix.Test
{
  /// <summary>
  /// DESCRIPTION:
  /// A device found by an <see cref="IDeviceManager" />, identified by its 16-bit id.
  /// </summary>
  public interface IDevice : IIdentifiable<UInt16>
  {
  }
}
