/*
 * Opens a button's link with the system's default handler and shows any launch error in a message
 * box.
 */
using System;
using System.Diagnostics;

using System.Windows;
using System.Windows.Controls;


namespace FenleRix.Util
{
	public static class HyperlinkButtonClickHelper
	{
		public static void ProcessClick(object sender)
		{
			Button btn = sender as Button;
			if (btn == null)
			{
				return;
			}
			// Content wins when its text starts with "http"; otherwise Tag is used, so a button
			// can show a label and keep its URL in Tag.
			string url = btn.Content.ToString().StartsWith("http") ? btn.Content.ToString() : btn.Tag.ToString();
			try
			{
				Process.Start(url);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
