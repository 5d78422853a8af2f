using System;
using System.Collections.Generic;


using Calbelia;
using Calbelia.Collections.Generic;
using Calbelia.Collections.ObjectModel;
using Calbelia.ComponentModel;


namespace FenleRix.Test
{
  /// <summary>
  /// DESCRIPTION:
  /// Base class for all implementations of the <see cref="IDeviceManager" /> interface.
  /// </summary>
  public abstract class DeviceManagerBase : ObservableObject, IDeviceManager
  {
    /// <summary>
    /// Collection of devices found by the manager.
    /// </summary>
    protected readonly ObservableDictionary<UInt16, IDevice> _devices = new ObservableDictionary<UInt16, IDevice>();


    /// <summary>
    /// Stores the current device for CurrentDevice.
    /// </summary>
    private IDevice _currentDevice;


    #region IDeviceManager


    /// <summary>
    /// The collection of devices found by the manager..
    /// </summary>
    public IDictionary<UInt16, IDevice> Devices
    {
      get { return _devices; }
    }


    /// <summary>
    /// The current device.
    /// </summary>
    public IDevice CurrentDevice
    {
      get { return _currentDevice; }
      set
      {
        _currentDevice = value;
        this.OnPropertyChanged( new [] { "CurrentDevice" } );
      }
    }


    #endregion
  }
}
