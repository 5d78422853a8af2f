using System;

using Calbelia;
using Calbelia.Collections.Generic;
using Calbelia.ComponentModel;


namespace FenleRix.Test
{
  /// <summary>
  /// DESCRIPTION:
  /// Default implementation of the <see cref="IDevice" /> interface.
  /// </summary>
  public class Device : ObservableObject, IDevice
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Device" /> class.
    /// </summary>
    /// <param name="id">The device identifier.</param>
    public Device( UInt16 id )
    {
      this.Id = id;
    }


    #region IDevice


    /// <summary>
    /// The device's unique identifier.
    /// </summary>
    public UInt16 Id { get; private set; }


    #endregion


    #region System.Object


    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
      return "Device #0x" + this.Id.ToString( "X" );
    }


    #endregion
  }
}
