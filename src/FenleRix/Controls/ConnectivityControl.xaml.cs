/*
 * Decides what the pairing button opens. SetUnifyingUrl stores the help URL in the button's Tag,
 * and both click handlers read it: HyperlinkButton_Click passes the button to the shared helper,
 * while UnifyingButton_Click tries the executable under the system settings folder, then the one
 * named in the registry, and only then the help URL.
 */
using System;
using System.IO;
using System.Diagnostics;

using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

using Calbelia;
using FenleRix.Util;
using System.Text;

namespace FenleRix.Controls
{
	public partial class ConnectivityControl : UserControl
	{
		public ConnectivityControl()
		{
			this.InitializeComponent();
		}

		public void SetUnifyingUrl(string fullurl)
		{
			this.UnifyingButton.Tag = fullurl;
		}

		private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
		{
			HyperlinkButtonClickHelper.ProcessClick(sender);
		}

		private void UnifyingButton_Click(object sender, RoutedEventArgs e)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.AppSystemSettings));
			sb.Append("\\Unifying\\DJCUHost.exe");
			if (File.Exists(sb.ToString()))
			{
				Process.Start(sb.ToString());
				return;
			}
			var unifyingPath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Calbelia\Unifying", "ExecutablePath", null) as string;
			var unifyingName = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Calbelia\Unifying", "ExecutableName", null) as string;
			// The registry path is joined to the name with no separator added, so it must end in a
			// backslash for the file to be found; if either value is missing, this step is
			// skipped.
			if (unifyingPath != null && unifyingName != null)
			{
				sb = new StringBuilder(unifyingPath);
				sb.Append(unifyingName);
				if (File.Exists(sb.ToString()))
				{
					Process.Start(sb.ToString());
					return;
				}
			}
			// Fall back to the help url
			try
			{
				var fullHelpUrl = this.UnifyingButton.Tag != null ? this.UnifyingButton.Tag as string : "http://www.vendor.example/unifying";
				Process.Start(fullHelpUrl);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
