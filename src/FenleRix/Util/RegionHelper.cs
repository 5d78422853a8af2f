/*
 * The user's home country, as the geographical id that Windows keeps for the user.
 */
using System.Runtime.InteropServices;

namespace FenleRix.Util
{
	public static class RegionHelper
	{
		private const int GEOCLASS_NATION = 16;

		[DllImport("kernel32.dll")]
		private static extern int GetUserGeoID(int geoClass);

		public static int GetUserGeoId()
		{
			return GetUserGeoID(GEOCLASS_NATION);
		}
	}
}
