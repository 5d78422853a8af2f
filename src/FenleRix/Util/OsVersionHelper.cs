/*
 * Reports the running Windows version in two forms, both read from Environment.OSVersion: a
 * display string from getFriendlyOsVersion and a number from getDoubleOsVersion that callers can
 * compare. getFriendlyOsVersion calls getOSArchitecture for its bitness suffix, and
 * getOSArchitecture reads the PROCESSOR_ARCHITECTURE environment variable. No state is kept, so
 * each call reads the environment again. Versions that the switch tables do not cover give an
 * empty string or -1 rather than an exception.
 */
using System;
using System.Windows.Automation;

namespace FenleRix.Util
{
    public static class OsVersionHelper
    {
        /// <summary>
        /// Try to get OS arch from system's environment variable, normally it's 32bit or 64bit.
        /// </summary>
        public static int getOSArchitecture()
        {
            string pa =
                System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            // Only the first three characters are compared, ignoring case. "x86" or "X86" give 32,
            // and any other non-empty value, such as "AMD64", gives 64. An unset or empty variable
            // also gives 32.
            if (!string.IsNullOrEmpty(pa) &&
                String.Compare(pa, 0, "x86", 0, 3, true) != 0)
            {
                return 64;
            }
            else
            {
                return 32;
            }
        }

        /// <summary>
        /// Get OS version in a friendly format, e.g. Windows 10 64-bit.
        /// </summary>
        public static string getFriendlyOsVersion()
        {
            OperatingSystem osInfo = System.Environment.OSVersion;
            Version osVersion = osInfo.Version;
            // Starts empty and stays empty when neither switch matches. The check below relies on
            // that to return "" with no prefix or suffix.
            string osFriendVersion = "";
            if (osInfo.Platform == PlatformID.Win32Windows)
            {
                /* This is Windows 9x */
                switch (osVersion.Minor)
                {
                    case 0:
                        osFriendVersion = "95";
                        break;
                    case 10:
                        if (osVersion.Revision.ToString() == "2222A")
                            osFriendVersion = "98SE";
                        else
                            osFriendVersion = "98";
                        break;
                    case 90:
                        osFriendVersion = "Me";
                        break;
                }
            }

            else if (osInfo.Platform == PlatformID.Win32NT)
            {
                // Major 6 covers several releases, told apart by Minor: 6.0 is Vista, 6.1 is 7,
                // 6.2 is 8, and every higher minor is reported as 8.1. Majors not listed here,
                // such as 10, leave the string empty.
                switch (osVersion.Major)
                {
                    case 3:
                        osFriendVersion = "NT 3.51";
                        break;
                    case 4:
                        osFriendVersion = "NT 4.0";
                        break;
                    case 5:
                        if (osVersion.Minor == 0)
                            osFriendVersion = "2000";
                        else
                            osFriendVersion = "XP";
                        break;
                    case 6:
                        if (osVersion.Minor == 0)
                            osFriendVersion = "Vista";
                        else if (osVersion.Minor == 1)
                            osFriendVersion = "7";
                        else if (osVersion.Minor == 2)
                            osFriendVersion = "8";
                        else
                            osFriendVersion = "8.1";
                        break;
                }
            }
            if (osFriendVersion != "")
            {
                osFriendVersion = "Windows " + osFriendVersion;
                if (osInfo.ServicePack != "")
                {
                    //Display Service Pack (if any) 
                    osFriendVersion += " " + osInfo.ServicePack;
                }
                // Example: version 6.1 with ServicePack "Service Pack 1" on an AMD64 machine gives
                // "Windows 7 Service Pack 1 64-bit".
                osFriendVersion += " " + getOSArchitecture().ToString() + "-bit";
            }

            return osFriendVersion;
        }

        /// <summary>
        /// Returns a comparable number for NT-based systems. The values 3, 4, 5 and 5.1 follow
        /// kernel numbering, where every 5.x after 5.0 is 5.1. The 6.x family maps to release
        /// numbers 6, 7, 8 and 8.1, so Vista is 6 and Windows 7 is 7.
        /// </summary>
        public static double getDoubleOsVersion()
        {
            OperatingSystem osInfo = System.Environment.OSVersion;
            Version osVersion = osInfo.Version;
            //if OS is Windows 9x
            double result = -1;
            if (osInfo.Platform == PlatformID.Win32Windows)
            {
                return result;
            }

            //if OS is Windows NT or later
            else if (osInfo.Platform == PlatformID.Win32NT)
            {
                switch (osVersion.Major)
                {
                    case 3:
                        return 3;
                    case 4:
                        return 4;
                    case 5:
                        if (osVersion.Minor == 0)
                            return 5;
                        else
                            return 5.1;
                    case 6:
                        if (osVersion.Minor == 0)
                            return 6;
                        else if (osVersion.Minor == 1)
                            return 7;
                        else if (osVersion.Minor == 2)
                            return 8;
                        else
                            return 8.1;
                }
            }

            // Reached for platforms other than Win32Windows and Win32NT, and for NT majors outside
            // 3 to 6, so those callers also get -1.
            return result;
        }
        
    }



}
