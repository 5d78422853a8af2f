/*
 * Hosts the settings view for one keyboard device. The constructor merges culture-specific strings
 * into the control's resources and builds a DeviceViewModel for the given id. The Loaded handler
 * copies Fn-inversion and disabled-key parameters from the model into dependency properties that
 * the markup binds to. User edits go the other way: checkbox handlers write parameter values back
 * into the model's feature list, serialize the device through DeviceFactory and send the change
 * through TaihoCore. Key remapping uses a shade-and-overlay mode, in which one ZoomButton is
 * active and a KeyHandlerOptionsControl sits above the disabled keys until the shade is clicked.
 * The ICoreUI parent supplies chrome, modals, navigation and status icons, and calls back in
 * through the IDeviceUI members.
 */
namespace FenleRix.Views 
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using System.Windows.Media.Imaging;
	using System.Windows.Threading;
	using FenleRix.Controls;
	using FenleRix.IPC;
	using FenleRix.IPC.Message;
	using FenleRix.IPC.Message.CheckSoftwareUpdate;
	using FenleRix.Models;
	using FenleRix.Models.Common.StringDictionary;
	using FenleRix.Models.Device;
	using FenleRix.Models.Device.Features;
	using FenleRix.Models.Device.VideoInfo;
	using FenleRix.Util;
	
	public partial class DeviceView : UserControl, IDeviceUI
	{
		/// <summary>
		/// Feature ids matched against Feature.FeatureId in the device model. The same values are
		/// passed to TaihoCore and to the key option and pointer controls.
		/// </summary>
		private const ushort FEATURE_REPROG_KEYS = 0x1B04;
		private const ushort FEATURE_FN_INVERSION = 0x40A2;
		private const ushort FEATURE_DISABLE_KEYS = 0x4521;

		#region Dependency Properties
		
		/// <summary>
		/// Registered with DeviceView as owner so the markup, whose DataContext is this control,
		/// can bind to them. The defaults apply until code below or a binding overwrites them:
		/// notifications and auto-update on, no key disabled, Fn inversion not off, and empty
		/// version strings.
		/// </summary>
		public static readonly DependencyProperty PointClickOptionsProperty = DependencyProperty.Register("PointClickOptions", typeof(ObservableCollection<IGestureOption>), typeof(DeviceView));
	  public static readonly DependencyProperty GestureOptionsProperty = DependencyProperty.Register("GestureOptions", typeof(ObservableCollection<IGestureOption>), typeof(DeviceView));
	  public static readonly DependencyProperty IsFnInversionOffProperty = DependencyProperty.Register("IsFnInversionOff", typeof(bool), typeof(DeviceView), new PropertyMetadata(false));
		public static readonly DependencyProperty IsNotifyLockEnabledProperty = DependencyProperty.Register("IsNotifyLockEnabled", typeof(bool), typeof(DeviceView), new PropertyMetadata(true));
		public static readonly DependencyProperty IsNotifyBatteryEnabledProperty = DependencyProperty.Register("IsNotifyBatteryEnabled", typeof(bool), typeof(DeviceView), new PropertyMetadata(true));
		public static readonly DependencyProperty IsAutoUpdateEnabledProperty = DependencyProperty.Register("IsAutoUpdateEnabled", typeof(bool), typeof(DeviceView), new PropertyMetadata(true));
		public static readonly DependencyProperty IsKeyCapsDisabledProperty = DependencyProperty.Register("IsKeyCapsDisabled", typeof(bool), typeof(DeviceView), new PropertyMetadata(false));
		public static readonly DependencyProperty IsKeyScrollDisabledProperty = DependencyProperty.Register("IsKeyScrollDisabled", typeof(bool), typeof(DeviceView), new PropertyMetadata(false));
		public static readonly DependencyProperty IsKeyInsertDisabledProperty = DependencyProperty.Register("IsKeyInsertDisabled", typeof(bool), typeof(DeviceView), new PropertyMetadata(false));
		public static readonly DependencyProperty IsKeyWinDisabledProperty = DependencyProperty.Register("IsKeyWinDisabled", typeof(bool), typeof(DeviceView), new PropertyMetadata(false));
		public static readonly DependencyProperty SoftwareVersionProperty = DependencyProperty.Register("SoftwareVersion", typeof(string), typeof(DeviceView), new PropertyMetadata(string.Empty));
		public static readonly DependencyProperty FirmwareVersionProperty = DependencyProperty.Register("FirmwareVersion", typeof(string), typeof(DeviceView), new PropertyMetadata(string.Empty));
		
		#endregion Dependency Properties

		/// <summary>
		/// Stays true until FadeIn first runs. AddedToView checks it so the first fade-in comes
		/// only from the Loaded path, and later showings replay FadeIn directly.
		/// </summary>
		private bool _firstRender = true;
		private ushort _deviceId;
		private FenleRix.Models.DeviceViewModel _viewModel;
		private KeyHandlerOptionsControl _keyOpts;
		private KeyFunctionPointerControl _keyPointer;
		private ZoomButton _activeKey;
		/// <summary>
		/// Set to Manual by ManualUpdateStarted and reset to None when the user declines the
		/// interactive update modal. SoftwareUpdates and ReturnFromModal act only while it is
		/// Manual.
		/// </summary>
		private UpdateTypes _curUpdateType;
		private ICoreUI _mwParent;
	
		public ushort DeviceId
		{
			get { return _deviceId; }
		}
		
		public BitmapImage DeviceImage
		{
			get
			{
				// Builds a new BitmapImage on every read from Keyboard.png in this assembly.
				// OnLoad caching decodes the image during EndInit, and IgnoreImageCache forces a
				// fresh decode. If initialization throws, the exception is caught and the image
				// object is returned as it stands.
				BitmapImage image = new BitmapImage();
				string asmName = this.GetType().Assembly.GetName().Name;
				string uri = string.Format("pack://application:,,,/{0};component/Resources/Images/Keyboard.png", asmName);
				try
				{
					image.BeginInit();
					image.CacheOption = BitmapCacheOption.OnLoad;
					image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
					image.UriSource = new Uri(uri);
					image.EndInit();
				}
				catch (Exception)
				{ }

				return image;
			}
		}
		
		public ImageBrush DeviceImageBrush
		{
			get
			{
				// Wraps a fresh DeviceImage, so each read decodes the bitmap again. Uniform
				// stretch keeps the aspect ratio, centered in whatever area the brush fills.
				ImageBrush imgBx = new ImageBrush();
				imgBx.ImageSource = DeviceImage;
				imgBx.Stretch = Stretch.Uniform;
				imgBx.AlignmentX = AlignmentX.Center;
				imgBx.AlignmentY = AlignmentY.Center;
				return imgBx;
			}
		}
		
		/// <summary>
		/// Fixed layout values for the keyboard picture. They are constants and do not depend on
		/// the loaded bitmap's pixel size.
		/// </summary>
		public Point DeviceImagePoint
		{
			get { return new Point(25, 134); }
		}

		public Size DeviceImageSize
		{
			get { return new Size(950, 327); }
		}
		
		public DeviceViewModel DeviceModel
		{
			get { return _viewModel; }
			protected set { _viewModel = value; }
		}

		public UserControl Actual
		{
			get { return this; }
		}

		public ICoreUI CoreWindow
		{
			get { return _mwParent; }
		}

		public ObservableCollection<IGestureOption> PointClickOptions
		{
			get { return (ObservableCollection<IGestureOption>)GetValue(PointClickOptionsProperty); }
			set { SetValue(PointClickOptionsProperty, value); }
		}

		public ObservableCollection<IGestureOption> GestureOptions
		{
			get { return (ObservableCollection<IGestureOption>)GetValue(GestureOptionsProperty); }
			set { SetValue(GestureOptionsProperty, value); }
		}

		public bool IsFnInversionOff
		{
			get { return (bool)GetValue(IsFnInversionOffProperty); }
			set { SetValue(IsFnInversionOffProperty, value); }
		}

		public bool IsNotifyLockEnabled
		{
			get { return (bool)GetValue(IsNotifyLockEnabledProperty); }
			set { SetValue(IsNotifyLockEnabledProperty, value); }
		}

		public bool IsNotifyBatteryEnabled
		{
			get { return (bool)GetValue(IsNotifyBatteryEnabledProperty); }
			set { SetValue(IsNotifyBatteryEnabledProperty, value); }
		}

		public bool IsAutoUpdateEnabled
		{
			get { return (bool)GetValue(IsAutoUpdateEnabledProperty); }
			set { SetValue(IsAutoUpdateEnabledProperty, value); }
		}

		public bool IsKeyCapsDisabled
		{
			get { return (bool)GetValue(IsKeyCapsDisabledProperty); }
			set { SetValue(IsKeyCapsDisabledProperty, value); }
		}

		public bool IsKeyScrollDisabled
		{
			get { return (bool)GetValue(IsKeyScrollDisabledProperty); }
			set { SetValue(IsKeyScrollDisabledProperty, value); }
		}

		public bool IsKeyInsertDisabled
		{
			get { return (bool)GetValue(IsKeyInsertDisabledProperty); }
			set { SetValue(IsKeyInsertDisabledProperty, value); }
		}

		public bool IsKeyWinDisabled
		{
			get { return (bool)GetValue(IsKeyWinDisabledProperty); }
			set { SetValue(IsKeyWinDisabledProperty, value); }
		}

		public string SoftwareVersion
		{
			get { return (string)GetValue(SoftwareVersionProperty); }
			set { SetValue(SoftwareVersionProperty, value); }
		}

		public string FirmwareVersion
		{
			get { return (string)GetValue(FirmwareVersionProperty); }
			set { SetValue(FirmwareVersionProperty, value); }
		}

		public DeviceView()
		{
			this.InitializeComponent();
			
			//manage language
			this.DataContext = this;
      
			// The Loaded handler reads the feature parameters from the model, so it needs the
			// model that the two-argument constructor sets after this one returns.
			this.AddHandler(FrameworkElement.LoadedEvent,	new RoutedEventHandler(DeviceView_Loaded));
      
      // A culture name such as "fr-CA" splits into the short culture "fr". The invariant culture
      // has an empty name, which gives an empty short culture.
      CultureInfo currCultureInfo = Thread.CurrentThread.CurrentCulture;
      string resCulture = currCultureInfo.Name;

      string[] cultureParts = resCulture.Split(new char[] { '-' });
      string shortCulture = cultureParts[0].ToLowerInvariant();
      string regionCulture = cultureParts.Length > 1 ? cultureParts[1].ToLowerInvariant() : string.Empty;
      
      StringDictionary controlStrings = null;
      
      Stream controlStringsStream = null;
      // Strings are tried from most to least specific: the full culture name
      // (FenleRix.Resources.Strings.fr-CA.Strings.xml), then the language part (fr), then en.
      // GetManifestResourceStream returns null for a missing name, so the null checks below carry
      // out this fallback.
      try
      {
        controlStringsStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("FenleRix.Resources.Strings.{0}.Strings.xml", currCultureInfo.Name));
      }
      catch (Exception)
      {
        try
        {
          controlStringsStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("FenleRix.Resources.Strings.{0}.Strings.xml", shortCulture));
        }
        catch (Exception)
        {
          controlStringsStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("FenleRix.Resources.Strings.en.Strings.xml");
        }
      }
      if (controlStringsStream == null)
      {
        controlStringsStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("FenleRix.Resources.Strings.{0}.Strings.xml", shortCulture));
      }
      if (controlStringsStream == null)
      {
        controlStringsStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("FenleRix.Resources.Strings.en.Strings.xml");
      }
      
      // If even the English resource is missing, no dictionary is merged, and TryFindResource
      // returns null for these keys.
      if (controlStringsStream != null)
      {
        controlStrings = ModelFactory<StringDictionary>.CreateModel(controlStringsStream);
      }
      if (controlStrings != null)
      {
      	// Each element becomes a resource keyed by its Key, so lookups such as "URL:Device" or
      	// "Modal:InteractiveUpdates" resolve to the localized text. ResourceDictionary.Add throws
      	// on a duplicate key, so the XML must not repeat one.
      	ResourceDictionary rd = new ResourceDictionary();
        foreach (StringDictionaryElement stringElem in controlStrings.Strings)
        {
          rd.Add(stringElem.Key, stringElem.Text);
        }
        this.Resources.MergedDictionaries.Add(rd);
      }
		}
		
		/// <summary>
		/// Chains to the parameterless constructor so the strings are merged before the model is
		/// built. The globals control gets the core window, and the software info control gets both
		/// the core window and this view, before anything is shown.
		/// </summary>
		public DeviceView(ICoreUI parent, ushort devId)
		: this()
		{
			_mwParent = parent;
			_deviceId = devId;
			_viewModel = new DeviceViewModel(_deviceId);
			DeviceName.Text = _viewModel.DeviceName;
			DeviceGlobalsControl.SetCoreUI(DeviceGlobalsCtl, parent);
			SoftwareInfoControl.SetCoreUI(SoftwareInfoCtl, parent);
			SoftwareInfoControl.SetDeviceUI(SoftwareInfoCtl, this);
			// The model is in; MainWindow keeps this view as the device's instance once this
			// constructor returns, so the load is reported after that.
			this.Dispatcher.BeginInvoke(new Action(() => _mwParent.DeviceFullLoadComplete(_deviceId)));
		}

		/// <summary>
		/// Syncs the bound checkboxes from the model and shows a placeholder firmware line until
		/// FirmwareChanged supplies the version. FadeIn is then queued at Loaded priority so it
		/// runs after the pending layout.
		/// </summary>
		private void DeviceView_Loaded(object sender, RoutedEventArgs e)
		{
			ResetFnInversion();
			ResetDisabledKeys();
			FirmwareVersion = this.TryFindResource("More:FirmwareVersion") + " Querying...";
			this.Dispatcher.BeginInvoke(
				DispatcherPriority.Loaded,
				new Action(FadeIn));
		}
		
		private void FadeIn()
		{
			// The URL root comes from the core window's resources, while the page paths come from
			// this view's merged strings. When the root is missing, the links are left unchanged.
			var root = CoreWindow.Actual.TryFindResource("UrlBase") as string;
			if (root != null)
			{
				var urlPath = this.TryFindResource("URL:Device") as string;
				DeviceBrowserButton.Content = root + urlPath;
				ConnectivityCtl.SetUnifyingUrl(root + this.TryFindResource("URL:Unifying"));
				SoftwareInfoCtl.SetSupportUrl(root + this.TryFindResource("URL:Support"));
			}
			// A missing storyboard skips the animation, but the first render is still marked done.
			Storyboard animateIn = PresentationGrid.TryFindResource("FadeInStoryboard") as Storyboard;
			if (animateIn != null)
			{
				animateIn.Begin();
			}
			_firstRender = false;
		}
		
		/// <summary>
		/// Scans every feature with the Fn-inversion id and sets IsFnInversionOff from its
		/// fnInversionState parameter: "1" gives false and any other value gives true. With no such
		/// feature or parameter, the property keeps its current value.
		/// </summary>
		private void ResetFnInversion()
		{
			foreach (Feature feature in DeviceModel.Device.Features)
			{
				if (FEATURE_FN_INVERSION == feature.FeatureId)
				{
					foreach (Parameter parameter in feature.Parameters)
					{
						if (parameter.Name.Equals("fnInversionState"))
						{
							IsFnInversionOff = !parameter.Value.Equals("1");
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Maps the disable-keys parameters by name onto the four bound flags, each true only when
		/// the value is exactly "1". Other names are ignored, and a flag with no matching parameter
		/// keeps its value.
		/// </summary>
		private void ResetDisabledKeys()
		{
			foreach (Feature feature in DeviceModel.Device.Features)
			{
				if (FEATURE_DISABLE_KEYS == feature.FeatureId)
				{
					foreach (Parameter parameter in feature.Parameters)
					{
						if (parameter.Name.Equals("winKey"))
						{
							IsKeyWinDisabled = parameter.Value.Equals("1");
						}
						else if (parameter.Name.Equals("insertKey"))
						{
							IsKeyInsertDisabled = parameter.Value.Equals("1");
						}
						else if (parameter.Name.Equals("scrollLockKey"))
						{
							IsKeyScrollDisabled = parameter.Value.Equals("1");
						}
						else if (parameter.Name.Equals("capsLockKey"))
						{
							IsKeyCapsDisabled = parameter.Value.Equals("1");
						}
					}
				}
			}
		}
		
		// Show the Your Devices button if more than one device is online, hide it if none is
		// Allow user to switch between available devices
		private void CheckDeviceButtonState()
		{
			// With two or more entries in the device status collection and the button not visible,
			// the button's fade-in is queued. With fewer than two and the button visible, its
			// fade-out is queued. Both run at ContextIdle, after pending higher-priority work. In
			// any other case nothing changes.
			if (!(CoreWindow.Actual.DeviceStatusCollection.Count < 2) && (Visibility.Visible != YourDevicesButton.Visibility))
      {
        Dispatcher.BeginInvoke(
        DispatcherPriority.ContextIdle,
        new Action(() => 
        {
          Storyboard showDevButton = YourDevicesButton.TryFindResource("FadeInStoryboard") as Storyboard;
								if (showDevButton != null)
								{
									showDevButton.Begin();
								}
							}));
						}else if (CoreWindow.Actual.DeviceStatusCollection.Count < 2 && (Visibility.Visible == YourDevicesButton.Visibility))
						{
							Dispatcher.BeginInvoke(
							DispatcherPriority.ContextIdle,
							new Action(() =>
							{
								Storyboard hideDevButton = YourDevicesButton.TryFindResource("FadeOutStoryboard") as Storyboard;
								if (hideDevButton != null)
								{
									hideDevButton.Begin();
								}
							}));
						}
					}
		
		/// <summary>
		/// Storyboard completion handler: once the fade-out ends, the core window hides the view.
		/// </summary>
		private void FadeOut_Completed(object sender, EventArgs e)
		{
			CoreWindow.HideDeviceView();
		}
		
		public void SetDeviceModel(DeviceViewModel model)
		{ }

		public void SetVideoInfo(VideoInfo vInfo)
		{ }
		
		/// <summary>
		/// Called when the core window shows this view. The first showing fades in through the
		/// Loaded handler and later ones replay FadeIn here. The Your Devices button state is
		/// refreshed in both cases.
		/// </summary>
		public void AddedToView()
		{
			if (!_firstRender)
			{
				FadeIn();
			}
			CheckDeviceButtonState();
		}

		public void RemovedFromView()
		{ }

		public void EnableAreas()
		{ }

		public void DisableAreas()
		{ }

		/// <summary>
		/// Disables the tab control while the core window shows the modal. ReturnFromModal
		/// re-enables it, so each ShowModal pairs with a return.
		/// </summary>
		public void ShowModal(ModalTypes type, string message)
		{
			DeviceTabControl.IsEnabled = false;
			CoreWindow.ShowModal(type, message);
		}

		/// <summary>
		/// Only an interactive-updates modal during a manual update does more than re-enable the
		/// tabs. Continue asks TaihoCore to install pending updates and leaves the state at Manual.
		/// Any other button resets it to None, so later update results are ignored.
		/// </summary>
		public void ReturnFromModal(ModalTypes type, ButtonTypes button)
		{
			DeviceTabControl.IsEnabled = true;
			if (ModalTypes.InteractiveUpdates == type && UpdateTypes.Manual == _curUpdateType)
			{
				if (button == ButtonTypes.Continue)
				{
					TaihoCore.SendInstallPendingUpdates();
				}
				else
				{
					_curUpdateType = UpdateTypes.None;
				}
			}
		}
		
		/// <summary>
		/// Swaps in the default device, persists it and sends the restore to TaihoCore. The bound
		/// flags and child controls are reset after the swap; done earlier, they would reflect the
		/// old settings.
		/// </summary>
		public void RestoreDefaults()
		{
			DeviceModel.Device = DeviceModel.DefaultDevice;
			DeviceFactory.SerializeDevice(DeviceModel.Device);
			TaihoCore.SendRestoreDefaults(DeviceId);
			ResetFnInversion();
			ResetDisabledKeys();
			DeviceGlobalsCtl.Reset();
			SoftwareInfoCtl.Reset();
		}
		
		/// <summary>
		/// Passes on keys captured elsewhere only while a key options overlay is open; otherwise
		/// they are dropped.
		/// </summary>
		public void ExternalKeyFeeder(Int32 vkCode, bool shift, bool control, bool alt, bool win)
		{
			if (null != _keyOpts)
			{
				_keyOpts.ExternalKeyFeeder(vkCode, shift, control, alt, win);
			}
		}
		
		/// <summary>
		/// Escape closes the More layer if its shade is visible, and otherwise closes an open key
		/// overlay. The close handlers get null event args, which KeyboardTabShade_MouseDown checks
		/// for. Other keys, or Escape with nothing open, come back unhandled.
		/// </summary>
		public KeyEventArgs ExternalKeyDown(KeyEventArgs e)
		{
			if (Visibility.Visible == MoreShade.Visibility)
			{
				if (Key.Escape == e.Key)
				{
					MoreLayerClose_Click(this, null);
					e.Handled = true;
				}
			}
			else if (null != _activeKey)
			{
				if (Key.Escape == e.Key)
				{
					KeyboardTabShade_MouseDown(this, null);
					e.Handled = true;
				}
			}
			return e;
		}
		
		public void ManualUpdateStarted()
		{
			_curUpdateType = UpdateTypes.Manual;
		}
		
		public void UpdateVideoPlayback()
		{ }

		public void StopVideo()
      { }

		#region Events

		// Tab control /////////////////////////////////////////////////////////
		
    private void DeviceTab_Changed(object sender, SelectionChangedEventArgs e)
		{
      // Closes an open key overlay through the shade handler, but only when the event came from a
      // TabControl. SelectionChanged bubbles up from other selectors inside the tab, and those
      // must not close the overlay.
      if (null != _keyOpts)
      {
      	if (e.Source is TabControl)
				{
					KeyboardTabShade_MouseDown(sender, null); // this will clean up the keyOpts object
				}
        return;
      }
		}

		// Keyboard Tab - Press key | Edit Mode ////////////////////////////////

		private void Key_Click(object sender, RoutedEventArgs e)
		{
			// A click while a key is already active acts as a close, so a second overlay is never
			// opened on top of the first.
			if (null != _activeKey)
			{
				// Pretend your clicked the shield to take care of removing the childen
				KeyboardTabShade_MouseDown(sender, null);
				return;
			}
			// disable keys
			foreach (UIElement child in KeyboardTabContent.Children)
			{
				// Every existing child is disabled first. The active key is enabled again
				// afterwards so it stays clickable and can close the overlay.
				child.IsEnabled = false;
			}

			// show options
			_keyOpts = new KeyHandlerOptionsControl(this, (FrameworkElement)sender, FEATURE_REPROG_KEYS);
			// Z-index 150 puts the options above the keys and below the hover pointer, which uses
			// 200.
			Panel.SetZIndex(_keyOpts, 150);
			_activeKey = (ZoomButton)sender;
			_activeKey.IsChecked = true;
			_activeKey.IsEnabled = true;

			KeyboardTabContent.Children.Add(_keyOpts);

			// drop the shade
			KeyboardTabShade.IsEnabled = true;
			KeyboardTabShade.Visibility = Visibility.Visible;
		}

		private void KeyboardTabShade_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Closing keeps this order: save the options while still attached, remove them,
			// release the active key, clean up, then enable every remaining child. With no open
			// overlay, only the event is marked handled. The event is null when the handler is
			// called from code.
			if (null != _keyOpts)
			{
				_keyOpts.Save();
				// hide shade
				KeyboardTabShade.Visibility = Visibility.Hidden;

				// hide options
				KeyboardTabContent.Children.Remove(_keyOpts);
				_activeKey.IsChecked = false;
				_activeKey = null;
				_keyOpts.CleanUp();
				_keyOpts = null;
				// enable keys
				foreach (UIElement child in KeyboardTabContent.Children)
				{
					child.IsEnabled = true;
				}
			}
			if (null != e)
			{
				e.Handled = true;
			}
		}
		
		private void ZoomButton_MouseEnter(object sender, MouseEventArgs e)
		{
			// Each hover creates a pointer control for the hovered key, and MouseLeave removes and
			// cleans it up. _keyPointer holds only one control, so enter and leave are expected to
			// alternate.
			_keyPointer = new KeyFunctionPointerControl(this, (FrameworkElement)sender, FEATURE_REPROG_KEYS);
			Panel.SetZIndex(_keyPointer, 200);
			KeyboardTabContent.Children.Add(_keyPointer);
		}

		private void ZoomButton_MouseLeave(object sender, MouseEventArgs e)
		{
			KeyboardTabContent.Children.Remove(_keyPointer);
			_keyPointer.CleanUp();
			_keyPointer = null;
		}
		
		// More Pane ///////////////////////////////////////////////////////////
		
		private void MoreButton_Click(object sender, RoutedEventArgs e)
		{
			// Requests a fresh firmware version, which arrives later through FirmwareChanged. The
			// main chrome stays lowered until MoreLayerClose_Click raises it.
			TaihoCore.SendDeviceFirmwareVersionQuery(DeviceId);
			MoreShade.Visibility = Visibility.Visible;
			MoreLayer.Visibility = Visibility.Visible;
			CoreWindow.LowerMainChrome();
		}

		private void MoreLayerClose_Click(object sender, RoutedEventArgs e)
		{
			CoreWindow.RaiseMainChrome();
			MoreShade.Visibility = Visibility.Hidden;
			MoreLayer.Visibility = Visibility.Hidden;
			// Resets the More pane to its first tab for the next opening.
			MoreTabControl.SelectedIndex = 0;
		}

		private void RestoreButton_Click(object sender, RoutedEventArgs e)
		{
			// Only shows the warning modal; ShowModal also disables the device tabs.
			ShowModal(ModalTypes.RestoreDefaults, this.TryFindResource("Modal:RestoreDefaultsWarning") as string);
		}
		
		private void FnInversion_Checked(object sender, RoutedEventArgs e)
		{
			var checkBox = sender as CheckBox;
			if (null == checkBox)
			{
				return;
			}
			foreach (Feature feature in DeviceModel.Device.Features)
			{
				if (FEATURE_FN_INVERSION == feature.FeatureId)
				{
					foreach (Parameter parameter in feature.Parameters)
					{
						if (parameter.Name.Equals("fnInversionState"))
						{
							// Stores the inverse of the checkbox: checked stores "0", and
							// unchecked or indeterminate stores "1". This matches
							// ResetFnInversion, where "1" gives IsFnInversionOff false.
							parameter.Value = !checkBox.IsChecked.HasValue || !checkBox.IsChecked.Value ? "1" : "0";
						}
					}
				}
			}
			// The device is serialized and the change sent even if no matching parameter was
			// found. The value argument is 0 for this feature.
			DeviceFactory.SerializeDevice(DeviceModel.Device);
			TaihoCore.SendFeatureSettingsChange(DeviceId, FEATURE_FN_INVERSION, 0);
		}

		private void DisableKey_Changed(object sender, RoutedEventArgs e)
		{
			var checkBox = sender as CheckBox;
			if (null != checkBox)
			{
				// The Tag holds the parameter name (winKey, insertKey, scrollLockKey or
				// capsLockKey, as read in ResetDisabledKeys), so one handler serves all four keys.
				// The matched parameter gets "1" when checked and "0" otherwise, then is saved and
				// sent as 1 or 0.
				var tag = checkBox.Tag.ToString();
				var v = checkBox.IsChecked.Value ? "1" : "0";
				foreach (Feature feature in DeviceModel.Device.Features)
				{
					if (FEATURE_DISABLE_KEYS == feature.FeatureId)
					{
						foreach (Parameter parameter in feature.Parameters)
						{
							if (parameter.Name.Equals(tag))
							{
								parameter.Value = v;
								DeviceFactory.SerializeDevice(DeviceModel.Device);
								TaihoCore.SendFeatureSettingsChange(DeviceId, FEATURE_DISABLE_KEYS, (ushort)(checkBox.IsChecked.Value ? 1 : 0));
							}
						}
					}
				}
			}
		}
		
		private void YourDevicesButton_Click(object sender, RoutedEventArgs e)
		{
			// The fade-out starts and the device list is requested at once, without waiting for
			// the animation to finish.
			Storyboard animateOut = PresentationGrid.TryFindResource("FadeOutStoryboard") as Storyboard;
			if (animateOut != null)
			{
				animateOut.Begin();
			}
			CoreWindow.ShowDeviceListView();
		}
		
		private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
		{
			HyperlinkButtonClickHelper.ProcessClick(sender);
		}
		
		#endregion Events
		
		#region IDeviceSpecificUI

		public void ConnectivityChanged(ConnectivityStatusChangedEventArgs e)
		{
			// The core window derives the status icon and tooltip from the event, so every device
			// view renders them the same way.
			ConnectStatus.Background = CoreWindow.Actual.GetConnectivityIconBrush(e);
			ConnectStatusTooltip.Content = CoreWindow.Actual.GetConnectivityIconTooltip(e);
		}

		public void BatteryChanged(BatteryStatusChangedEventArgs e)
		{
			BatteryStatus.Background = CoreWindow.Actual.GetBatteryIconBrush(e);
			BatteryStatusTooltip.Content = CoreWindow.Actual.GetBatteryIconTooltip(e);
		}
		
		public void FirmwareChanged(FirmwareVersionChangedEventArgs e)
		{
			// Replaces the placeholder set in DeviceView_Loaded with the localized label plus the
			// reported version.
			FirmwareVersion = this.TryFindResource("More:FirmwareVersion") + " " + e.Version;
		}
		
		public void DeviceArrived(DeviceArrivedEventArgs e)
		{
			// A device arriving while the More layer is open triggers a new firmware query, so the
			// shown version stays current.
			if (Visibility.Visible == MoreLayer.Visibility)
			{
				TaihoCore.SendDeviceFirmwareVersionQuery(DeviceId);
			}
			CheckDeviceButtonState();
		}

		public void DeviceDeparted(DeviceDepartedEventArgs e)
		{
			CheckDeviceButtonState();
		}

		public void SoftwareUpdates(SoftwareUpdateResultsEventArgs e)
		{
			// Results are ignored unless a manual update is in progress. A ReadyForInstallation
			// result for anything other than device firmware or Unifying opens the interactive
			// modal. NoUpdateAvailable and DownloadFailure show in the medium font brush and other
			// results in teal. The text is looked up as "UpdateStatus:" plus the enum name, e.g.
			// "UpdateStatus:NoUpdateAvailable".
			if (UpdateTypes.Manual == _curUpdateType)
			{
				if (e.SwId != SoftwareId.DeviceFirmware && e.SwId != SoftwareId.Unifying && SoftwareUpdateResult.ReadyForInstallation == e.Result)
				{
					ShowModal(ModalTypes.InteractiveUpdates, this.TryFindResource("Modal:InteractiveUpdates") as string);
				}

				var brushName = (SoftwareUpdateResult.NoUpdateAvailable == e.Result) || (SoftwareUpdateResult.DownloadFailure == e.Result) ? "TaihoMediumFontBrush" : "TealHighlightBrush";
				SoftwareInfoCtl.UpdateStatusForeground = this.TryFindResource(brushName) as SolidColorBrush;
				SoftwareInfoCtl.UpdateStatusText = this.TryFindResource("UpdateStatus:" + e.Result.ToString()) as string;
			}
		}

		#endregion IDeviceSpecificUI

		#region PopupPlacements

		public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignTop(Size popupSize, Size targetSize, Point offset)
		{
			// Returns one placement: right edges aligned and the popup's bottom 6 units above the
			// target's top. A 200x50 popup on a 120x30 target gives (-80, -56).
			CustomPopupPlacement placement = new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, -6.0 - popupSize.Height), PopupPrimaryAxis.Vertical);
			CustomPopupPlacement[] ttplaces = new CustomPopupPlacement[] { placement };
			return ttplaces;
		}
		
		public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
		{
			// Right edges aligned and the popup's top 6 units below the target. A 200-wide popup
			// on a 120x30 target gives (-80, 36).
			CustomPopupPlacement placement = new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, targetSize.Height + 6.0), PopupPrimaryAxis.Vertical);
			CustomPopupPlacement[] ttplaces = new CustomPopupPlacement[] { placement };
			return ttplaces;
		}

		public CustomPopupPlacement[] PopupPlacement_LeftEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
		{
			// Left edge 2 units left of the target and 2 below its bottom, whatever the popup's
			// size. A 30-high target gives (-2, 32).
			CustomPopupPlacement placement = new CustomPopupPlacement(new Point(-2.0, targetSize.Height + 2.0), PopupPrimaryAxis.Vertical);
			CustomPopupPlacement[] ttplaces = new CustomPopupPlacement[] { placement };
			return ttplaces;
		}

		#endregion PopupPlacements
	}
}
