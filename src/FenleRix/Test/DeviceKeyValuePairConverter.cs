/*
 * Turns an IDevice into a KeyValuePair keyed by its Id for binding, and unwraps such a pair back
 * to its device; any other value, null included, passes through unchanged in both directions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;


namespace FenleRix.Test
{
  /// <summary>
  /// DESCRIPTION:
  /// Converts between <see cref="IDevice" /> objects and <see cref="KeyValuePair{TKey, TValue}" />.
  /// </summary>
  public class DeviceKeyValuePairConverter : IValueConverter
  {
        
        #region IValueConverter


        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
    {
      if( value is IDevice )
      {
        var device = value as IDevice;
        // The pair has the same shape as an entry enumerated from an IDictionary<UInt16, IDevice>,
        // such as the manager's Devices.
        return new KeyValuePair<ushort, IDevice>( device.Id, device );
      }

      return value;
    }



    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
    {
      if( value is KeyValuePair<ushort, IDevice> )
      {
        return ((KeyValuePair<ushort, IDevice>)value).Value;
      }

      return value;
    }


    #endregion
  }
}
