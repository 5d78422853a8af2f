using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Security.RightsManagement;
using System.Windows.Input;
using Microsoft.Win32;

using FenleRix.Util;
using FenleRix.Models;
using FenleRix.Models.Device;
using FenleRix.Models.Device.VideoInfo;
using FenleRix.Models.Common.StringDictionary;
using FenleRix.Controls;
using FenleRix.IPC;
using FenleRix.IPC.Message;
using CheckSoftwareUpdate = FenleRix.IPC.Message.CheckSoftwareUpdate;

namespace FenleRix
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window, ICoreUI
	{
		private ModalTypes _curModalType = ModalTypes.None;
		private ButtonTypes _lastModalButton;
		private IDeviceUI _loadedDevice = null;
		private bool _firstEnumeration = true;
		private bool? _hasPendingUpdates = null;
		private DispatcherTimer _loadCompleteWaitTimer = null;
		private ushort _devLoadCount = 0;
		private ushort _loadWaitDevId = 0;
		private bool _isIpcAvailable = false;
		private bool _isEnumerating = false;
		private bool _isWindowExpanded = false;
		private bool _isFullLoadComplete = false;
		private AnimCompDelegate _postSpinnerCall = null;
		private Storyboard _modalTransitionIn;
		private Storyboard _modalTransitionOut;
		private CoreViewModel _coreModel;
		private static AutoResetEvent s_event = new AutoResetEvent(false);
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		private static extern uint RegisterWindowMessageW(string lpString);
		private uint _closeWindowMessage = 0;
				
		public ModalTypes CurrentModalType { get { return _curModalType; } }
		public MainWindow Actual { get { return this; } }
		public CoreViewModel CoreModel { get { return _coreModel; } }

		public static readonly DependencyProperty ModalTextProperty = 
			DependencyProperty.Register("ModalText", typeof(string), typeof(MainWindow), new PropertyMetadata(string.Empty, null));
		public string ModalText
		{
			get { return (string)GetValue(ModalTextProperty); }
			set { SetValue(ModalTextProperty, value); }
		}

		public static readonly DependencyProperty DeviceStatusCollectionProperty =
			DependencyProperty.Register("DeviceStatusCollection", typeof(ObservableCollection<DeviceStatus>), typeof(MainWindow), new PropertyMetadata(null, null));
		public ObservableCollection<DeviceStatus> DeviceStatusCollection
		{
			get { return (ObservableCollection<DeviceStatus>)GetValue(DeviceStatusCollectionProperty); }
			set { SetValue(DeviceStatusCollectionProperty, value); }
		}

		public MainWindow()
		{
			InitializeComponent();
			DataContext = this;

			Application.Current.Activated += new EventHandler(Window_Activated);
			Application.Current.Deactivated += new EventHandler(Window_Deactivated);
			
			// Clear the device list collection
			DeviceStatusCollection = new ObservableCollection<DeviceStatus>();
			// Setup event handlers
			this.AddHandler( ConnectivityStatusChangedEvent, new ConnectivityStatusEventHandler(MainWindow_ConnectivityStatusChanged) );
			this.AddHandler( BatteryStatusChangedEvent, new BatteryStatusEventHandler(MainWindow_BatteryStatusChanged) );
			this.AddHandler( FirmwareVersionChangedEvent, new FirmwareVersionEventHandler(MainWindow_FirmwareVersionChanged) );
			this.AddHandler( DeviceArrivedEvent, new DeviceArrivedEventHandler(MainWindow_DeviceArrived ) );
			this.AddHandler( DeviceDepartedEvent, new DeviceDepartedEventHandler(MainWindow_DeviceDeparted));
			this.AddHandler( EnumerateDeviceBeginEvent, new EnumerateDeviceBeginEventHandler( MainWindow_EnumerateDeviceBegin));
			this.AddHandler( EnumerateDeviceEndEvent, new EnumerateDeviceEndEventHandler(MainWindow_EnumerateDeviceEnd));
			this.AddHandler( SoftwareUpdateResultsEvent, new SoftwareUpdateResultsEventHandler(MainWindow_SoftwareUpdateResults));


			this.AddHandler( MainWindow.LoadedEvent, new RoutedEventHandler(MainWindow_Loaded));
			StateChanged += new EventHandler(MainWindow_StateChanged);
			
			// Setup core models
			CultureObject culture = CultureHelper.GetCultureObject();
			_coreModel = new CoreViewModel(
				new string[] { culture.FullNameCode, culture.LanguageCode, "en" });

			// Merge string resources
			StringDictionary stringResources = null;
			StreamResourceInfo localized = null;
			try
			{
				localized = Application.GetResourceStream(new Uri(string.Format("/Resources/Strings/{0}/Strings.xml", culture.FullNameCode), UriKind.Relative));
			}
			catch (Exception)
			{
				try
				{
					localized = Application.GetResourceStream(new Uri(string.Format("/Resources/Strings/{0}/Strings.xml", culture.LanguageCode), UriKind.Relative));
				}
				catch (Exception)
				{
					// This is our backup load, assumes that this is in resources
					localized = Application.GetResourceStream(new Uri("/Resources/Strings/en/Strings.xml", UriKind.Relative));
				}
			}

			if (null != localized)
			{
				stringResources = ModelFactory<StringDictionary>.CreateModel(localized.Stream);
				localized.Stream.Dispose();
			}

			if (null != stringResources)
			{
				ResourceDictionary resDict = new ResourceDictionary();

				foreach (StringDictionaryElement strEl in stringResources.Strings)
				{
					resDict.Add(strEl.Key, strEl.Text);
				}

				Resources.MergedDictionaries.Add(resDict);
			}
		}

		void MainWindow_Loaded(object sender, RoutedEventArgs e)
		{
			WindowState = System.Windows.WindowState.Normal;
			Activate();

			// Spinner is a dx control, will be hosted on a separate thread
			SpinnerLayer.Child = CreateSpinnerOnWorkerThread();

			SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
			AddHandler(Window.PreviewKeyDownEvent, new KeyEventHandler(MainWindow_PreviewKeyDown));

			// Grab the modal scale in and scale out storyboards
			_modalTransitionIn = ModalGrid.TryFindResource("ModalTransitionInStoryboard") as Storyboard;
			_modalTransitionOut = ModalGrid.TryFindResource("ModalTransitionOutStoryboard") as Storyboard;
		}

		private void CheckFullLoadComplete()
		{
			if (_isFullLoadComplete ||
				_devLoadCount >= 1 ||
				_firstEnumeration ||
				_isEnumerating ||
				!(_hasPendingUpdates == false))
			{
				return;
			}

			_isFullLoadComplete = true;

			// Create a timer that will wait a specific amount of time before
			// moving on... just to give things a chance to breath and prevent us
			// from leaving the splash screen up even for a very short period of time
			_loadCompleteWaitTimer = new DispatcherTimer();
			_loadCompleteWaitTimer.Tick += InitialWaitCompleted;
			_loadCompleteWaitTimer.Interval = TimeSpan.FromMilliseconds(600.0d);
			_loadCompleteWaitTimer.Start();
		}

		private void InitialWaitCompleted(object sender, EventArgs e)
		{
			// Clean up
			if (_loadCompleteWaitTimer != null)
			{
				_loadCompleteWaitTimer.Stop();
				_loadCompleteWaitTimer.Tick -= InitialWaitCompleted;
				_loadCompleteWaitTimer = null;
			}

			// We've previously asked the window to collapse it's main view, but didn't show
			// this until after our loading was done, so we'll kickoff the window expansion 
			// animation to run in concert with the spinner fade out
			Storyboard windowExpandStory = null;
			if (DeviceStatusCollection.Count > 0 &&
				!_isWindowExpanded)
			{
				windowExpandStory = PresentationGrid.TryFindResource("ExpandStoryboard") as Storyboard;
				if (windowExpandStory != null)
					windowExpandStory.Begin();

				_isWindowExpanded = true;
			}

			// Now we can fade out the spinner...
			// Start by invoking the other actions that should happen after the fade..
			_postSpinnerCall = new AnimCompDelegate(ShowPostEnumeration);

			// Then start the fade
			Storyboard fadeOut = SpinnerLayer.TryFindResource("FadeOutStoryboard") as Storyboard;
			if (fadeOut != null)
				fadeOut.Begin();
			else
				SpinnerLayer.Visibility = Visibility.Hidden;
		}

		private void SpinnerFadeOut_Completed(object sender, EventArgs e)
		{
			// If there is anything pending to get shown after the spinner fades our (i.e. no devices),
			// then we will show that stuff now
			if (_postSpinnerCall != null)
			{
				_postSpinnerCall();
				_postSpinnerCall = null;
			}
		}

		private void ShowPostEnumeration()
		{
			Storyboard devListFadeIn;

			// If there are no devices, then show the appropriate message
			if (DeviceStatusCollection.Count < 1)
			{
				// Show the no devices view
				devListFadeIn = DeviceListGrid.TryFindResource("FadeInStoryboard") as Storyboard;
				if (devListFadeIn != null)
					devListFadeIn.Begin();
			}

			// If there is a single device, then automatically show that device
			else if (1 == DeviceStatusCollection.Count)
			{
				ShowDevice(DeviceStatusCollection[0].DeviceId);
			}

			// Otherwise, show a device list
			else
			{
				// Hide the no devices message as we're going to have device choices
				NoDevicesPanel.Visibility = Visibility.Hidden;

				// Set the appropriate view
				if (DeviceStatusCollection.Count < 3)
					TwoDeviceSelector.Visibility = Visibility.Visible;
				else if (DeviceStatusCollection.Count < 4)
					ThreeDeviceSelector.Visibility = Visibility.Visible;
				else
					MultiDeviceSelector.Visibility = Visibility.Visible;

				// Fade in the device list
				devListFadeIn = DeviceListGrid.TryFindResource("FadeInStoryboard") as Storyboard;
				if (devListFadeIn != null)
					devListFadeIn.Begin();
			}
		}

		private void ShowPendingUpdateDialog()
		{
			ShowModal(ModalTypes.LaterInstallUpdates, TryFindResource("Modal:InstallUpdates") as string);
		}

		private void LoadDevice(ushort devId)
		{
			// Find the device
			DeviceStatus deviceStatus = null;
			foreach (DeviceStatus cur in DeviceStatusCollection)
			{
				if (cur.DeviceId == devId)
				{
					deviceStatus = cur;
					break;
				}
			}

			// If we already have a device instance, just return. Doing this allows us
			// to experience device reconnections without having to re-instantiate the device UI
			if (deviceStatus.DeviceInstance != null)
				return;

			// Track / mark that we're loading a device
			_devLoadCount++;
			deviceStatus.IsLoading = true;

			// Next, layer in the appropriate device instance...
			// Kickoff our async call to load the device library
			LoadDeviceDelegate loadDeviceDelegate = new LoadDeviceDelegate(LoadDeviceAsync);
			loadDeviceDelegate.BeginInvoke(this, devId, null, null);
		}

        private void LoadDeviceAsync(MainWindow parent, ushort devId)
        {
            Type tInfo = null;

            // Locate the DLL we're looking for and verfiy that it exists
            string codeBase = Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(codeBase);
            string path = Uri.UnescapeDataString(uri.Path);
            StringBuilder prodDevDLL = new StringBuilder(Path.GetDirectoryName(path));
            prodDevDLL.Append(string.Format("\\{0:x}.dll", devId));

            if (File.Exists(prodDevDLL.ToString()))
            {
                try
                {
                    Assembly loadedDevLib = Assembly.Load(string.Format("{0:x}", devId));
                    tInfo = loadedDevLib.GetType("FenleRix.Views.DeviceView");
                }
                catch { }

            }
            else
            {
                // Construct the dev lib assembly name
                StringBuilder genericKbdDLL = new StringBuilder(Path.GetDirectoryName(path));
                genericKbdDLL.Append("\\GenericKeyboard.dll");

                if (File.Exists(genericKbdDLL.ToString()))
                {
                    try
                    {
                        Assembly loadedDevLib = Assembly.Load("GenericKeyboard");
                        tInfo = loadedDevLib.GetType("FenleRix.Views.DeviceView");
                    }

                    catch { }
                }
            }

            // Load the device library
            parent.Dispatcher.BeginInvoke(
                new LoadDeviceLibCompleteDelegate(LoadDeviceLibCompleted),
                DispatcherPriority.Normal, new object[] { tInfo, devId });
        }

		private delegate void LoadDeviceDelegate( MainWindow parent, ushort devId );
		private delegate void LoadDeviceLibCompleteDelegate( Type tInfo, ushort devId );

		private void LoadDeviceLibCompleted( Type tInfo, ushort devId )
		{
			// Find the device where it would better be if we kept a dictionary
			DeviceStatus deviceStatus = null;
			foreach( DeviceStatus cur in DeviceStatusCollection )
			{
				if( cur.DeviceId == devId )
				{
					deviceStatus = cur;
					break;
				}
			}
			if( null == deviceStatus )
				return;

			try
			{
				deviceStatus.DeviceInstance = Activator.CreateInstance( tInfo, new object[] { this, devId } ) as IDeviceUI;
			}
			catch {}
			
			if (null == deviceStatus.DeviceInstance)
			{
				DeviceStatusCollection.Remove(deviceStatus);

				// This device will never report a full load, so stop waiting for it
				_devLoadCount--;
				CheckFullLoadComplete();
			}
		}
			

		public void DeviceFullLoadComplete(ushort devId)
		{
			// Find the device where it would better be if we kept a dictionary
			DeviceStatus deviceStatus = null;
			foreach (DeviceStatus cur in DeviceStatusCollection)
			{
				if (cur.DeviceId == devId)
				{
					deviceStatus = cur;
					break;
				}
			}
			if( null == deviceStatus )
				return;

			// Track count of outstanding loads (need to wait until all devices are loaded)
			_devLoadCount--;
			deviceStatus.IsLoading = false;
			deviceStatus.IsFullyLoaded = true;

			// If we're waiting to load this device, then, load it now
			if (_loadWaitDevId > 0)
			{
				ushort waitDevId = _loadWaitDevId;
				_loadWaitDevId = 0;
				ShowDevice(waitDevId);
			}

			// Make sure load is complete (the UI is updated)
			CheckFullLoadComplete();
		}
		
		private void ShowDevice(ushort devId)
		{
			// Find the device
			DeviceStatus deviceStatus = null;
			foreach (DeviceStatus cur in DeviceStatusCollection)
			{
				if (cur.DeviceId == devId)
				{
					deviceStatus = cur;
					break;
				}
			}

			// Couldn't find it??
			if (deviceStatus == null)
				return;

			// If we're still loading and haven't set our events, then, wait for the load, save the device id
			// and move on, once we're ready we'll get called to show this guy again
			if (deviceStatus.IsLoading || deviceStatus.DeviceInstance == null)
			{
				_loadWaitDevId = devId;
				return;
			}

			// Need to sync on start up
			deviceStatus.DeviceInstance.BatteryChanged(
				new BatteryStatusChangedEventArgs(deviceStatus.DeviceId, deviceStatus.BatteryStatus, deviceStatus.ChargeLevel));
			deviceStatus.DeviceInstance.ConnectivityChanged(
				new ConnectivityStatusChangedEventArgs(deviceStatus.DeviceId, deviceStatus.ConnectivityStatus));

			// If we already have a detail view installed, remove it
			if (_loadedDevice != null)
				DeviceDetailLayer.Children.Clear();

			// Add the device detail to the window
			_loadedDevice = deviceStatus.DeviceInstance;
			DeviceDetailLayer.Visibility = Visibility.Visible;
			DeviceDetailLayer.Children.Add(_loadedDevice as UserControl);
			_loadedDevice.AddedToView();
		}

		public void ShowModal(ModalTypes type, string message)
		{
			// Prevent selecting window chrome
			DisableAreas();

			// Prevent device selection behind , and allow the device to hide popups
			if (_loadedDevice != null)
				_loadedDevice.DisableAreas();

			// Set the modal primary content
			ModalText = message;

			ModalShade.Visibility = Visibility.Visible;
			ModalLayer.Visibility = Visibility.Visible;
			_curModalType = type;

			// Set the appropriate button set to show
			CancelContinueSkipButtons.Visibility = Visibility.Hidden;
			CancelContinueButtons.Visibility = Visibility.Hidden;
			InstallLaterContinueButtons.Visibility = Visibility.Hidden;
			ContinueButton.Visibility = Visibility.Hidden;
			switch (type)
			{
				case ModalTypes.RestoreDefaults:
				case ModalTypes.InstallUpdates:
					CancelContinueButtons.Visibility = Visibility.Visible;
					if (_modalTransitionIn != null)
						_modalTransitionIn.Begin();
					break;

				case ModalTypes.InteractiveUpdates:
					InstallLaterContinueButtons.Visibility = Visibility.Visible;
					if (_modalTransitionIn != null)
						_modalTransitionIn.Begin();
					break;

				case ModalTypes.LaterInstallUpdates:
					CancelContinueSkipButtons.Visibility = Visibility.Visible;
					if (_modalTransitionIn != null)
						_modalTransitionIn.Begin();
					break;

				case ModalTypes.GenericMessage:
					ContinueButton.Visibility = Visibility.Visible;
					if (_modalTransitionIn != null)
						_modalTransitionIn.Begin();
					break;

				default:
					// We're not using non-modal modals, so, make sure everything is hididden
					ModalShade.Visibility = Visibility.Hidden;
					ModalLayer.Visibility = Visibility.Hidden;
					break;
			}
		}

		private void ModalTransitionOut_Completed(object sender, EventArgs e)
		{
			// Return to the previous screen
			ReturnFromModal();
		}

		private void ReturnFromModal()
		{
			// Hide the modal ui
			ModalShade.Visibility = Visibility.Hidden;
			ModalLayer.Visibility = Visibility.Hidden;

			// Route to based on modal type
			switch (_curModalType)
			{
				case ModalTypes.RestoreDefaults:
					if (ButtonTypes.Continue == _lastModalButton &&
						_loadedDevice != null)
						_loadedDevice.RestoreDefaults();
					break;

				case ModalTypes.InteractiveUpdates:
					if (ButtonTypes.Continue == _lastModalButton)
					{
						TaihoCore.SendInstallPendingUpdates();
					}
					break;

				case ModalTypes.InstallUpdates:
				case ModalTypes.LaterInstallUpdates:
					if (ButtonTypes.Continue == _lastModalButton)
					{
						TaihoCore.SendInstallPendingUpdates();
					}
					else if (ButtonTypes.Skip == _lastModalButton)
					{
						TaihoCore.SendSkipAvailablePendingUpdates();

						_hasPendingUpdates = false;
						CheckFullLoadComplete();
					}
					else
					{
						_hasPendingUpdates = false;
						CheckFullLoadComplete();
					}
					break;
			}

			// Enable UI areas
			EnableAreas();
			if (_loadedDevice != null)
			{
				_loadedDevice.EnableAreas();

				// Let the loaded device handle these events also now that modal is dismissed
				_loadedDevice.ReturnFromModal(_curModalType, _lastModalButton);
			}

			// Force no modal
			_curModalType = ModalTypes.None;
		}

		public void ExternalKeyFeeder(int vkCode, bool shift, bool control, bool alt, bool win)
		{
			if (null == _loadedDevice)
				return;

			_loadedDevice.ExternalKeyFeeder(vkCode, shift, control, alt, win);
		}

		public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignTop(Size popupSize,Size targetSize,Point offset)
		{
			// Align to the right most edge of the control, then above it by a few pixels
			CustomPopupPlacement place1 =
				new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, -6.0d - popupSize.Height), PopupPrimaryAxis.Vertical);

			CustomPopupPlacement[] placements = { place1 };
			return placements;
		}

		public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
		{
			CustomPopupPlacement place1 =
				new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, targetSize.Height + 6.0d), PopupPrimaryAxis.Vertical);

			CustomPopupPlacement[] placements = { place1 };
			return placements;
		}
		public CustomPopupPlacement[] PopupPlacement_LeftEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
		{
			CustomPopupPlacement place1 =
				new CustomPopupPlacement(new Point(-2, targetSize.Height+2), PopupPrimaryAxis.Vertical);
			CustomPopupPlacement[] placements = { place1 };
			return placements;
		}

		public void ShowDeviceListView()
		{
			NoDevicesPanel.Visibility = TwoDeviceSelector.Visibility = ThreeDeviceSelector.Visibility = MultiDeviceSelector.Visibility = Visibility.Hidden;

			// Set the appropriate view
			if (DeviceStatusCollection.Count < 3)
				TwoDeviceSelector.Visibility = Visibility.Visible;
			else if (DeviceStatusCollection.Count < 4)
				ThreeDeviceSelector.Visibility = Visibility.Visible;
			else
				MultiDeviceSelector.Visibility = Visibility.Visible;

			// Fade in the device list
			Storyboard devListFadeIn = DeviceListGrid.TryFindResource("FadeInStoryboard") as Storyboard;
			if (devListFadeIn != null)
				devListFadeIn.Begin();
		}

		public void DisableAreas()
		{
			// Turn off window chrome hittest
			MinimizeButton.IsTabStop = false;
			CloseButton.IsTabStop = false;
		}

		public void EnableAreas()
		{
			// Turn on window chrome hittest
			MinimizeButton.IsTabStop = true;
			CloseButton.IsTabStop = true;
		}

		public void LowerMainChrome()
		{
			Panel.SetZIndex(MainChromeGrid, 25);
		}

		public void RaiseMainChrome()
		{
			Panel.SetZIndex(MainChromeGrid, 100);
		}

		public void HideDeviceView()
		{
			DeviceDetailLayer.Children.Clear();
			_loadedDevice = null;
			DeviceDetailLayer.Visibility = System.Windows.Visibility.Hidden;
		}

		public System.Windows.Media.Brush GetBatteryIconBrush(BatteryStatusChangedEventArgs e)
		{
			string brushName = string.Empty;

			switch (e.Status)
			{
				case IPC.Types.BatteryStatus.Discharging:
					brushName =
						e.ChargeLevel > 80 ? "BatStatFullIconBrush" :
						e.ChargeLevel > 30 ? "BatStatGoodIconBrush" :
						e.ChargeLevel > 10 ? "BatStatLowIconBrush" : "BatStatCritIconBrush";
					break;

				case IPC.Types.BatteryStatus.Recharging:
				case IPC.Types.BatteryStatus.Charge:
				case IPC.Types.BatteryStatus.RechargingBelowOptimalSpeed:
					brushName = "BatStatChgIconBrush";
					break;

				case IPC.Types.BatteryStatus.ChargeComplete:
					brushName = "BatStatChgFullIconBrush";
					break;

				case IPC.Types.BatteryStatus.InvalidBatteryType:
				case IPC.Types.BatteryStatus.ThermalError:
				case IPC.Types.BatteryStatus.OtherChargingError:
				case IPC.Types.BatteryStatus.Invalid:
					brushName = "BatStatErrIconBrush";
					break;

				default:
					brushName = "BatStatUnkIconBrush";
					break;
			}

			return TryFindResource(brushName) as System.Windows.Media.Brush;
		}

		public string GetBatteryIconTooltip(BatteryStatusChangedEventArgs e)
		{
			string resName = string.Empty;

			switch (e.Status)
			{
				case IPC.Types.BatteryStatus.Discharging:
					resName =
						e.ChargeLevel > 80 ? "Tooltip:BatteryFull" :
						e.ChargeLevel > 30 ? "Tooltip:BatteryGood" :
						e.ChargeLevel > 10 ? "Tooltip:BatteryLow" : "Tooltip:BatteryCritical";
					break;

				case IPC.Types.BatteryStatus.Recharging:
				case IPC.Types.BatteryStatus.Charge:
				case IPC.Types.BatteryStatus.RechargingBelowOptimalSpeed:
					resName = "Tooltip:BatteryCharging";
					break;

				case IPC.Types.BatteryStatus.ChargeComplete:
					resName = "Tooltip:BatteryComplete";
					break;

				case IPC.Types.BatteryStatus.InvalidBatteryType:
				case IPC.Types.BatteryStatus.ThermalError:
				case IPC.Types.BatteryStatus.OtherChargingError:
				case IPC.Types.BatteryStatus.Invalid:
					resName = "Tooltip:BatteryError";
					break;

				default:
					resName = "Tooltip:BatteryUnknown";
					break;
			}

			return TryFindResource(resName) as string;
		}

		public System.Windows.Media.Brush GetConnectivityIconBrush(ConnectivityStatusChangedEventArgs e)
		{
			return TryFindResource(e.Status ? "UnifyingIconConnectedBrush" : "UnifyingIconDisconnectedBrush") as System.Windows.Media.Brush;
		}

		public string GetConnectivityIconTooltip(ConnectivityStatusChangedEventArgs e)
		{
			return TryFindResource(e.Status ? "Tooltip:Connected" : "Tooltip:NotConnected") as string;
		}

		public delegate void LoadDeviceModelCompletedDelegate(DeviceViewModel model, ushort devId);
		public delegate void LoadDeviceModelDelegate(MainWindow parent, ushort devId);

		public delegate void LoadVideoCompletedDelegate(VideoInfo model, ushort devId);
		public delegate void LoadVideoDelegate(MainWindow parent, ushort devId);

		private delegate void LoadDeviceCompleteDelegate(IDeviceUI devUI, ushort devId);

		private delegate void AnimCompDelegate();

		// IDeviceUI interface methods
		public void LoadDeviceModelCompleted(DeviceViewModel model, ushort devId)
		{
			// Find the device where it would better be if we kept a dictionary
			DeviceStatus activeDeviceStatus = null;
			foreach (DeviceStatus cur in DeviceStatusCollection)
			{
				if (cur.DeviceId == devId)
				{
					activeDeviceStatus = cur;
					break;
				}
			}

			// Couldn't find it??
			if (null == activeDeviceStatus)
				return;

			if (model == null)
			{
				DeviceStatusCollection.Remove(activeDeviceStatus);
			}
			else
			{
				// Set device properties into the detail view
				activeDeviceStatus.DeviceInstance.SetDeviceModel(model);
			}
		}

		public void LoadVideoCompleted(VideoInfo vInfo, ushort devId)
		{
			// Find the device where it would better be if we kept a dictionary
			DeviceStatus activeDeviceStatus = null;
			foreach (DeviceStatus cur in DeviceStatusCollection)
			{
				if (cur.DeviceId == devId)
				{
					activeDeviceStatus = cur;
					break;
				}
			}

			// Couldn't find it??
			if (null == activeDeviceStatus)
				return;

			// Set device properties into the detail view
			activeDeviceStatus.DeviceInstance.SetVideoInfo(vInfo);
		}

		private void Window_Activated(object sender, EventArgs e)
		{
			DropShadowGrid.Visibility = Visibility.Visible;
		}

		private void Window_Deactivated(object sender, EventArgs e)
		{
			DropShadowGrid.Visibility = Visibility.Hidden;
		}

		private void BeginDrag(object sender, MouseButtonEventArgs e)
		{
			DragMove();
		}

		private void OnMinimize(object sender, RoutedEventArgs e)
		{
			if (_loadedDevice != null)
				_loadedDevice.StopVideo();

			WindowState = WindowState.Minimized;
		}

		private void MainWindow_StateChanged(object sender, EventArgs e)
		{
			if( WindowState.Maximized == WindowState )
				WindowState = WindowState.Normal;

			if (WindowState.Normal == WindowState &&
				_loadedDevice != null)
				_loadedDevice.UpdateVideoPlayback();
		}

		private void OnClose(object sender, RoutedEventArgs e)
		{
			if (_loadedDevice != null)
				_loadedDevice.StopVideo();

			Close();
		}

		void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			if (e.Mode == PowerModes.Suspend)
				Close();
		}

		void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			/* Route through our modal stuff */
			if (ModalTypes.None != _curModalType)
			{
				if (Key.Return == e.Key)
				{
					_lastModalButton = ButtonTypes.Continue;
					if (_modalTransitionOut != null)
						_modalTransitionOut.Begin();
					e.Handled = true;
				}
				else if (Key.Escape == e.Key)
				{
					_lastModalButton = ButtonTypes.Cancel;
					if (_modalTransitionOut != null)
						_modalTransitionOut.Begin();
					e.Handled = true;
				}

			}

			if (!e.Handled && _loadedDevice != null)
			{
				KeyEventArgs newE = _loadedDevice.ExternalKeyDown(e);
				e.Handled = newE.Handled;
			}
		}


		private void ModalButton_Click(object sender, RoutedEventArgs e)
		{
			_lastModalButton = (ButtonTypes)((sender as FrameworkElement).Tag);
			if (_modalTransitionOut != null)
				_modalTransitionOut.Begin();
		}
		 
		private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
		{
			// We'll actually just reuse the window titlebar button styling...
			Button chosenButton = sender as Button;
			if (null == chosenButton)
				return;

			// Allow tags to include url override
			string target = chosenButton.Content.ToString().StartsWith("http") ?
				chosenButton.Content.ToString() : chosenButton.Tag.ToString();

			try
			{
				Process.Start(target);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void DeviceSelect_Click(object sender, RoutedEventArgs e)
		{
			// Parse the device id from the button tag
			System.Windows.FrameworkElement button = sender as FrameworkElement;
			if (null == button)
				return;

			// Select the device
			DeviceStatus device = button.Tag as DeviceStatus;
			if (null == device)
				return;

			// Fade out the device list
			Storyboard devListFadeOut = DeviceListGrid.TryFindResource("FadeOutStoryboard") as Storyboard;
			if (devListFadeOut != null)
				devListFadeOut.Begin();

			// Show the device
			ShowDevice(device.DeviceId);
		}

		private void RespondToIpcAvailable()
		{
			if (!_isIpcAvailable)
			{
				TaihoCore.SendPendingUpdatesAvailableCheck();
			}

			_isIpcAvailable = true;
		}

		void MainWindow_ConnectivityStatusChanged( object sender, ConnectivityStatusChangedEventArgs e )
		{
			// Due to ordering of IPC messages, we need this function to check IPC interface availablity here
			RespondToIpcAvailable();

			// Find the device where it would better be if we kept a dictionary
			DeviceStatus deviceStatus = null;
			foreach( DeviceStatus cur in DeviceStatusCollection )
			{
				if( e.DeviceId == cur.DeviceId )
				{
					deviceStatus = cur;
					break;
				}
			}

			// Couldn't find it??
			if( null == deviceStatus )
				return;

			// Update device Settings
			deviceStatus.ConnectivityStatus = e.Status;
			deviceStatus.ConnectivityStatusBrush = GetConnectivityIconBrush( e );
			deviceStatus.ConnectivityStatusTooltipString = GetConnectivityIconTooltip( e );

			// Signal any device instance objects
			if( _loadedDevice != null && _loadedDevice.DeviceId == e.DeviceId )
			{
				_loadedDevice.ConnectivityChanged( e );
			}
		}

		// Provide CLR event wrapper for routed event
		public event ConnectivityStatusEventHandler ConnectivityStatusChanged
		{
			add { AddHandler( ConnectivityStatusChangedEvent, value ); }
			remove { RemoveHandler( ConnectivityStatusChangedEvent, value ); }
		}

		public static readonly RoutedEvent ConnectivityStatusChangedEvent = EventManager.RegisterRoutedEvent(
			"ConnectivityStatusChanged", RoutingStrategy.Tunnel, typeof( ConnectivityStatusEventHandler ), typeof( MainWindow ) );

		public delegate void ConnectivityStatusEventHandler( object sender, ConnectivityStatusChangedEventArgs e );

		public void RaiseConnectivityStatusChangedEvent( ushort devId, bool stat )
		{
			ConnectivityStatusChangedEventArgs newEventArgs = new ConnectivityStatusChangedEventArgs( devId, stat );
			RaiseEvent( newEventArgs );
		}

		void MainWindow_BatteryStatusChanged( object sender, BatteryStatusChangedEventArgs e)
		{
			// Due to ordering of IPC messages, we need this function to check IPC interface availablity here
			RespondToIpcAvailable();

			// Find the device where it would better be if we kept a dictionary
			DeviceStatus deviceStatus = null;
			foreach( DeviceStatus cur in DeviceStatusCollection )
			{
				if( e.DeviceId == cur.DeviceId )
				{
					deviceStatus = cur;
					break;
				}
			}

			// Couldn't find it??
			if( null == deviceStatus )
				return;

			// Update device Settings
			deviceStatus.BatteryStatus = e.Status;
			deviceStatus.ChargeLevel = e.ChargeLevel;
			deviceStatus.BatteryStatusBrush = GetBatteryIconBrush( e );
			deviceStatus.BatteryStatusTooltipString = GetBatteryIconTooltip( e );

			// Signal any device instance objects
			if( _loadedDevice != null && _loadedDevice.DeviceId == e.DeviceId )
			{
				_loadedDevice.BatteryChanged( e );
			}
		}

		// Provide CLR event wrapper for routed event
		public event BatteryStatusEventHandler BatteryStatusChanged
		{
			add { AddHandler(BatteryStatusChangedEvent, value); }
			remove { RemoveHandler(BatteryStatusChangedEvent, value); }
		}

		public static readonly RoutedEvent BatteryStatusChangedEvent = EventManager.RegisterRoutedEvent(
			"BatteryStatusChanged", RoutingStrategy.Tunnel, typeof(BatteryStatusEventHandler), typeof(MainWindow));

		public delegate void BatteryStatusEventHandler(object sender, BatteryStatusChangedEventArgs e);

		public void RaiseBatteryStatusChangedEvent(ushort devId, IPC.Types.BatteryStatus stat, uint level)
		{
			BatteryStatusChangedEventArgs newEventArgs = new BatteryStatusChangedEventArgs(devId, stat, level);
			RaiseEvent(newEventArgs);
		}

		void  MainWindow_FirmwareVersionChanged( object sender, FirmwareVersionChangedEventArgs e)
		{
			// Due to ordering of IPC messages, we need this function to check IPC interface availablity here
			RespondToIpcAvailable();

			// Signal any device instance objects
			if (_loadedDevice != null && _loadedDevice.DeviceId == e.DeviceId)
			{
				_loadedDevice.FirmwareChanged(e);
			}
		}

		// Provide CLR event wrapper for routed event
		public event FirmwareVersionEventHandler FirmwareVersionChanged
		{
			add { AddHandler(FirmwareVersionChangedEvent, value); }
			remove { RemoveHandler(FirmwareVersionChangedEvent, value); }
		}

		public static readonly RoutedEvent FirmwareVersionChangedEvent = EventManager.RegisterRoutedEvent(
			"FirmwareVersionChanged", RoutingStrategy.Tunnel, typeof(FirmwareVersionEventHandler), typeof(MainWindow));

		public delegate void FirmwareVersionEventHandler(object sender, FirmwareVersionChangedEventArgs e);

		public void RaiseFirmwareVersionChangedEvent(ushort devId, string ver)
		{
			FirmwareVersionChangedEventArgs newEventArgs = new FirmwareVersionChangedEventArgs(devId, ver);
			RaiseEvent(newEventArgs);
		}

		void MainWindow_DeviceArrived( object sender, DeviceArrivedEventArgs e)
		{
			// Due to ordering of IPC messages, we need this function to check IPC interface availablity here
			RespondToIpcAvailable();

			DeviceStatus deviceStatus = null;
			foreach( DeviceStatus cur in DeviceStatusCollection )
			{
				if( e.DeviceId == cur.DeviceId )
				{
					deviceStatus = cur;
					break;
				}
			}

			// We didn't have this guy, so, add him
			if (null == deviceStatus)
			{
				// Add device to
				// List of devices
				deviceStatus = new DeviceStatus();
				deviceStatus.DeviceId = (ushort)e.DeviceId;
				deviceStatus.IsAvailable = true;
				deviceStatus.BatteryStatus = e.BatteryStatus;
				deviceStatus.ChargeLevel = e.ChargeLevel;
				deviceStatus.ConnectivityStatus = e.ConnectivityStatus;
				DeviceStatusCollection.Add(deviceStatus);

				// Load the device/view down the line
				LoadDevice(deviceStatus.DeviceId);

			}
			else
			{
				// Sync with new battery and connectivity status, and send updates to the device to force a sync
				deviceStatus.IsAvailable = true;
				deviceStatus.BatteryStatus = e.BatteryStatus;
				deviceStatus.ChargeLevel = e.ChargeLevel;
				deviceStatus.ConnectivityStatus = e.ConnectivityStatus;

				BatteryStatusChangedEventArgs batEvent =
					new BatteryStatusChangedEventArgs((ushort)e.DeviceId, e.BatteryStatus, e.ChargeLevel);

				deviceStatus.BatteryStatusBrush = GetBatteryIconBrush( batEvent );
				deviceStatus.BatteryStatusTooltipString = GetBatteryIconTooltip( batEvent );
				if (null != deviceStatus.DeviceInstance)
					deviceStatus.DeviceInstance.BatteryChanged(batEvent);

				ConnectivityStatusChangedEventArgs conEvent =
					new ConnectivityStatusChangedEventArgs((ushort)e.DeviceId, e.ConnectivityStatus);

				deviceStatus.ConnectivityStatusBrush = GetConnectivityIconBrush( conEvent );
				deviceStatus.ConnectivityStatusTooltipString = GetConnectivityIconTooltip( conEvent );
				if (null != deviceStatus.DeviceInstance)
					deviceStatus.DeviceInstance.ConnectivityChanged(conEvent);
			}

			// Pass this arrival to the focused device object (in a detail view)
			if( _loadedDevice != null )
			{
				_loadedDevice.DeviceArrived( e );
			}
			
			// If we're not in the middle of enumerating devices, then, we might be updating our
			// ui as a result of new device arrival (it's a straggler)
			if (false == _isEnumerating &&
				System.Windows.Visibility.Visible == DeviceListGrid.Visibility)
			{
				// If we're not expanded, then, expand
				if (!_isWindowExpanded)
				{
					Storyboard windowExpandStory = PresentationGrid.TryFindResource("ExpandStoryboard") as Storyboard;
					if (windowExpandStory != null)
						windowExpandStory.Begin();

					_isWindowExpanded = true;
				}

				// If we're currently showing the "no devices" screen, then, automatically show the 
				// device that just arrived..
				if (System.Windows.Visibility.Visible == NoDevicesPanel.Visibility)
				{
					// Fade out the device list
					Storyboard devListFadeOut = DeviceListGrid.TryFindResource("FadeOutStoryboard") as Storyboard;
					if (devListFadeOut != null)
						devListFadeOut.Begin();

					// Show the device
					ShowDevice(deviceStatus.DeviceId);
					return;
				}

				// We have to show the correct device selection view model
				NoDevicesPanel.Visibility = TwoDeviceSelector.Visibility = ThreeDeviceSelector.Visibility = MultiDeviceSelector.Visibility = Visibility.Hidden;
				if (DeviceStatusCollection.Count < 3)
					TwoDeviceSelector.Visibility = Visibility.Visible;
				else if (DeviceStatusCollection.Count < 4)
					ThreeDeviceSelector.Visibility = Visibility.Visible;
				else
					MultiDeviceSelector.Visibility = Visibility.Visible;
			}
		}
		
		// Provide CLR event wrapper for routed event
		public event DeviceArrivedEventHandler DeviceArrived
		{
			add { AddHandler(DeviceArrivedEvent, value); }
			remove { RemoveHandler(DeviceArrivedEvent, value); }
		}

		public static readonly RoutedEvent DeviceArrivedEvent = EventManager.RegisterRoutedEvent(
			"DeviceArrived", RoutingStrategy.Tunnel, typeof(DeviceArrivedEventHandler), typeof(MainWindow));

		public delegate void DeviceArrivedEventHandler(object sender, DeviceArrivedEventArgs e);

		public void RaiseDeviceArrivedEvent(ushort devId)
		{
			DeviceArrivedEventArgs newEventArgs = new DeviceArrivedEventArgs(devId);
			RaiseEvent(newEventArgs);
		}

		private void MainWindow_DeviceDeparted( object sender, DeviceDepartedEventArgs e )
		{
			// Due to ordering of IPC messages, we need this function to check IPC interface availablity here
			RespondToIpcAvailable();

			// Find the device where it would better be if we kept a dictionary
			DeviceStatus deviceStatus = null;
			foreach( DeviceStatus cur in DeviceStatusCollection )
			{
				if( e.DeviceId == cur.DeviceId )
				{
					deviceStatus = cur;
					break;
				}
			}

			// Couldn't find it??
			if( null == deviceStatus )
				return;

			// Update status...
			deviceStatus.IsAvailable = false;
			deviceStatus.BatteryStatus = IPC.Types.BatteryStatus.Unknown;
			deviceStatus.ChargeLevel = 0;
			deviceStatus.ConnectivityStatus = false;

			ConnectivityStatusChangedEventArgs conEvent =
				new ConnectivityStatusChangedEventArgs( deviceStatus.DeviceId, false );
			deviceStatus.ConnectivityStatusBrush = GetConnectivityIconBrush( conEvent );
			deviceStatus.ConnectivityStatusTooltipString = GetConnectivityIconTooltip( conEvent );
			if( null != deviceStatus.DeviceInstance )
				deviceStatus.DeviceInstance.ConnectivityChanged( conEvent );

			BatteryStatusChangedEventArgs batEvent =
				new BatteryStatusChangedEventArgs( deviceStatus.DeviceId, IPC.Types.BatteryStatus.Unknown, 0 );
			deviceStatus.BatteryStatusBrush = GetBatteryIconBrush( batEvent );
			deviceStatus.BatteryStatusTooltipString = GetBatteryIconTooltip( batEvent );
			if( null != deviceStatus.DeviceInstance )
				deviceStatus.DeviceInstance.BatteryChanged( batEvent );

			// Pass this departure to the focused device object (in a detail view)
			if( _loadedDevice != null )
			{
				_loadedDevice.DeviceDeparted( e );
			}
		}

		// Provide CLR event wrapper for routed event
		public event DeviceDepartedEventHandler DeviceDeparted
		{
			add { AddHandler(DeviceDepartedEvent, value); }
			remove { RemoveHandler(DeviceDepartedEvent, value); }
		}

		public static readonly RoutedEvent DeviceDepartedEvent = EventManager.RegisterRoutedEvent(
			"DeviceDeparted", RoutingStrategy.Tunnel, typeof(DeviceDepartedEventHandler), typeof(MainWindow));

		public delegate void DeviceDepartedEventHandler(object sender, DeviceDepartedEventArgs e);

		public void RaiseDeviceDepartedEvent(ushort devId)
		{
			DeviceDepartedEventArgs newEventArgs = new DeviceDepartedEventArgs(devId);
			RaiseEvent(newEventArgs);
		}

		private void MainWindow_EnumerateDeviceBegin(object sender, EnumerateDeviceBeginEventArgs e)
		{
			RespondToIpcAvailable();

			_isEnumerating = true;
		}

		// Provide CLR event wrapper for routed event
		public event EnumerateDeviceBeginEventHandler EnumerateDeviceBegin
		{
			add { AddHandler(EnumerateDeviceBeginEvent, value); }
			remove { RemoveHandler(EnumerateDeviceBeginEvent, value); }
		}

		public static readonly RoutedEvent EnumerateDeviceBeginEvent = EventManager.RegisterRoutedEvent(
			"EnumerateDeviceBegin", RoutingStrategy.Tunnel, typeof(EnumerateDeviceBeginEventHandler), typeof(MainWindow));

		public delegate void EnumerateDeviceBeginEventHandler(object sender, EnumerateDeviceBeginEventArgs e);

		public void RaiseEnumerateDeviceBeginEvent()
		{
			EnumerateDeviceBeginEventArgs newEventArgs = new EnumerateDeviceBeginEventArgs();
			RaiseEvent(newEventArgs);
		}

		private void MainWindow_EnumerateDeviceEnd(object sender, EnumerateDeviceEndEventArgs e)
		{
			// Due to ordering of IPC messages, we need this function to check IPC interface availablity here
			RespondToIpcAvailable();

			// We're done with our initial enumeration...
			_isEnumerating = false;
			_firstEnumeration = false;

			// Check for completion
			CheckFullLoadComplete();
		}

		// Provide CLR event wrapper for routed event
		public event EnumerateDeviceEndEventHandler EnumerateDeviceEnd
		{
			add { AddHandler(EnumerateDeviceEndEvent, value); }
			remove { RemoveHandler(EnumerateDeviceEndEvent, value); }
		}

		public static readonly RoutedEvent EnumerateDeviceEndEvent = EventManager.RegisterRoutedEvent(
			"EnumerateDeviceEnd", RoutingStrategy.Tunnel, typeof(EnumerateDeviceEndEventHandler), typeof(MainWindow));

		public delegate void EnumerateDeviceEndEventHandler(object sender, EnumerateDeviceEndEventArgs e);

		public void RaiseEnumerateDeviceEndEvent()
		{
			EnumerateDeviceEndEventArgs newEventArgs = new EnumerateDeviceEndEventArgs();
			RaiseEvent(newEventArgs);
		}

		private void MainWindow_SoftwareUpdateResults( object sender, SoftwareUpdateResultsEventArgs e )
		{
			// Due to ordering of IPC messages, we need this function to check IPC interface availablity here
			RespondToIpcAvailable();

			// This is our token to move on... we have existing packages to install
			if (CheckSoftwareUpdate.SoftwareId.ExistingPackages == e.SwId)
			{
				if (CheckSoftwareUpdate.SoftwareUpdateResult.PendingUpdatesInstallComplete == e.Result)
				{
					_hasPendingUpdates = false;
					CheckFullLoadComplete();
				}
				else
				{
					// Remember if we have updates to install
					_hasPendingUpdates = CheckSoftwareUpdate.SoftwareUpdateResult.ReadyForInstallation == e.Result;

					if (_hasPendingUpdates.Value)
					{
						// Show the pending update modal dialog after the device is shown
						_postSpinnerCall = new AnimCompDelegate(ShowPendingUpdateDialog);

						Storyboard fadeOut = SpinnerLayer.TryFindResource("FadeOutStoryboard") as Storyboard;
						if (fadeOut != null)
							fadeOut.Begin();
						else
							SpinnerLayer.Visibility = Visibility.Hidden;
					}
					else
					{
						// Otherwise, check for completion -- we should be all set to move on to device!
						CheckFullLoadComplete();
					}
				}
			}
			// Looks like we're in a device, pass the notice along...
			else if (null != _loadedDevice)
			{
				_loadedDevice.SoftwareUpdates(e);
			}
		}

		// Provide CLR event wrapper for routed event
		public event SoftwareUpdateResultsEventHandler SoftwareUpdateResults
		{
			add { AddHandler(SoftwareUpdateResultsEvent, value); }
			remove { RemoveHandler(SoftwareUpdateResultsEvent, value); }
		}

		public static readonly RoutedEvent SoftwareUpdateResultsEvent = EventManager.RegisterRoutedEvent(
			"SoftwareUpdateResults", RoutingStrategy.Tunnel, typeof(SoftwareUpdateResultsEventHandler), typeof(MainWindow));

		public delegate void SoftwareUpdateResultsEventHandler(object sender, SoftwareUpdateResultsEventArgs e);

		public void RaiseSoftwareUpdateResultsEvent(ushort devId, CheckSoftwareUpdate.SoftwareId swId, bool automaticCheck, CheckSoftwareUpdate.SoftwareUpdateResult res)
		{
			SoftwareUpdateResultsEventArgs newEventArgs = new SoftwareUpdateResultsEventArgs( devId, swId, automaticCheck, res );
			RaiseEvent(newEventArgs);
		}
				

		public IntPtr WindowHandle
		{
			get
			{
				HwndSource src = (HwndSource)PresentationSource.FromVisual(this);
				return src.Handle;
			}
		}

		// **** Singleton methods and properties *****
		private void OnSourceInitialized(object sender, EventArgs e)
		{
			// Register the close window message so that the shell can force core to close
			string s = "com.calbelia.ldeviceui.close";

			_closeWindowMessage = RegisterWindowMessageW(s);

			// Allow us to process the window message:
			HwndSource hwndSource = (HwndSource)PresentationSource.FromVisual(this);
			hwndSource.AddHook(new HwndSourceHook(WindowHookProc));
		}

		private IntPtr WindowHookProc(System.IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// This is so we can trigger clean shutdown of the app to the core...
			if ( (ulong)_closeWindowMessage == (ulong)msg)
			{
				Application.Current.Shutdown();
			}
			// Otherwise pass any window messages over to the
			// core processing...
			else
			{
				return TaihoCore.WindowProc( hwnd, msg, wParam, lParam);
			}

			return IntPtr.Zero;
		}
		
		// Create spinner object on the worker thread
		private System.Windows.Media.HostVisual CreateSpinnerOnWorkerThread()
		{
			System.Windows.Media.HostVisual hv = new System.Windows.Media.HostVisual();
			// Spin up a worker thread that will keep this dude rendering...
			Thread renderThread = new Thread(new ParameterizedThreadStart(SpinnerWorkerThread));
			renderThread.SetApartmentState(ApartmentState.STA);
			renderThread.IsBackground = true;
			renderThread.Start(hv);
			s_event.WaitOne();

			return hv;
		}

		private void SpinnerWorkerThread(object arg)
		{
			System.Windows.Media.HostVisual hv = (System.Windows.Media.HostVisual)arg;
			VisualTargetPresentationSource visualSource = new VisualTargetPresentationSource(hv);
			s_event.Set();

			visualSource.RootVisual = new TealSpinner();
			Dispatcher.Run();
		}
	}
}
