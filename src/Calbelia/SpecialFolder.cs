/*
 * Resolves the tool's per-user and all-users settings folders under the standard Windows data
 * folders, and reads its install folder from the local-machine registry.
 */
using System;
using Microsoft.Win32;

namespace Calbelia
{
    public class SpecialFolder
    {
        public enum SpecialFolderId { AppUserSettings, AppSystemSettings, InstallLocation }

        public static string GetFolderPath(SpecialFolderId folder)
        {
            string folderPath = null;
            switch(folder)
            {
                // Roaming per-user data folder plus the GarlanixShrd\FenleRix subpath; nothing here
                // creates the folder.
                case SpecialFolderId.AppUserSettings:
                    folderPath = String.Format(@"{0}\GarlanixShrd\FenleRix", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                    break;

                case SpecialFolderId.AppSystemSettings:
                    folderPath = String.Format(@"{0}\GarlanixShrd\FenleRix", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                    break;

                case SpecialFolderId.InstallLocation:
                    // A missing key or value leaves the result null; a non-string value makes the
                    // cast throw, which the empty catch swallows, so the result stays null.
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Calbelia\FenleRix");
                    if (key != null)
                    {
                        try
                        {
                            folderPath = (string)key.GetValue("InstallLocation");
                        }
                        catch { }
                        key.Close();
                    }
                    break;

            }

            // Also null for any id outside the three handled cases.
            return folderPath;
        }
    }
}
