/*
 * Shows the program version and culture codes, and keeps the auto-update check box in step with
 * the user option held by the attached CoreUI. The control is its own data context, so the check
 * box binds to IsAutoUpdateEnabled. Setting CoreUI, or loading the control, reads the option into
 * that property. Toggling the box writes the option back, saves the options and notifies the core.
 * Cleanup should be called when the control is discarded, to detach the CoreUI change listener.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;

using Calbelia;
using FenleRix.Models.Common;
using FenleRix.Util;
using FenleRix.IPC;

namespace FenleRix.Controls
{
	public partial class SoftwareInfoControl : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// These are attached properties, so a host can set CoreUI and DeviceUI in markup or code;
		/// this control always reads them through GetValue on itself.
		/// </summary>
		public static readonly DependencyProperty CoreUIProperty =
			DependencyProperty.RegisterAttached("CoreUI", typeof(ICoreUI), typeof(SoftwareInfoControl), new PropertyMetadata(null));
		public static readonly DependencyProperty DeviceUIProperty =
			DependencyProperty.RegisterAttached("DeviceUI", typeof(IDeviceUI), typeof(SoftwareInfoControl), new PropertyMetadata(null));

		/// <summary>
		/// Defaults to true, so the box shows checked until a CoreUI supplies the stored option.
		/// </summary>
		public static readonly DependencyProperty IsAutoUpdateEnabledProperty =
			DependencyProperty.Register("IsAutoUpdateEnabled", typeof(bool), typeof(SoftwareInfoControl), new PropertyMetadata(true));

		public static readonly DependencyProperty SoftwareVersionProperty =
			DependencyProperty.Register("SoftwareVersion", typeof(string), typeof(SoftwareInfoControl), new PropertyMetadata(string.Empty));

		public static readonly DependencyProperty UpdateStatusForegroundProperty =
			DependencyProperty.Register("UpdateStatusForeground", typeof(SolidColorBrush), typeof(SoftwareInfoControl), new PropertyMetadata(Brushes.Black));

		public static readonly DependencyProperty UpdateStatusTextProperty =
			DependencyProperty.Register("UpdateStatusText", typeof(string), typeof(SoftwareInfoControl), new PropertyMetadata(string.Empty));

		public static ICoreUI GetCoreUI(DependencyObject obj)
		{
			return (ICoreUI)obj.GetValue(CoreUIProperty);
		}

		public static void SetCoreUI(DependencyObject obj, ICoreUI value)
		{
			obj.SetValue(CoreUIProperty, value);
		}

		public static IDeviceUI GetDeviceUI(DependencyObject obj)
		{
			return (IDeviceUI)obj.GetValue(DeviceUIProperty);
		}

		public static void SetDeviceUI(DependencyObject obj, IDeviceUI value)
		{
			obj.SetValue(DeviceUIProperty, value);
		}

		public bool IsAutoUpdateEnabled
		{
			get
			{
				return (bool)this.GetValue(IsAutoUpdateEnabledProperty);
			}
			set
			{
				this.SetValue(IsAutoUpdateEnabledProperty, value);
			}
		}

		public string SoftwareVersion
		{
			get
			{
				return (string)this.GetValue(SoftwareVersionProperty);
			}
			set
			{
				this.SetValue(SoftwareVersionProperty, value);
			}
		}

		public SolidColorBrush UpdateStatusForeground
		{
			get
			{
				return (SolidColorBrush)this.GetValue(UpdateStatusForegroundProperty);
			}
			set
			{
				this.SetValue(UpdateStatusForegroundProperty, value);
			}
		}

		public string UpdateStatusText
		{
			get
			{
				return (string)this.GetValue(UpdateStatusTextProperty);
			}
			set
			{
				this.SetValue(UpdateStatusTextProperty, value);
			}
		}

		private HashSet<string> _globalInitHash = new HashSet<string>();

		public SoftwareInfoControl()
		{
			// Makes the bindings in the markup resolve against this control's own properties.
			this.DataContext = this;
			this.InitializeComponent();
			// A descriptor listener is used because the property is registered without a change
			// callback; it stays attached until Cleanup removes it.
			var depPropDesc = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(CoreUIProperty, typeof(SoftwareInfoControl));
			depPropDesc.AddValueChanged(this, CoreUIChanged);
			this.AddHandler(SoftwareInfoControl.LoadedEvent, new RoutedEventHandler(SoftwareInfoControl_Loaded));
		}

		void SoftwareInfoControl_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.InstallLocation));
				sb.Append("\\FenleRixMgr.exe");
				// A missing or unreadable file throws, and the empty catch leaves SoftwareVersion
				// at its previous value, which is empty by default.
				FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(sb.ToString());
				// TryFindResource returns null for an absent key, and null concatenates as an
				// empty string, leaving just a space before the version.
				this.SoftwareVersion = this.TryFindResource("More:SoftwareVersion") + " " + fvi.FileVersion;
			}
			catch
			{
			}
			CultureObject cultObj = CultureHelper.GetCultureObject();
			this.DebugRegion.Text = string.Format(
				"Full Name: {0}, Lang: {1}, Cult/Reg: {2}",
				cultObj.FullNameCode,
				cultObj.LanguageCode,
				cultObj.CultureCode);
			this.Reset();
		}

		public void Cleanup()
		{
			var depPropDesc = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(CoreUIProperty, typeof(SoftwareInfoControl));
			depPropDesc.RemoveValueChanged(this, CoreUIChanged);
		}

		public void Reset()
		{
			this.ResetGlobalOptions();
		}

		public void SetSupportUrl(string fullUrl)
		{
			this.SupportButton.Content = fullUrl;
		}

		// MARK: - Events
		void CoreUIChanged(object sender, EventArgs e)
		{
			this.Reset();
		}

		// MARK: - GlobalOptions
		void ResetGlobalOptions()
		{
			var coreUi = this.GetValue(CoreUIProperty) as ICoreUI;
			if (coreUi == null)
			{
				return;
			}
			foreach (FenleRix.Models.Common.Options.UserOption option in coreUi.CoreModel.Options.UserOptions)
			{
				if (option.Name.Equals("automaticCheckForUpdates"))
				{
					// Only the exact text "1" enables the option; any other value, such as "0" or
					// "true", clears the box. A later option with the same name overrides an
					// earlier one.
					this.IsAutoUpdateEnabled = option.Value.Equals("1");
				}
			}
		}

		void GlobalOption_Changed(object sender, RoutedEventArgs e)
		{
			var coreUi = this.GetValue(CoreUIProperty) as ICoreUI;
			if (coreUi == null)
			{
				return;
			}
			var chkBox = sender as System.Windows.Controls.CheckBox;
			if (chkBox != null)
			{ // Update the GlobalSetting
				// The check box Tag holds the option name, here automaticCheckForUpdates, so one
				// handler can serve any option check box.
				string tagVal = chkBox.Tag.ToString();
				bool isChecked = chkBox.IsChecked.Value;
				string val = isChecked ? "1" : "0";
				foreach (FenleRix.Models.Common.Options.UserOption option in coreUi.CoreModel.Options.UserOptions)
				{
					// Setting IsAutoUpdateEnabled in ResetGlobalOptions also raises Checked or
					// Unchecked, and this value comparison turns that echo into a no-op. Example:
					// the stored value is "1" and the reset checks the box, so val is "1" and
					// nothing is saved or sent. If the user then unchecks the box, val is "0",
					// which differs, so the option is updated, serialized and broadcast.
					if (option.Name.Equals(tagVal) && !option.Value.Equals(val))
					{
						option.Value = val;
						coreUi.CoreModel.SerializeGlobalOptions();
						TaihoCore.SendGlobalSettingsChange();
					}
				}
			}
		}

		void CheckUpdatesButton_Click(object sender, RoutedEventArgs e)
		{
			// Tells the device UI first, if one is attached, then shows the checking status and
			// asks the core for a full update check; a missing resource leaves the text or brush
			// null.
			var deviceUi = this.GetValue(DeviceUIProperty) as IDeviceUI;
			if (deviceUi != null)
			{
				deviceUi.ManualUpdateStarted();
			}
			this.UpdateStatusText = this.TryFindResource("UpdateStatus:Checking") as string;
			this.UpdateStatusForeground = this.TryFindResource("TealHighlightBrush") as SolidColorBrush;
			TaihoCore.SendFullSoftwareUpdateCheck();
		}

		///<summary>Used the override the hyperlink opening behavior when clicked</summary>
		private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
		{
			HyperlinkButtonClickHelper.ProcessClick(sender);
		}
	}
}
