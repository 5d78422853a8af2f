/*
 * Drives the view for one keyboard model, identified by DEVICE_ID. The constructor merges region
 * resources and localized strings, then loads the device model and the video metadata on
 * background threads; MainWindow's dispatcher hands them back through SetDeviceModel and
 * SetVideoInfo. SetDeviceModel fills the gesture option lists and the Fn-inversion and
 * disabled-key flags from the device's feature parameters. User edits write those parameters back,
 * serialize the device and notify TaihoCore. Clicking a key opens an options overlay with a shade
 * that closes it, and the video loops the clip picked for the selected gesture option, timed by a
 * DispatcherTimer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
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
using FenleRix.IPC.Message.CheckSoftwareUpdate;
using FenleRix.Models;
using FenleRix.Models.Common.StringDictionary;
using FenleRix.Models.Device;
using FenleRix.Models.Device.Features;
using FenleRix.Models.Device.Gestures;
using FenleRix.Util;

namespace FenleRix.Views
{
    public partial class DeviceView : UserControl, IDeviceUI, INotifyPropertyChanged
    {
        /// <summary>
        /// Returned by DeviceId and passed to the device-specific TaihoCore calls. Formatted with
        /// {0:x}, it also names the video folder and files, so 0x4032 becomes "4032".
        /// </summary>
        public const ushort DEVICE_ID = 0x4032;

        /// <summary>
        /// Matched against Feature.FeatureId when scanning DeviceModel.Device.Features.
        /// FEATURE_REPROG_KEYS is also handed to the key option and key pointer controls.
        /// </summary>
        private const ushort FEATURE_REPROG_KEYS = 0x1B04;
        private const ushort FEATURE_FN_INVERSION = 0x40A2;
        private const ushort FEATURE_DISABLE_KEYS = 0x4521;
        private const ushort FEATURE_GESTURES = 0x6501;

        /// <summary>
        /// Compared with RegionHelper.GetUserGeoId() to choose the region resource dictionary and
        /// logo image. Any other geo id selects the "Other" variant.
        /// </summary>
        private const int GEO_ID_CHINA = 45;
        private const int GEO_ID_JAPAN = 122;

        /// <summary>
        /// Manifest resource name template. {0} is filled with the full culture code, then the
        /// language code, then "en", until a stream is found.
        /// </summary>
        private const string StringsResourceFormat = "FenleRix.Resources.Strings.{0}.Strings.xml";

        public static readonly DependencyProperty CoreWindowProperty = DependencyProperty.Register("CoreWindow", typeof(ICoreUI), typeof(DeviceView), new PropertyMetadata(null));
        public static readonly DependencyProperty PointClickOptionsProperty = DependencyProperty.Register("PointClickOptions", typeof(ObservableCollection<IGestureOption>), typeof(DeviceView), new PropertyMetadata(null));
        public static readonly DependencyProperty GestureOptionsProperty = DependencyProperty.Register("GestureOptions", typeof(ObservableCollection<IGestureOption>), typeof(DeviceView), new PropertyMetadata(null));
        public static readonly DependencyProperty DeviceNameProperty = DependencyProperty.Register("DeviceName", typeof(string), typeof(DeviceView), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsFnInversionOffProperty = DependencyProperty.Register("IsFnInversionOff", typeof(bool), typeof(DeviceView), new PropertyMetadata(false));
        public static readonly DependencyProperty FirmwareVersionProperty = DependencyProperty.Register("FirmwareVersion", typeof(string), typeof(DeviceView), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsKeyCapsDisabledProperty = DependencyProperty.Register("IsKeyCapsDisabled", typeof(bool), typeof(DeviceGlobalsControl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsKeyScrollDisabledProperty = DependencyProperty.Register("IsKeyScrollDisabled", typeof(bool), typeof(DeviceGlobalsControl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsKeyInsertDisabledProperty = DependencyProperty.Register("IsKeyInsertDisabled", typeof(bool), typeof(DeviceGlobalsControl), new PropertyMetadata(false));
        public static readonly DependencyProperty IsKeyWinDisabledProperty = DependencyProperty.Register("IsKeyWinDisabled", typeof(bool), typeof(DeviceGlobalsControl), new PropertyMetadata(false));

        /// <summary>
        /// Null until SetDeviceModel runs. Every Reset* method and every settings handler reads
        /// DeviceModel.Device through it.
        /// </summary>
        private DeviceViewModel _viewModel;
        /// <summary>
        /// Non-null only while a key's options overlay is open. It is set together with _activeKey
        /// in Key_Click and cleared together with it in KeyboardTabShade_MouseDown.
        /// </summary>
        private KeyHandlerOptionsControl _keyOpts;
        /// <summary>
        /// Hover pointer for the key under the mouse. ZoomButton_MouseEnter creates it and
        /// ClearKeyPointer removes it.
        /// </summary>
        private KeyFunctionPointerControl _keyPointer;
        private ZoomButton _activeKey;
        private FenleRix.Models.Device.VideoInfo.VideoInfo _videoInfo;
        /// <summary>
        /// Records which user action started an update flow: Manual from ManualUpdateStarted, Video
        /// from VideoDownload_Click. ReturnFromModal and SoftwareUpdates read it to decide whether
        /// to show dialogs, and reset it to None.
        /// </summary>
        private UpdateTypes _curUpdateType;
        /// <summary>
        /// Counts timer ticks since the last UpdateVideoPlayback. VideoTimer_Tick stops playback
        /// when it reaches 21.
        /// </summary>
        private int _videoLoopCount;
        private bool _isVideoPresent;
        /// <summary>
        /// Keeps a second background video load from starting while one is in flight.
        /// LoadVideoCompleted clears it.
        /// </summary>
        private bool _isVideoLoading;
        private bool _isVideoLoaded;
        /// <summary>
        /// Set when a video update check is sent and cleared when SoftwareUpdates receives a result
        /// for the video, so LoadVideoCompleted does not send another check meanwhile.
        /// </summary>
        private bool _isVideoUpdating;
        /// <summary>
        /// The first SelectionChanged that passes the source filter only flips this flag and does
        /// not update playback; later changes do. The flag is never reset, so this happens once per
        /// list.
        /// </summary>
        private bool _hasPointClickOptionsChanged;
        private bool _hasGestureOptionsChanged;
        /// <summary>
        /// Set when Loaded fires before the model has arrived. SetDeviceModel then replays
        /// DeviceView_Loaded.
        /// </summary>
        private bool _isWaitingForLoad;
        private bool _isAllLoadingComplete;
        private Storyboard _moreTransitionIn;
        private Storyboard _moreTransitionOut;
        private bool _isModelLoaded;

        /// <summary>
        /// Start and length of the clip now looping. UpdateVideoPlayback sets both, the timer
        /// interval equals the length, and each tick seeks back to the start.
        /// </summary>
        private TimeSpan _lastMediaDuration = TimeSpan.Zero;
        private TimeSpan _lastMediaPosition = TimeSpan.Zero;
        private DispatcherTimer _timer = new DispatcherTimer();
        /// <summary>
        /// The first LoadVideoCompleted never sends an update check, even when the video file is
        /// missing; later calls may.
        /// </summary>
        private bool _firstVideoLoad = true;
        /// <summary>
        /// Cleared by FadeIn. AddedToView replays FadeIn only once the first render has happened
        /// through the Loaded path.
        /// </summary>
        private bool _firstRender = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public ushort DeviceId
        {
            get { return DEVICE_ID; }
        }

        /// <summary>
        /// Builds a new BitmapImage from this assembly's pack URI on every read. OnLoad caching
        /// decodes the whole image at EndInit, and IgnoreImageCache forces a fresh decode. If
        /// initialization throws, the exception is swallowed and the uninitialized image is
        /// returned, not null.
        /// </summary>
        public BitmapImage DeviceImage
        {
            get
            {
                BitmapImage image = new BitmapImage();
                string assemblyName = GetType().Assembly.GetName().Name;
                string uri = string.Format("pack://application:,,,/{0};component/Resources/Images/Keyboard.png", assemblyName);
                try
                {
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    image.UriSource = new Uri(uri);
                    image.EndInit();
                }
                catch (Exception)
                {
                }
                return image;
            }
        }

        /// <summary>
        /// Calls DeviceImage, so each read decodes the image again and returns a new brush.
        /// </summary>
        public ImageBrush DeviceImageBrush
        {
            get
            {
                return new ImageBrush
                {
                    ImageSource = DeviceImage,
                    Stretch = Stretch.Uniform,
                    AlignmentX = AlignmentX.Center,
                    AlignmentY = AlignmentY.Center
                };
            }
        }

        public Point DeviceImagePoint
        {
            get { return new Point(25d, 134d); }
        }

        public Size DeviceImageSize
        {
            get { return new Size(950d, 327d); }
        }

        public DeviceViewModel DeviceModel
        {
            get { return _viewModel; }
            protected set { _viewModel = value; }
        }

        /// <summary>
        /// Returns this control, so callers that only hold IDeviceUI can place it in the visual
        /// tree.
        /// </summary>
        public UserControl Actual
        {
            get { return this; }
        }

        /// <summary>
        /// Set only by the two-argument constructor. FadeIn, CheckDeviceButtonState and the modal
        /// and area methods dereference it without a null check, so they depend on that constructor
        /// having run.
        /// </summary>
        public ICoreUI CoreWindow
        {
            get { return (ICoreUI)GetValue(CoreWindowProperty); }
            private set { SetValue(CoreWindowProperty, value); }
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

        public string DeviceName
        {
            get { return (string)GetValue(DeviceNameProperty); }
            set { SetValue(DeviceNameProperty, value); }
        }

        public bool IsFnInversionOff
        {
            get { return (bool)GetValue(IsFnInversionOffProperty); }
            set { SetValue(IsFnInversionOffProperty, value); }
        }

        public string FirmwareVersion
        {
            get { return (string)GetValue(FirmwareVersionProperty); }
            set { SetValue(FirmwareVersionProperty, value); }
        }

        /// <summary>
        /// The setter updates the dependency property and also raises PropertyChanged, so bindings
        /// that listen through INotifyPropertyChanged see the change. The other three key flags
        /// follow the same pattern.
        /// </summary>
        public bool IsKeyCapsDisabled
        {
            get { return (bool)GetValue(IsKeyCapsDisabledProperty); }
            set
            {
                SetValue(IsKeyCapsDisabledProperty, value);
                OnPropertyChanged("IsKeyCapsDisabled");
            }
        }

        public bool IsKeyScrollDisabled
        {
            get { return (bool)GetValue(IsKeyScrollDisabledProperty); }
            set
            {
                SetValue(IsKeyScrollDisabledProperty, value);
                OnPropertyChanged("IsKeyScrollDisabled");
            }
        }

        public bool IsKeyInsertDisabled
        {
            get { return (bool)GetValue(IsKeyInsertDisabledProperty); }
            set
            {
                SetValue(IsKeyInsertDisabledProperty, value);
                OnPropertyChanged("IsKeyInsertDisabled");
            }
        }

        public bool IsKeyWinDisabled
        {
            get { return (bool)GetValue(IsKeyWinDisabledProperty); }
            set
            {
                SetValue(IsKeyWinDisabledProperty, value);
                OnPropertyChanged("IsKeyWinDisabled");
            }
        }

        /// <summary>
        /// Uses the same geo-id choice as the constructor: geo id 45 gives KeyboardLogoChina.png,
        /// 122 gives KeyboardLogoJapan.png, anything else gives KeyboardLogoOther.png. Unlike
        /// DeviceImage, it returns null when initialization throws.
        /// </summary>
        public ImageSource KeyboardLogoImageSource
        {
            get
            {
                int geoId = RegionHelper.GetUserGeoId();
                string region = GEO_ID_CHINA == geoId ? "China" : GEO_ID_JAPAN == geoId ? "Japan" : "Other";
                BitmapImage image = new BitmapImage();
                string assemblyName = GetType().Assembly.GetName().Name;
                string uri = string.Format("pack://application:,,,/{0};component/Resources/Images/KeyboardLogo{1}.png", assemblyName, region);
                try
                {
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    image.UriSource = new Uri(uri);
                    image.EndInit();
                }
                catch (Exception)
                {
                    return null;
                }
                return image;
            }
        }

        /// <summary>
        /// True once SetDeviceModel has run; it is never set back to false.
        /// </summary>
        public bool IsModelLoaded
        {
            get { return _isModelLoaded; }
        }

        public DeviceView()
        {
            // DataContext is set before InitializeComponent so the XAML bindings resolve against
            // this view's own properties while it loads.
            DataContext = this;
            InitializeComponent();
            // Loaded is registered with AddHandler after InitializeComponent. It may fire before
            // the model exists, which DeviceView_Loaded handles by deferring.
            AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(DeviceView_Loaded));
            _timer.Tick += VideoTimer_Tick;

            string assemblyName = GetType().Assembly.GetName().Name;
            string packBase = string.Format("pack://application:,,,/{0};component/", assemblyName);
            int geoId = RegionHelper.GetUserGeoId();
            ResourceDictionary regionDictionary = new ResourceDictionary();
            if (GEO_ID_CHINA == geoId)
            {
                regionDictionary.Source = new Uri(packBase + "Resources/Regions/China.xaml", UriKind.Absolute);
            }
            else if (GEO_ID_JAPAN == geoId)
            {
                regionDictionary.Source = new Uri(packBase + "Resources/Regions/Japan.xaml", UriKind.Absolute);
            }
            else
            {
                regionDictionary.Source = new Uri(packBase + "Resources/Regions/Other.xaml", UriKind.Absolute);
            }
            // Region resources are merged first and strings second. For a key found in both, the
            // later merged dictionary wins.
            Resources.MergedDictionaries.Add(regionDictionary);

            CultureObject culture = CultureHelper.GetCultureObject();
            StringDictionary strings = null;
            // Lookup falls back in three steps. If no strings resource exists for the full culture
            // code (for example "de-DE"), the language code ("de") is tried, then "en". If all
            // three are missing, no string resources are added and TryFindResource lookups for
            // those keys return null.
            Stream stream = OpenStringsStream(culture.FullNameCode);
            if (stream == null)
            {
                stream = OpenStringsStream(culture.LanguageCode);
            }
            if (stream == null)
            {
                stream = OpenStringsStream("en");
            }
            if (stream != null)
            {
                strings = ModelFactory<StringDictionary>.CreateModel(stream);
            }
            if (strings != null)
            {
                ResourceDictionary stringResources = new ResourceDictionary();
                foreach (StringDictionaryElement element in strings.Strings)
                {
                    // Each StringDictionaryElement becomes a resource keyed by its Key.
                    // ResourceDictionary.Add throws on a duplicate key, so the keys in one strings
                    // file must be unique.
                    stringResources.Add(element.Key, element.Text);
                }
                Resources.MergedDictionaries.Add(stringResources);
            }
        }

        /// <summary>
        /// Shares CoreWindow with the child controls through their attached setters. It then starts
        /// the model load on a thread-pool thread through the delegate's BeginInvoke, with no
        /// callback or EndInvoke, and starts the video load. Both results come back later on the UI
        /// thread.
        /// </summary>
        public DeviceView(ICoreUI parent, ushort devId)
            : this()
        {
            CoreWindow = parent;
            DeviceGlobalsControl.SetCoreUI(DeviceGlobalsCtl, parent);
            SoftwareInfoControl.SetCoreUI(SoftwareInfoCtl, parent);
            SoftwareInfoControl.SetDeviceUI(SoftwareInfoCtl, this);
            MainWindow.LoadDeviceModelDelegate loadModel = new MainWindow.LoadDeviceModelDelegate(LoadDeviceModelAsync);
            // parent.Actual is passed because the delegate takes the MainWindow, whose dispatcher
            // the background method needs to marshal its result back.
            loadModel.BeginInvoke(parent.Actual, devId, null, null);
            LoadVideo();
        }

        /// <summary>
        /// Returns null when the resource name is absent, since GetManifestResourceStream yields
        /// null then, and also when the call throws. The fallback chain in the constructor relies
        /// on that null.
        /// </summary>
        private static Stream OpenStringsStream(string cultureCode)
        {
            try
            {
                return Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format(StringsResourceFormat, cultureCode));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs twice at most in practice: once from the Loaded event, and once more from
        /// SetDeviceModel if Loaded came first. Only the run after the model exists caches the
        /// storyboards, sets the placeholder firmware text, focuses the keyboard tab and queues
        /// FadeIn.
        /// </summary>
        private void DeviceView_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_isModelLoaded)
            {
                _isWaitingForLoad = true;
                return;
            }
            _moreTransitionIn = MoreGrid.TryFindResource("MoreTransitionInStoryboard") as Storyboard;
            _moreTransitionOut = MoreGrid.TryFindResource("MoreTransitionOutStoryboard") as Storyboard;
            // Shows the label followed by " Querying..." until FirmwareChanged replaces it with
            // the reported version.
            FirmwareVersion = string.Concat(TryFindResource("More:FirmwareVersion"), " Querying...");
            KeyboardTabItem.Focus();
            Keyboard.Focus(KeyboardTabItem);
            // Queued at Loaded priority instead of called directly, so FadeIn runs after layout
            // and render work already waiting on the dispatcher.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(FadeIn));
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the DeviceViewModel is built off the UI thread. The
        /// model is always built for DEVICE_ID; devId is only forwarded with it to
        /// MainWindow.LoadDeviceModelCompleted on the UI thread.
        /// </summary>
        private void LoadDeviceModelAsync(MainWindow parent, ushort devId)
        {
            DeviceViewModel model = new DeviceViewModel(DEVICE_ID);
            parent.Actual.Dispatcher.BeginInvoke(new MainWindow.LoadDeviceModelCompletedDelegate(parent.Actual.LoadDeviceModelCompleted), DispatcherPriority.Normal, model, devId);
        }

        /// <summary>
        /// A missing resource or one that is not a Storyboard is skipped silently, so callers need
        /// no null checks.
        /// </summary>
        private static void TryBeginStoryboard(FrameworkElement owner, string key)
        {
            Storyboard storyboard = owner.TryFindResource(key) as Storyboard;
            if (storyboard != null)
            {
                storyboard.Begin();
            }
        }

        /// <summary>
        /// When the main window defines UrlBase, it prefixes the device, Unifying and support paths
        /// from this view's resources. If a path resource is missing, string.Concat leaves just the
        /// base. Without UrlBase the link controls are left unchanged.
        /// </summary>
        private void FadeIn()
        {
            string urlBase = CoreWindow.Actual.TryFindResource("UrlBase") as string;
            if (urlBase != null)
            {
                string deviceUrl = TryFindResource("URL:Device") as string;
                DeviceBrowserButton.Content = urlBase + deviceUrl;
                ConnectivityCtl.SetUnifyingUrl(string.Concat(urlBase, TryFindResource("URL:Unifying")));
                SoftwareInfoCtl.SetSupportUrl(string.Concat(urlBase, TryFindResource("URL:Support")));
            }
            TryBeginStoryboard(PresentationGrid, "FadeInStoryboard");
            TryBeginStoryboard(KeyboardTabContent, "KeysComeInStoryboard");
            _firstRender = false;
        }

        /// <summary>
        /// Only the first feature with FEATURE_GESTURES is used, because of the break. Its gestures
        /// for the requested tab are grouped by Index and emitted in ascending Index order;
        /// gestures sharing an Index keep their original order. OS bounds are inclusive and a
        /// missing bound means no limit. With osVersion 6.1, a gesture with minimum 6.2 is dropped,
        /// while one with maximum 6.1 is kept.
        /// </summary>
        private List<Gesture> GetTabGestures(int uiTab, double osVersion)
        {
            List<Gesture> result = new List<Gesture>();
            foreach (Feature feature in DeviceModel.Device.Features)
            {
                if (FEATURE_GESTURES != feature.FeatureId)
                {
                    continue;
                }

                Dictionary<short, List<Gesture>> gesturesByIndex = new Dictionary<short, List<Gesture>>();
                foreach (Gesture gesture in feature.Gestures)
                {
                    if (uiTab != gesture.UITab)
                    {
                        continue;
                    }
                    if (gesturesByIndex.ContainsKey(gesture.Index))
                    {
                        gesturesByIndex[gesture.Index].Add(gesture);
                    }
                    else
                    {
                        gesturesByIndex.Add(gesture.Index, new List<Gesture> { gesture });
                    }
                }

                // OrderBy sorts the dictionary's groups by key, because Dictionary enumeration
                // order is not defined.
                foreach (KeyValuePair<short, List<Gesture>> group in gesturesByIndex.OrderBy(pair => pair.Key))
                {
                    foreach (Gesture gesture in group.Value)
                    {
                        if (gesture.MinimumOSVersion.HasValue && !(osVersion >= gesture.MinimumOSVersion.Value))
                        {
                            continue;
                        }
                        if (gesture.MaximumOSVersion.HasValue && !(osVersion <= gesture.MaximumOSVersion.Value))
                        {
                            continue;
                        }
                        result.Add(gesture);
                    }
                }
                break;
            }
            return result;
        }

        /// <summary>
        /// Calls CleanUp on every old option before dropping it, then assigns new collections to
        /// the dependency properties so the bound lists rebind. Tab 1 accepts the "select" and
        /// "slider" classes and tab 2 only "select"; gestures of any other class are left out. Each
        /// list selects its first option when it has one.
        /// </summary>
        private void ResetGestureOptions()
        {
            double osVersion = OsVersionHelper.getDoubleOsVersion();

            if (PointClickOptions != null)
            {
                foreach (IGestureOption option in PointClickOptions)
                {
                    option.CleanUp();
                }
                PointClickOptions.Clear();
            }
            PointClickOptions = new ObservableCollection<IGestureOption>();
            foreach (Gesture gesture in GetTabGestures(1, osVersion))
            {
                if (gesture.Class.Equals("select"))
                {
                    PointClickOptions.Add(new GestureOptionSelect(this, gesture));
                }
                else if (gesture.Class.Equals("slider"))
                {
                    PointClickOptions.Add(new GestureOptionSlider(this, gesture));
                }
            }
            if (PointClickOptions.Count > 0)
            {
                PointClickOptionsList.SelectedItem = PointClickOptions[0];
            }

            if (GestureOptions != null)
            {
                foreach (IGestureOption option in GestureOptions)
                {
                    option.CleanUp();
                }
                GestureOptions.Clear();
            }
            GestureOptions = new ObservableCollection<IGestureOption>();
            foreach (Gesture gesture in GetTabGestures(2, osVersion))
            {
                if (gesture.Class.Equals("select"))
                {
                    GestureOptions.Add(new GestureOptionSelect(this, gesture));
                }
            }
            if (GestureOptions.Count > 0)
            {
                GestureOptionsList.SelectedItem = GestureOptions[0];
            }
        }

        /// <summary>
        /// Uses the last "fnInversionState" parameter found. IsFnInversionOff is true for any value
        /// other than exactly "1". If the feature or parameter is missing, the property keeps its
        /// previous value.
        /// </summary>
        private void ResetFnInversion()
        {
            foreach (Feature feature in DeviceModel.Device.Features)
            {
                if (FEATURE_FN_INVERSION != feature.FeatureId)
                {
                    continue;
                }
                foreach (Parameter parameter in feature.Parameters)
                {
                    if (parameter.Name.Equals("fnInversionState"))
                    {
                        // FnInversion_Checked writes "0" when the box is checked, so a checked box
                        // corresponds to IsFnInversionOff being true.
                        IsFnInversionOff = !parameter.Value.Equals("1");
                    }
                }
            }
        }

        /// <summary>
        /// Maps four parameter names to the four key flags. A value of "1" marks the key disabled
        /// and any other value marks it enabled. Unknown parameter names are ignored, and flags
        /// with no matching parameter keep their value.
        /// </summary>
        private void ResetDisabledKeys()
        {
            foreach (Feature feature in DeviceModel.Device.Features)
            {
                if (FEATURE_DISABLE_KEYS != feature.FeatureId)
                {
                    continue;
                }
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

        /// <summary>
        /// Returns early while a load is in flight, so repeated clicks start only one background
        /// load. The flag is cleared in LoadVideoCompleted.
        /// </summary>
        private void LoadVideo()
        {
            if (_isVideoLoading)
            {
                return;
            }
            _isVideoLoading = true;
            MainWindow.LoadVideoDelegate loadVideo = new MainWindow.LoadVideoDelegate(LoadVideoAsync);
            loadVideo.BeginInvoke(CoreWindow.Actual, DEVICE_ID, null, null);
        }

        /// <summary>
        /// Runs on a thread-pool thread. It builds the folder
        /// &lt;AppSystemSettings&gt;\devices\4032 and the model name 4032_Win8_Video when osVersion
        /// is at least 8, otherwise 4032_Win7_Video, then posts the result, possibly null, to
        /// MainWindow.LoadVideoCompleted.
        /// </summary>
        private void LoadVideoAsync(MainWindow parent, ushort devId)
        {
            double osVersion = OsVersionHelper.getDoubleOsVersion();
            string folder = string.Format("{0}\\devices\\{1:x}", Calbelia.SpecialFolder.GetFolderPath(Calbelia.SpecialFolder.SpecialFolderId.AppSystemSettings), DEVICE_ID);
            string modelName = string.Format(osVersion >= 8d ? "{0:x}_Win8_Video" : "{0:x}_Win7_Video", DEVICE_ID);
            FenleRix.Models.Device.VideoInfo.VideoInfo videoInfo = ModelFactory<FenleRix.Models.Device.VideoInfo.VideoInfo>.CreateModel(modelName, new string[] { folder });
            parent.Actual.Dispatcher.BeginInvoke(new MainWindow.LoadVideoCompletedDelegate(parent.Actual.LoadVideoCompleted), DispatcherPriority.Normal, videoInfo, devId);
        }

        /// <summary>
        /// Reached through SetVideoInfo. With osVersion 8 or above it looks for
        /// &lt;AppSystemSettings&gt;\devices\4032\4032_Win8.wmv. Playback starts only when that
        /// file exists and video info was loaded. Otherwise one update check is sent, except on the
        /// first load or while a check is already pending.
        /// </summary>
        private void LoadVideoCompleted()
        {
            double osVersion = OsVersionHelper.getDoubleOsVersion();
            StringBuilder videoPath = new StringBuilder();
            videoPath.Append(Calbelia.SpecialFolder.GetFolderPath(Calbelia.SpecialFolder.SpecialFolderId.AppSystemSettings));
            videoPath.Append(string.Format("\\devices\\{0:x}\\{0:x}_", DEVICE_ID));
            videoPath.Append(osVersion >= 8d ? "Win8.wmv" : "Win7.wmv");
            _isVideoLoading = false;
            if (File.Exists(videoPath.ToString()) && _videoInfo != null)
            {
                _isVideoLoaded = true;
                _isVideoPresent = true;
                // Playback is set up in three steps: point the player at the file, swap the
                // placeholder for the player, and start playing. MediaOpened then calls
                // UpdateVideoPlayback to seek to the right clip.
                VideoPlayerActual.Source = new Uri(videoPath.ToString(), UriKind.RelativeOrAbsolute);
                VideoPlayerPlaceholder.Visibility = Visibility.Hidden;
                VideoPlayerActual.Visibility = Visibility.Visible;
                VideoPlayerActual.Play();
            }
            else if (!_isVideoUpdating && !_firstVideoLoad)
            {
                TaihoCore.SendDeviceVideoUpdateCheck(DEVICE_ID);
                _isVideoUpdating = true;
            }
            // Cleared after the first completion whatever branch ran, so only later loads may
            // trigger an update check.
            _firstVideoLoad = false;
        }

        /// <summary>
        /// Fades the device-list button in when more than one device is present and out when fewer
        /// than two are, acting only when the button's visibility disagrees. The animation is
        /// queued at ContextIdle, after pending input and render work.
        /// </summary>
        private void CheckDeviceButtonState()
        {
            if (CoreWindow.Actual.DeviceStatusCollection.Count > 1 && YourDevicesButton.Visibility != Visibility.Visible)
            {
                Dispatcher.BeginInvoke(new Action(() => TryBeginStoryboard(YourDevicesButton, "FadeInStoryboard")), DispatcherPriority.ContextIdle);
            }
            if (CoreWindow.Actual.DeviceStatusCollection.Count < 2 && YourDevicesButton.Visibility == Visibility.Visible)
            {
                Dispatcher.BeginInvoke(new Action(() => TryBeginStoryboard(YourDevicesButton, "FadeOutStoryboard")), DispatcherPriority.ContextIdle);
            }
        }

        private void FadeIn_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hooked in XAML to a DoubleAnimation's Completed. The view is hidden only when that
        /// animation finishes.
        /// </summary>
        private void FadeOut_Completed(object sender, EventArgs e)
        {
            CoreWindow.HideDeviceView();
        }

        /// <summary>
        /// Reports full load completion to the core window once the model is present. Video loading
        /// does not gate it.
        /// </summary>
        private void CheckLoadingCompleted()
        {
            if (_isModelLoaded)
            {
                _isAllLoadingComplete = true;
                CoreWindow.DeviceFullLoadComplete(DEVICE_ID);
            }
        }

        /// <summary>
        /// Assigns the model before anything else, because the replayed Loaded handler and the
        /// Reset* methods read DeviceModel. The deferred Loaded replay runs first, and its flag is
        /// cleared afterwards.
        /// </summary>
        public void SetDeviceModel(DeviceViewModel model)
        {
            _viewModel = model;
            DeviceName = model.DeviceName;
            _isModelLoaded = true;
            if (_isWaitingForLoad)
            {
                DeviceView_Loaded(this, null);
                _isWaitingForLoad = false;
            }
            ResetGestureOptions();
            ResetFnInversion();
            ResetDisabledKeys();
            CheckLoadingCompleted();
        }

        /// <summary>
        /// vInfo may be null when the model could not be created. LoadVideoCompleted then skips
        /// playback and may request an update.
        /// </summary>
        public void SetVideoInfo(FenleRix.Models.Device.VideoInfo.VideoInfo vInfo)
        {
            _videoInfo = vInfo;
            LoadVideoCompleted();
        }

        /// <summary>
        /// On the first display FadeIn comes from the Loaded path. Later additions replay it here,
        /// and the device button state is refreshed on every addition.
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
        {
        }

        public void EnableAreas()
        {
            SetAreasTabStop(true);
        }

        public void DisableAreas()
        {
            SetAreasTabStop(false);
        }

        /// <summary>
        /// Only the tab control, its TabItems and the direct Control children of KeyboardTabContent
        /// change; nested elements keep their own tab stop. Key_Click disables areas before adding
        /// the options overlay, so the overlay itself stays tabbable.
        /// </summary>
        private void SetAreasTabStop(bool isTabStop)
        {
            DeviceTabControl.IsTabStop = isTabStop;
            foreach (TabItem tabItem in DeviceTabControl.Items)
            {
                if (tabItem != null)
                {
                    tabItem.IsTabStop = isTabStop;
                }
            }
            foreach (UIElement child in KeyboardTabContent.Children)
            {
                Control control = child as Control;
                if (control != null)
                {
                    control.IsTabStop = isTabStop;
                }
            }
        }

        public void ShowModal(ModalTypes type, string message)
        {
            CoreWindow.ShowModal(type, message);
        }

        /// <summary>
        /// Acts only on the InteractiveUpdates modal during a manual update. Continue installs the
        /// pending updates and keeps the Manual state for the result events; any other button ends
        /// the manual flow.
        /// </summary>
        public void ReturnFromModal(ModalTypes type, ButtonTypes button)
        {
            if (ModalTypes.InteractiveUpdates == type && UpdateTypes.Manual == _curUpdateType)
            {
                if (button == ButtonTypes.Continue)
                {
                    TaihoCore.SendInstallPendingUpdates();
                    return;
                }
                _curUpdateType = UpdateTypes.None;
            }
        }

        /// <summary>
        /// Replaces the device with DeviceModel.DefaultDevice, persists it and tells the core, then
        /// rebuilds every piece of UI state derived from it, including the child controls' own
        /// state.
        /// </summary>
        public void RestoreDefaults()
        {
            DeviceModel.Device = DeviceModel.DefaultDevice;
            DeviceFactory.SerializeDevice(DeviceModel.Device);
            TaihoCore.SendRestoreDefaults(DEVICE_ID);
            ResetGestureOptions();
            ResetFnInversion();
            ResetDisabledKeys();
            DeviceGlobalsCtl.Reset();
            SoftwareInfoCtl.Reset();
        }

        /// <summary>
        /// Forwards keystrokes only while a key options overlay is open; otherwise they are
        /// dropped.
        /// </summary>
        public void ExternalKeyFeeder(int vkCode, bool shift, bool control, bool alt, bool win)
        {
            if (_keyOpts == null)
            {
                return;
            }
            _keyOpts.ExternalKeyFeeder(vkCode, shift, control, alt, win);
        }

        /// <summary>
        /// Escape closes the More layer first if it is visible, otherwise the open key overlay.
        /// Handled is set on the same args, which are returned so the caller can stop further
        /// processing.
        /// </summary>
        public KeyEventArgs ExternalKeyDown(KeyEventArgs e)
        {
            if (MoreShade.Visibility == Visibility.Visible)
            {
                if (Key.Escape == e.Key)
                {
                    MoreLayerClose_Click(this, null);
                    e.Handled = true;
                }
            }
            else if (_activeKey != null && Key.Escape == e.Key)
            {
                KeyboardTabShade_MouseDown(this, null);
                e.Handled = true;
            }
            return e;
        }

        public void ManualUpdateStarted()
        {
            _curUpdateType = UpdateTypes.Manual;
        }

        /// <summary>
        /// SelectionChanged bubbles up from nested list boxes and combo boxes. Only a real tab
        /// switch, whose Source is a TabControl, closes an open key overlay, saving its changes.
        /// </summary>
        private void DeviceTab_Changed(object sender, SelectionChangedEventArgs e)
        {
            if (_keyOpts != null && e.Source is TabControl)
            {
                KeyboardTabShade_MouseDown(sender, null);
            }
        }

        /// <summary>
        /// A click while an overlay is open closes the current one instead of opening a second.
        /// Otherwise it removes the hover pointer, disables tabbing, and shows the overlay at
        /// z-index 150 under the shade. The pointer uses 200, so it draws above the overlay.
        /// </summary>
        private void Key_Click(object sender, RoutedEventArgs e)
        {
            if (_activeKey != null)
            {
                KeyboardTabShade_MouseDown(sender, null);
                return;
            }
            ClearKeyPointer();
            DisableAreas();
            _keyOpts = new KeyHandlerOptionsControl(this, (FrameworkElement)sender, FEATURE_REPROG_KEYS);
            Panel.SetZIndex(_keyOpts, 150);
            _activeKey = (ZoomButton)sender;
            _activeKey.IsChecked = true;
            _activeKey.IsEnabled = true;
            KeyboardTabContent.Children.Add(_keyOpts);
            KeyboardTabShade.IsEnabled = true;
            KeyboardTabShade.Visibility = Visibility.Visible;
            CoreWindow.DisableAreas();
        }

        /// <summary>
        /// Also called from code with null args, for Escape, key re-clicks and tab changes, hence
        /// the null check. Save runs before CleanUp, so the overlay's edits are kept before it is
        /// torn down.
        /// </summary>
        private void KeyboardTabShade_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_keyOpts != null)
            {
                _keyOpts.Save();
                CoreWindow.EnableAreas();
                KeyboardTabShade.Visibility = Visibility.Hidden;
                KeyboardTabContent.Children.Remove(_keyOpts);
                _activeKey.IsChecked = false;
                _activeKey = null;
                _keyOpts.CleanUp();
                _keyOpts = null;
                EnableAreas();
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds a new pointer for the hovered key; ZoomButton_MouseLeave removes it again through
        /// ClearKeyPointer.
        /// </summary>
        private void ZoomButton_MouseEnter(object sender, MouseEventArgs e)
        {
            _keyPointer = new KeyFunctionPointerControl(this, (FrameworkElement)sender, FEATURE_REPROG_KEYS);
            Panel.SetZIndex(_keyPointer, 200);
            KeyboardTabContent.Children.Add(_keyPointer);
        }

        private void ZoomButton_MouseLeave(object sender, MouseEventArgs e)
        {
            ClearKeyPointer();
        }

        private void ClearKeyPointer()
        {
            if (_keyPointer != null)
            {
                KeyboardTabContent.Children.Remove(_keyPointer);
                _keyPointer.CleanUp();
                _keyPointer = null;
            }
        }

        /// <summary>
        /// Sends the firmware query on every open so FirmwareChanged can replace the "Querying..."
        /// text. It also lowers the main chrome and disables areas, which
        /// MoreTransitionOut_Completed reverses.
        /// </summary>
        private void MoreButton_Click(object sender, RoutedEventArgs e)
        {
            TaihoCore.SendDeviceFirmwareVersionQuery(DEVICE_ID);
            MoreShade.Visibility = Visibility.Visible;
            MoreLayer.Visibility = Visibility.Visible;
            CoreWindow.LowerMainChrome();
            CoreWindow.DisableAreas();
            DisableAreas();
            if (_moreTransitionIn != null)
            {
                _moreTransitionIn.Begin();
            }
        }

        /// <summary>
        /// Only starts the out storyboard; MoreTransitionOut_Completed does the hiding. Closing
        /// therefore depends on DeviceView_Loaded having found the storyboard.
        /// </summary>
        private void MoreLayerClose_Click(object sender, RoutedEventArgs e)
        {
            if (_moreTransitionOut != null)
            {
                _moreTransitionOut.Begin();
            }
        }

        /// <summary>
        /// Reverses MoreButton_Click's steps and resets the More tabs to the first one for the next
        /// open.
        /// </summary>
        private void MoreTransitionOut_Completed(object sender, EventArgs e)
        {
            EnableAreas();
            CoreWindow.EnableAreas();
            CoreWindow.RaiseMainChrome();
            MoreShade.Visibility = Visibility.Hidden;
            MoreLayer.Visibility = Visibility.Hidden;
            MoreTabControl.SelectedIndex = 0;
        }

        private void RestoreButton_Click(object sender, RoutedEventArgs e)
        {
            ShowModal(ModalTypes.RestoreDefaults, TryFindResource("Modal:RestoreDefaultsWarning") as string);
        }

        /// <summary>
        /// Handles both Checked and Unchecked. Checked writes "0" and unchecked writes "1". The
        /// device is then persisted and the change is sent with 0 as the final argument in both
        /// cases.
        /// </summary>
        private void FnInversion_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            foreach (Feature feature in DeviceModel.Device.Features)
            {
                if (FEATURE_FN_INVERSION != feature.FeatureId)
                {
                    continue;
                }
                foreach (Parameter parameter in feature.Parameters)
                {
                    if (parameter.Name.Equals("fnInversionState"))
                    {
                        parameter.Value = checkBox.IsChecked == true ? "0" : "1";
                    }
                }
            }
            DeviceFactory.SerializeDevice(DeviceModel.Device);
            TaihoCore.SendFeatureSettingsChange(DEVICE_ID, FEATURE_FN_INVERSION, 0);
        }

        /// <summary>
        /// The checkbox's Tag names the parameter. For Tag "capsLockKey" and a checked box, the
        /// parameter becomes "1", the device is serialized, and 1 is sent. Serialization and
        /// sending happen inside the loop, once for each matching parameter.
        /// </summary>
        private void DisableKey_Changed(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            string parameterName = checkBox.Tag.ToString();
            string value = checkBox.IsChecked.Value ? "1" : "0";
            foreach (Feature feature in DeviceModel.Device.Features)
            {
                if (FEATURE_DISABLE_KEYS != feature.FeatureId)
                {
                    continue;
                }
                foreach (Parameter parameter in feature.Parameters)
                {
                    if (parameter.Name.Equals(parameterName))
                    {
                        parameter.Value = value;
                        DeviceFactory.SerializeDevice(DeviceModel.Device);
                        TaihoCore.SendFeatureSettingsChange(DEVICE_ID, FEATURE_DISABLE_KEYS, (ushort)(checkBox.IsChecked.Value ? 1 : 0));
                    }
                }
            }
        }

        /// <summary>
        /// Marks the flow as a user video download so failure results show a dialog. LoadVideo then
        /// re-checks the file and, if it is still missing, requests the update.
        /// </summary>
        private void VideoDownload_Click(object sender, RoutedEventArgs e)
        {
            _curUpdateType = UpdateTypes.Video;
            LoadVideo();
        }

        /// <summary>
        /// ShowDeviceListView is called right away, not when the fade-out storyboard finishes.
        /// </summary>
        private void YourDevicesButton_Click(object sender, RoutedEventArgs e)
        {
            TryBeginStoryboard(PresentationGrid, "FadeOutStoryboard");
            CoreWindow.ShowDeviceListView();
        }

        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            HyperlinkButtonClickHelper.ProcessClick(sender);
        }

        private void VideoPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            UpdateVideoPlayback();
        }

        /// <summary>
        /// The player is stopped only if a video was loaded, while the loop timer is always
        /// stopped.
        /// </summary>
        public void StopVideo()
        {
            if (_isVideoLoaded)
            {
                VideoPlayerActual.Stop();
            }
            if (_timer != null)
            {
                _timer.Stop();
            }
        }

        /// <summary>
        /// The visible list decides which selection drives playback; if neither list is visible,
        /// the player is hidden and stopped. The first video gesture whose Id matches the selection
        /// sets the clip. If none matches, the previous start and length are reused, and playback
        /// restarts either way.
        /// </summary>
        public void UpdateVideoPlayback()
        {
            GestureOptionSelect selected;
            if (PointClickOptionsList.IsVisible)
            {
                selected = PointClickOptionsList.SelectedItem as GestureOptionSelect;
                VideoPlayerPanel.Visibility = Visibility.Visible;
            }
            else if (GestureOptionsList.IsVisible)
            {
                selected = GestureOptionsList.SelectedItem as GestureOptionSelect;
                VideoPlayerPanel.Visibility = Visibility.Visible;
            }
            else
            {
                VideoPlayerPanel.Visibility = Visibility.Hidden;
                StopVideo();
                return;
            }

            if (selected == null || !_isVideoLoaded)
            {
                return;
            }

            foreach (FenleRix.Models.Device.VideoInfo.Gesture videoGesture in _videoInfo.Gestures)
            {
                if (videoGesture == null || videoGesture.Id != selected.GestureId)
                {
                    continue;
                }

                // Clip 0 with tasks: the task whose Id equals the selected option's Id names the
                // clip. For example, option 3 picks task 3's clip. If no task or clip matches, the
                // previous values stay.
                if (videoGesture.Clip == 0 && videoGesture.Tasks.Count > 0)
                {
                    foreach (FenleRix.Models.Device.VideoInfo.Task task in videoGesture.Tasks)
                    {
                        if (task == null || selected.SelectedOption == null || task.Id != selected.SelectedOption.Id)
                        {
                            continue;
                        }
                        foreach (FenleRix.Models.Device.VideoInfo.Clip clip in _videoInfo.Clips)
                        {
                            if (clip != null && clip.Id == task.Clip)
                            {
                                _lastMediaPosition = TimeSpan.FromSeconds(clip.Begin);
                                _lastMediaDuration = TimeSpan.FromSeconds(clip.Duration);
                                break;
                            }
                        }
                        break;
                    }
                    break;
                }

                // A Clip between 1 and Clips.Count is looked up by Id in Clips.
                if (videoGesture.Clip > 0 && videoGesture.Clip <= _videoInfo.Clips.Count)
                {
                    foreach (FenleRix.Models.Device.VideoInfo.Clip clip in _videoInfo.Clips)
                    {
                        if (clip != null && clip.Id == videoGesture.Clip)
                        {
                            _lastMediaPosition = TimeSpan.FromSeconds(clip.Begin);
                            _lastMediaDuration = TimeSpan.FromSeconds(clip.Duration);
                            break;
                        }
                    }
                    break;
                }

                // Any other case plays the whole video from the start. MediaDuration is in 100-ns
                // units, and integer division truncates: 74,400,000 gives 7 seconds. When the
                // duration is not positive, 7.44 seconds is used.
                _lastMediaPosition = TimeSpan.Zero;
                _lastMediaDuration = VideoPlayerActual.MediaDuration > 0L
                    ? TimeSpan.FromSeconds(VideoPlayerActual.MediaDuration / 10000000L)
                    : TimeSpan.FromSeconds(7.44);
                break;
            }

            _videoLoopCount = 0;
            VideoPlayerActual.Stop();
            // Seconds are converted to 100-ns units, so a clip starting at 2.5 s seeks to
            // 25,000,000.
            VideoPlayerActual.MediaPosition = (long)(_lastMediaPosition.TotalSeconds * 1e7);
            VideoPlayerActual.Play();
            _timer.Stop();
            // The interval equals the clip length, so each tick marks the end of one pass.
            _timer.Interval = _lastMediaDuration;
            _timer.Start();
        }

        /// <summary>
        /// Each tick replays the clip from its start. The first play in UpdateVideoPlayback plus
        /// ticks 1 to 20 gives 21 passes; tick 21 stops the player and the timer.
        /// </summary>
        private void VideoTimer_Tick(object sender, EventArgs e)
        {
            _videoLoopCount++;
            if (_videoLoopCount >= 21)
            {
                VideoPlayerActual.Stop();
                _timer.Stop();
                return;
            }
            VideoPlayerActual.MediaPosition = (long)(_lastMediaPosition.TotalSeconds * 1e7);
            VideoPlayerActual.Play();
        }

        private void PointClickOptionsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Events bubbled from other nested selectors are ignored. Changes in a combo box
            // inside an option template do pass, so picking another option value re-selects the
            // clip.
            if (!(e.Source is ListBox) && !(e.Source is ComboBox))
            {
                return;
            }
            if (!_hasPointClickOptionsChanged)
            {
                _hasPointClickOptionsChanged = true;
                return;
            }
            UpdateVideoPlayback();
        }

        /// <summary>
        /// A visibility change, such as switching device tabs, shows or hides the player and
        /// restarts or stops playback.
        /// </summary>
        private void PointClickOptionsList_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateVideoPlayback();
        }

        private void GestureOptionsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(e.Source is ListBox) && !(e.Source is ComboBox))
            {
                return;
            }
            if (!_hasGestureOptionsChanged)
            {
                _hasGestureOptionsChanged = true;
                return;
            }
            UpdateVideoPlayback();
        }

        private void GestureOptionsList_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateVideoPlayback();
        }

        /// <summary>
        /// The main window maps the event to the icon brush and tooltip, so each device view shows
        /// the same icons.
        /// </summary>
        public void ConnectivityChanged(ConnectivityStatusChangedEventArgs e)
        {
            ConnectStatus.Background = CoreWindow.Actual.GetConnectivityIconBrush(e);
            ConnectStatusTooltip.Content = CoreWindow.Actual.GetConnectivityIconTooltip(e);
        }

        public void BatteryChanged(BatteryStatusChangedEventArgs e)
        {
            BatteryStatus.Background = CoreWindow.Actual.GetBatteryIconBrush(e);
            BatteryStatusTooltip.Content = CoreWindow.Actual.GetBatteryIconTooltip(e);
        }

        /// <summary>
        /// Replaces the "Querying..." placeholder with the label, a space and the reported version.
        /// </summary>
        public void FirmwareChanged(FirmwareVersionChangedEventArgs e)
        {
            FirmwareVersion = string.Concat(TryFindResource("More:FirmwareVersion"), " ", e.Version);
        }

        /// <summary>
        /// The firmware is queried again only while the More layer is open, so the shown version
        /// follows the arriving device.
        /// </summary>
        public void DeviceArrived(DeviceArrivedEventArgs e)
        {
            if (MoreLayer.Visibility == Visibility.Visible)
            {
                TaihoCore.SendDeviceFirmwareVersionQuery(DEVICE_ID);
            }
            CheckDeviceButtonState();
        }

        public void DeviceDeparted(DeviceDepartedEventArgs e)
        {
            CheckDeviceButtonState();
        }

        /// <summary>
        /// Video results for this device update video state, and show dialogs only for a
        /// user-started, non-automatic download. Other results matter only during a manual update.
        /// DownloadSuccess reloads asynchronously, so the completion runs after _isVideoUpdating
        /// has been cleared.
        /// </summary>
        public void SoftwareUpdates(SoftwareUpdateResultsEventArgs e)
        {
            if (SoftwareId.DeviceVideo == e.SwId && DEVICE_ID == e.DeviceId)
            {
                switch (e.Result)
                {
                    case SoftwareUpdateResult.DownloadSuccess:
                        LoadVideo();
                        _isVideoUpdating = false;
                        break;
                    case SoftwareUpdateResult.InstallFailure:
                    case SoftwareUpdateResult.NoUpdateAvailable:
                    case SoftwareUpdateResult.DownloadFailure:
                        _isVideoUpdating = false;
                        if (!e.AutomaticCheck && UpdateTypes.Video == _curUpdateType)
                        {
                            ShowModal(ModalTypes.GenericMessage, TryFindResource("Video:VideoFailDialog") as string);
                        }
                        break;
                    case SoftwareUpdateResult.NoInternetConnection:
                        _isVideoUpdating = false;
                        if (!e.AutomaticCheck && UpdateTypes.Video == _curUpdateType)
                        {
                            ShowModal(ModalTypes.GenericMessage, TryFindResource("UpdateStatus:NoInternetConnection") as string);
                        }
                        break;
                }
                if (UpdateTypes.Video == _curUpdateType)
                {
                    _curUpdateType = UpdateTypes.None;
                }
            }
            else if (UpdateTypes.Manual == _curUpdateType)
            {
                // Any ready update except device firmware and Unifying asks the user through the
                // interactive modal. ReturnFromModal handles the answer.
                if (e.SwId != SoftwareId.DeviceFirmware && e.SwId != SoftwareId.Unifying && e.Result == SoftwareUpdateResult.ReadyForInstallation)
                {
                    ShowModal(ModalTypes.InteractiveUpdates, TryFindResource("Modal:InteractiveUpdates") as string);
                }
                // NoUpdateAvailable and DownloadFailure use the muted brush; every other result
                // uses teal.
                string brushKey = SoftwareUpdateResult.NoUpdateAvailable == e.Result || SoftwareUpdateResult.DownloadFailure == e.Result
                    ? "TaihoMediumFontBrush"
                    : "TealHighlightBrush";
                SoftwareInfoCtl.UpdateStatusForeground = TryFindResource(brushKey) as SolidColorBrush;
                if (ModalTypes.InteractiveUpdates != CoreWindow.Actual.CurrentModalType)
                {
                    // The status key is built from the enum name, for example
                    // "UpdateStatus:DownloadFailure". It is skipped while the interactive modal is
                    // open.
                    SoftwareInfoCtl.UpdateStatusText = TryFindResource("UpdateStatus:" + e.Result.ToString()) as string;
                }
                if (SoftwareUpdateResult.InstallSuccess == e.Result)
                {
                    SoftwareInfoCtl.UpdateStatusForeground = TryFindResource("TealHighlightBrush") as SolidColorBrush;
                    SoftwareInfoCtl.UpdateStatusText = TryFindResource("UpdateStatus:InstallSuccess") as string;
                    return;
                }
                if (SoftwareUpdateResult.ReadyForInstallation == e.Result)
                {
                    SoftwareInfoCtl.UpdateStatusText = string.Empty;
                }
            }
        }

        /// <summary>
        /// Popup placement callback; offset is ignored. For a 200×50 popup on a 120×30 target, it
        /// returns (-80, -56): right edges aligned and 6 above the target.
        /// </summary>
        public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignTop(Size popupSize, Size targetSize, Point offset)
        {
            CustomPopupPlacement placement = new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, -6d - popupSize.Height), PopupPrimaryAxis.Vertical);
            return new CustomPopupPlacement[] { placement };
        }

        public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
        {
            // With the same sizes it returns (-80, 36): right edges aligned and 6 below the
            // target.
            CustomPopupPlacement placement = new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, targetSize.Height + 6d), PopupPrimaryAxis.Vertical);
            return new CustomPopupPlacement[] { placement };
        }

        public CustomPopupPlacement[] PopupPlacement_LeftEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
        {
            // It returns (-2, 32): 2 left of the target's left edge and 2 below it.
            CustomPopupPlacement placement = new CustomPopupPlacement(new Point(-2d, targetSize.Height + 2d), PopupPrimaryAxis.Vertical);
            return new CustomPopupPlacement[] { placement };
        }

        /// <summary>
        /// The handler is read into a local once, so an unsubscribe between the null check and the
        /// call cannot leave a null delegate to invoke.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
