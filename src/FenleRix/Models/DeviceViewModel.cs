/*
 * Wraps a device that DeviceFactory builds for a given id, and exposes its name, id and image for
 * data binding, with fixed fallbacks when no device is present. The id is kept so DefaultDevice
 * can build a separate instance on request without touching the wrapped Device.
 */
using System.Linq;

using Calbelia;
using FenleRix.IPC;
using FenleRix.Models.Device;
using FenleRix.Models.Common;
using FenleRix.Util;


namespace FenleRix.Models
{
	/// <summary>Wrapper around Device data that tracks user changes</summary>
	public class DeviceViewModel
	{
		/// <summary>
		/// Kept for DefaultDevice. DeviceId below reads the device's own id instead, and returns 0
		/// rather than this value when Device is null.
		/// </summary>
		private ushort _deviceId = 0;
		//we need to pass in the device id because the deviceview model needs some of its information
		public DeviceViewModel(ushort devId)
		{
			_deviceId = devId;
			// The factory is called with false here and with true in DefaultDevice; these two
			// calls give the working instance and the default instance.
			_device = DeviceFactory.CreateDevice(_deviceId, false);
		}
		#region Paths
		//an easier way to get the paths
		private string installPath = SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.InstallLocation);
		private string systemPath = SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.AppSystemSettings);
		private string userPath = SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.AppUserSettings);
		#endregion
		private FenleRix.Models.Device.Device _device;

		#region User Moodifiable Data
		/// <summary>Returns the current device.</summary>
		/// <remarks>A set is required so I cannot just use the _device object that I have created and I have to create a property</remarks>
		public Device.Device Device
		{
			get
			{
				return _device;
			}
			// Replacing the device changes what the three bound properties return; a null value
			// switches them to their fallbacks.
			set
			{
				_device = value;
			}
		}
		#endregion

		#region Defaults
		/// <summary>Creates a Device object with the default settings.</summary>
		/// <returns>The instance created by the device factory.</returns>
		public Device.Device DefaultDevice
		{
			get
			{
				// A new instance is created on every read, so changes made to a returned default
				// are not kept between reads.
				Device.Device device = DeviceFactory.CreateDevice(_deviceId, true);
				return device;
			}
		}
		#endregion
		#region Properties
		/// <summary>Returns the name from the device if it exists else returns "Unknown Device".</summary>
		/// <remarks>Property exists to simplify data binding since the device may not always exist.</remarks>
		public string DeviceName
		{
			get
			{
				if (Device == null)
				{
					return "Unknown Device";
				}
				else
				{
					return Device.DeviceName;
				}
			}
		}

		/// <summary>Returns the identifier from the device class if it exists else returns 0.</summary>
		/// <remarks>Property exists to simplify data binding since the device may not always exist.</remarks>
		public uint DeviceId
		{
			get
			{
				if (Device == null)
				{
					return 0;
				}
				else
				{
					return Device.DeviceId;
				}
			}
		}

		/// <summary>Returns the image for the device if the device exists else returns "Unknown.png".</summary>
		/// <remarks>Property exists to simplify data binding since the device may not always exist.</remarks>
		public string DeviceImage
		{
			get
			{
				if (Device == null)
				{
					return "Unknown.png";
				}
				else
				{
					return Device.DeviceImage;
				}
			}
		}
		#endregion
	}
}
