/*
 * Splits the current thread's UI culture name, read at each call, into lowercase language and
 * region parts, with two exceptions. Example: "en-US" gives en-US, en and us; "nb-NO" has its
 * parts swapped, giving no-nb, no and nb; "zh-HK" becomes zh-tw, zh and tw. The invariant culture,
 * whose name is empty, gives three empty strings.
 */
using System;
using System.Globalization;
using System.Threading;

namespace FenleRix.Util
{
	public static class CultureHelper
	{
		public static CultureObject GetCultureObject()
		{
			return new CultureObject();
		}
	}

	public class CultureObject
	{
		public string FullNameCode
		{
			get;
			private set;
		}
		public string LanguageCode
		{
			get;
			private set;
		}
		public string CultureCode
		{
			get;
			private set;
		}

		public CultureObject()
		{
			CultureInfo uiCultInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
			string[] cultNameArr = uiCultInfo.Name.Split('-');
			this.FullNameCode = uiCultInfo.Name;
			this.LanguageCode = cultNameArr[0].ToLowerInvariant();
			// For a three-part name such as "zh-Hant-TW", only the second part is kept, here
			// "hant".
			this.CultureCode = cultNameArr.Length > 1 ? cultNameArr[1].ToLowerInvariant() : string.Empty;
			if (this.LanguageCode.Equals("nb") || this.LanguageCode.Equals("nn"))
			{
				this.FullNameCode = string.Format("{0}-{1}", this.CultureCode, this.LanguageCode);
				string tmp = this.LanguageCode;
				this.LanguageCode = this.CultureCode;
				this.CultureCode = tmp;
			}
			else if (this.LanguageCode.Equals("zh") && this.CultureCode.Equals("hk"))
			{
				this.CultureCode = "tw";
				this.FullNameCode = string.Format("{0}-{1}", this.LanguageCode, this.CultureCode);
			}
		}
	}
}
