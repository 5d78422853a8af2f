using System.Linq;


using Calbelia;
using Calbelia.Collections.Generic;
using Calbelia.ComponentModel;


namespace FenleRix.Test
{
  /// <summary>
  /// DESCRIPTION:
  /// Implementation of <see cref="IDeviceManager" /> that represents the state of the system during initial development.
  /// </summary>
  public class MockDeviceManager : DeviceManagerBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MockDeviceManager" /> class.
    /// </summary>
    public MockDeviceManager()
    {
      // Mock connection to one or more devices with unique identifiers...
      this._devices.Add( 0x4024, new Device( 0x4024 ) );
      this._devices.Add( 0x4102, new Device( 0x4102 ) );
      this._devices.Add( 0x1017, new Device( 0x1017 ) );


      // Select the 'current' configuration...
      this.CurrentDevice = this._devices.First().Value;
    }
  }
}
