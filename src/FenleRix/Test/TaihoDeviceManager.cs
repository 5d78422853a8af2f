/*
 * Keeps the inherited device dictionary in step with arrival and removal notices keyed by a 16-bit
 * id; the enumeration begin and end callbacks do nothing.
 */
using System;

using Calbelia;
using Calbelia.Collections.Generic;
using Calbelia.ComponentModel;


namespace FenleRix.Test
{
  /// <summary>
  /// DESCRIPTION:
  /// Implementation of <see cref="IDeviceManager" /> that discovers devices using Taiho Core
  /// </summary>
  public class TaihoDeviceManager : DeviceManagerBase, ITaihoDeviceManager
  {
    #region ITaihoDeviceManager


    public void OnEnumerateDevicesBegin()
    {

    }


    public void OnEnumerateDevicesEnd()
    {
    }


    public void OnDeviceArrival( UInt16 quadId )
    {
      this._devices.GetOrAdd( quadId, new Device( quadId ) );
    }


    public void OnDeviceRemoval( UInt16 quadId )
    {
      this._devices.Remove( quadId );
    }


    #endregion
  }
}
