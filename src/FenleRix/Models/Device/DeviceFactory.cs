/*
 * Loads a device's settings model, preferring the copy in the user's settings folder and falling
 * back to the system defaults, and writes a changed model back into the user folder. The gesture
 * controls call SerializeDevice after each change.
 */
using System.Windows;
using System.Xml.Serialization;

using Calbelia;

using FenleRix.Models;
using FenleRix.Models.Device.Gestures;

namespace FenleRix.Models.Device
{
    public class DeviceFactory
    {
        public static Device CreateDevice(ushort deviceId, bool onlyDefaults = false)
        {
            // Both folders are searched under devices\<id>\<id>, with the id as four lowercase hex
            // digits, e.g. 0x4032 gives devices\4032\4032 and 0xa1 gives devices\00a1\00a1.
            var relativePath = string.Format(@"devices\{0:x4}\{1:x4}", deviceId, deviceId);
            Device device = null;
            if (onlyDefaults == false)
            {
                device = ModelFactory<Device>.CreateModel(relativePath, new string[] { SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.AppUserSettings) });
            }
            // Only allow createion of default when device-specific per-user settings not available
            if (device == null)
            {
                // Reached when onlyDefaults asks for the system copy or the user folder gave null;
                // when both give null, null is returned.
                device = ModelFactory<Device>.CreateModel(relativePath, new string[] { SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.AppSystemSettings) });
            }
            return device;
        }

        public static bool SerializeDevice(Device device)
        {
            var success = false;
            if (device != null)
            {
                // A null device writes nothing and returns false; for 0x4032 the save uses
                // relative path 4032 under the base <user settings>\devices\4032, always in the
                // user folder and never in the system one.
                var relativePath = string.Format(@"{0:x4}", device.DeviceId);
                var basePath = string.Format(@"{0}\devices\{1}", SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.AppUserSettings), relativePath);
                success = ModelFactory<Device>.SerializeModel(device, relativePath, basePath);
            }
            return success;
        }
    }
}
