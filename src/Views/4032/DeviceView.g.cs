namespace FenleRix.Views {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Shell;
    
    
    /// <summary>
    /// DeviceView
    /// </summary>
    public partial class DeviceView : System.Windows.Controls.UserControl, FenleRix.Util.IDeviceUI, System.ComponentModel.INotifyPropertyChanged, System.Windows.Markup.IComponentConnector {
        
        #line 62 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Views.DeviceView DeviceViewActual;
        
        #line default
        #line hidden
        
        
        #line 166 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Grid PresentationGrid;
        
        #line default
        #line hidden
        
        
        #line 191 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.TabControl DeviceTabControl;
        
        #line default
        #line hidden
        
        
        #line 204 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.TabItem KeyboardTabItem;
        
        #line default
        #line hidden
        
        
        #line 206 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Grid KeyboardTabContent;
        
        #line default
        #line hidden
        
        
        #line 211 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Border FnInversionOverlay;
        
        #line default
        #line hidden
        
        
        #line 235 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Border KeyboardTabShade;
        
        #line default
        #line hidden
        
        
        #line 245 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_F2;
        
        #line default
        #line hidden
        
        
        #line 253 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_F3;
        
        #line default
        #line hidden
        
        
        #line 261 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_F4;
        
        #line default
        #line hidden
        
        
        #line 270 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_F5;
        
        #line default
        #line hidden
        
        
        #line 278 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_F6;
        
        #line default
        #line hidden
        
        
        #line 287 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_F7;
        
        #line default
        #line hidden
        
        
        #line 295 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_F8;
        
        #line default
        #line hidden
        
        
        #line 303 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_F9;
        
        #line default
        #line hidden
        
        
        #line 310 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_INS;
        
        #line default
        #line hidden
        
        
        #line 316 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ZoomButton ZB_DEL;
        
        #line default
        #line hidden
        
        
        #line 346 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Grid PointClickTabContent;
        
        #line default
        #line hidden
        
        
        #line 359 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.ListBox PointClickOptionsList;
        
        #line default
        #line hidden
        
        
        #line 384 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Grid GesturesTabContent;
        
        #line default
        #line hidden
        
        
        #line 397 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.ListBox GestureOptionsList;
        
        #line default
        #line hidden
        
        
        #line 421 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.DockPanel VideoPlayerPanel;
        
        #line default
        #line hidden
        
        
        #line 427 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Grid VideoPlayerGrid;
        
        #line default
        #line hidden
        
        
        #line 429 "..\..\..\Views\DeviceView.xaml"
        internal WPFMediaKit.DirectShow.Controls.MediaUriElement VideoPlayerActual;
        
        #line default
        #line hidden
        
        
        #line 445 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Grid VideoPlayerPlaceholder;
        
        #line default
        #line hidden
        
        
        #line 473 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.StackPanel BottomBar_Right;
        
        #line default
        #line hidden
        
        
        #line 475 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Border BatteryStatus;
        
        #line default
        #line hidden
        
        
        #line 479 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.ToolTip BatteryStatusTooltip;
        
        #line default
        #line hidden
        
        
        #line 482 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Border ConnectStatus;
        
        #line default
        #line hidden
        
        
        #line 486 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.ToolTip ConnectStatusTooltip;
        
        #line default
        #line hidden
        
        
        #line 496 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Border YourDevicesButton;
        
        #line default
        #line hidden
        
        
        #line 503 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Media.ScaleTransform YourDevicesXScale;
        
        #line default
        #line hidden
        
        
        #line 509 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Grid MoreGrid;
        
        #line default
        #line hidden
        
        
        #line 513 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Border MoreShade;
        
        #line default
        #line hidden
        
        
        #line 516 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Border MoreLayer;
        
        #line default
        #line hidden
        
        
        #line 527 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Media.ScaleTransform MoreScale;
        
        #line default
        #line hidden
        
        
        #line 567 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.TabControl MoreTabControl;
        
        #line default
        #line hidden
        
        
        #line 571 "..\..\..\Views\DeviceView.xaml"
        internal System.Windows.Controls.Button DeviceBrowserButton;
        
        #line default
        #line hidden
        
        
        #line 594 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.DeviceGlobalsControl DeviceGlobalsCtl;
        
        #line default
        #line hidden
        
        
        #line 659 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.ConnectivityControl ConnectivityCtl;
        
        #line default
        #line hidden
        
        
        #line 662 "..\..\..\Views\DeviceView.xaml"
        internal FenleRix.Controls.SoftwareInfoControl SoftwareInfoCtl;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/4032;component/views/deviceview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Views\DeviceView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.DeviceViewActual = ((FenleRix.Views.DeviceView)(target));
            return;
            case 2:
            this.PresentationGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            ((System.Windows.Media.Animation.DoubleAnimation)(target)).Completed += new System.EventHandler(this.FadeOut_Completed);
            return;
            case 4:
            this.DeviceTabControl = ((System.Windows.Controls.TabControl)(target));
            
            #line 192 "..\..\..\Views\DeviceView.xaml"
            this.DeviceTabControl.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.DeviceTab_Changed);
            
            #line default
            #line hidden
            return;
            case 5:
            this.KeyboardTabItem = ((System.Windows.Controls.TabItem)(target));
            return;
            case 6:
            this.KeyboardTabContent = ((System.Windows.Controls.Grid)(target));
            return;
            case 7:
            
            #line 213 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Checked += new System.Windows.RoutedEventHandler(this.FnInversion_Checked);
            
            #line default
            #line hidden
            
            #line 214 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Unchecked += new System.Windows.RoutedEventHandler(this.FnInversion_Checked);
            
            #line default
            #line hidden
            return;
            case 8:
            
            #line 229 "..\..\..\Views\DeviceView.xaml"
            ((FenleRix.Controls.IconButton)(target)).Click += new System.Windows.RoutedEventHandler(this.MoreButton_Click);
            
            #line default
            #line hidden
            return;
            case 9:
            
            #line 230 "..\..\..\Views\DeviceView.xaml"
            ((FenleRix.Controls.IconButton)(target)).Click += new System.Windows.RoutedEventHandler(this.RestoreButton_Click);
            
            #line default
            #line hidden
            return;
            case 10:
            this.FnInversionOverlay = ((System.Windows.Controls.Border)(target));
            return;
            case 11:
            this.KeyboardTabShade = ((System.Windows.Controls.Border)(target));
            
            #line 235 "..\..\..\Views\DeviceView.xaml"
            this.KeyboardTabShade.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.KeyboardTabShade_MouseDown);
            
            #line default
            #line hidden
            return;
            case 12:
            this.ZB_F2 = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 246 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F2.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 247 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F2.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 248 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F2.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 13:
            this.ZB_F3 = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 254 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F3.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 255 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F3.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 256 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F3.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 14:
            this.ZB_F4 = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 262 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F4.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 263 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F4.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 264 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F4.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 15:
            this.ZB_F5 = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 271 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F5.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 272 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F5.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 273 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F5.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 16:
            this.ZB_F6 = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 279 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F6.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 280 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F6.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 281 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F6.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 17:
            this.ZB_F7 = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 288 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F7.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 289 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F7.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 290 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F7.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 18:
            this.ZB_F8 = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 296 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F8.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 297 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F8.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 298 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F8.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 19:
            this.ZB_F9 = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 304 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F9.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 305 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F9.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 306 "..\..\..\Views\DeviceView.xaml"
            this.ZB_F9.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 20:
            this.ZB_INS = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 311 "..\..\..\Views\DeviceView.xaml"
            this.ZB_INS.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 312 "..\..\..\Views\DeviceView.xaml"
            this.ZB_INS.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 313 "..\..\..\Views\DeviceView.xaml"
            this.ZB_INS.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 21:
            this.ZB_DEL = ((FenleRix.Controls.ZoomButton)(target));
            
            #line 317 "..\..\..\Views\DeviceView.xaml"
            this.ZB_DEL.Click += new System.Windows.RoutedEventHandler(this.Key_Click);
            
            #line default
            #line hidden
            
            #line 318 "..\..\..\Views\DeviceView.xaml"
            this.ZB_DEL.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseEnter);
            
            #line default
            #line hidden
            
            #line 319 "..\..\..\Views\DeviceView.xaml"
            this.ZB_DEL.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ZoomButton_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 22:
            ((System.Windows.Media.Animation.Storyboard)(target)).Completed += new System.EventHandler(this.FadeIn_Completed);
            return;
            case 23:
            this.PointClickTabContent = ((System.Windows.Controls.Grid)(target));
            return;
            case 24:
            
            #line 352 "..\..\..\Views\DeviceView.xaml"
            ((FenleRix.Controls.IconButton)(target)).Click += new System.Windows.RoutedEventHandler(this.MoreButton_Click);
            
            #line default
            #line hidden
            return;
            case 25:
            
            #line 353 "..\..\..\Views\DeviceView.xaml"
            ((FenleRix.Controls.IconButton)(target)).Click += new System.Windows.RoutedEventHandler(this.RestoreButton_Click);
            
            #line default
            #line hidden
            return;
            case 26:
            this.PointClickOptionsList = ((System.Windows.Controls.ListBox)(target));
            
            #line 360 "..\..\..\Views\DeviceView.xaml"
            this.PointClickOptionsList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.PointClickOptionsList_SelectionChanged);
            
            #line default
            #line hidden
            
            #line 361 "..\..\..\Views\DeviceView.xaml"
            this.PointClickOptionsList.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.PointClickOptionsList_IsVisibleChanged);
            
            #line default
            #line hidden
            return;
            case 27:
            this.GesturesTabContent = ((System.Windows.Controls.Grid)(target));
            return;
            case 28:
            
            #line 391 "..\..\..\Views\DeviceView.xaml"
            ((FenleRix.Controls.IconButton)(target)).Click += new System.Windows.RoutedEventHandler(this.MoreButton_Click);
            
            #line default
            #line hidden
            return;
            case 29:
            
            #line 392 "..\..\..\Views\DeviceView.xaml"
            ((FenleRix.Controls.IconButton)(target)).Click += new System.Windows.RoutedEventHandler(this.RestoreButton_Click);
            
            #line default
            #line hidden
            return;
            case 30:
            this.GestureOptionsList = ((System.Windows.Controls.ListBox)(target));
            
            #line 398 "..\..\..\Views\DeviceView.xaml"
            this.GestureOptionsList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.GestureOptionsList_SelectionChanged);
            
            #line default
            #line hidden
            
            #line 399 "..\..\..\Views\DeviceView.xaml"
            this.GestureOptionsList.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.GestureOptionsList_IsVisibleChanged);
            
            #line default
            #line hidden
            return;
            case 31:
            this.VideoPlayerPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 32:
            this.VideoPlayerGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 33:
            this.VideoPlayerActual = ((WPFMediaKit.DirectShow.Controls.MediaUriElement)(target));
            
            #line 430 "..\..\..\Views\DeviceView.xaml"
            this.VideoPlayerActual.MediaOpened += new System.Windows.RoutedEventHandler(this.VideoPlayer_MediaOpened);
            
            #line default
            #line hidden
            return;
            case 34:
            this.VideoPlayerPlaceholder = ((System.Windows.Controls.Grid)(target));
            return;
            case 35:
            
            #line 448 "..\..\..\Views\DeviceView.xaml"
            ((FenleRix.Controls.IconButton)(target)).Click += new System.Windows.RoutedEventHandler(this.VideoDownload_Click);
            
            #line default
            #line hidden
            return;
            case 36:
            this.BottomBar_Right = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 37:
            this.BatteryStatus = ((System.Windows.Controls.Border)(target));
            return;
            case 38:
            this.BatteryStatusTooltip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 39:
            this.ConnectStatus = ((System.Windows.Controls.Border)(target));
            return;
            case 40:
            this.ConnectStatusTooltip = ((System.Windows.Controls.ToolTip)(target));
            return;
            case 41:
            this.YourDevicesButton = ((System.Windows.Controls.Border)(target));
            return;
            case 42:
            this.YourDevicesXScale = ((System.Windows.Media.ScaleTransform)(target));
            return;
            case 43:
            
            #line 502 "..\..\..\Views\DeviceView.xaml"
            ((FenleRix.Controls.IconButton)(target)).Click += new System.Windows.RoutedEventHandler(this.YourDevicesButton_Click);
            
            #line default
            #line hidden
            return;
            case 44:
            this.MoreGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 45:
            this.MoreShade = ((System.Windows.Controls.Border)(target));
            return;
            case 46:
            this.MoreLayer = ((System.Windows.Controls.Border)(target));
            return;
            case 47:
            this.MoreScale = ((System.Windows.Media.ScaleTransform)(target));
            return;
            case 48:
            
            #line 532 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MoreLayerClose_Click);
            
            #line default
            #line hidden
            return;
            case 49:
            this.MoreTabControl = ((System.Windows.Controls.TabControl)(target));
            return;
            case 50:
            this.DeviceBrowserButton = ((System.Windows.Controls.Button)(target));
            
            #line 573 "..\..\..\Views\DeviceView.xaml"
            this.DeviceBrowserButton.Click += new System.Windows.RoutedEventHandler(this.HyperlinkButton_Click);
            
            #line default
            #line hidden
            return;
            case 51:
            this.DeviceGlobalsCtl = ((FenleRix.Controls.DeviceGlobalsControl)(target));
            return;
            case 52:
            
            #line 599 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Checked += new System.Windows.RoutedEventHandler(this.DisableKey_Changed);
            
            #line default
            #line hidden
            
            #line 600 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Unchecked += new System.Windows.RoutedEventHandler(this.DisableKey_Changed);
            
            #line default
            #line hidden
            return;
            case 53:
            
            #line 614 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Checked += new System.Windows.RoutedEventHandler(this.DisableKey_Changed);
            
            #line default
            #line hidden
            
            #line 615 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Unchecked += new System.Windows.RoutedEventHandler(this.DisableKey_Changed);
            
            #line default
            #line hidden
            return;
            case 54:
            
            #line 629 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Checked += new System.Windows.RoutedEventHandler(this.DisableKey_Changed);
            
            #line default
            #line hidden
            
            #line 630 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Unchecked += new System.Windows.RoutedEventHandler(this.DisableKey_Changed);
            
            #line default
            #line hidden
            return;
            case 55:
            
            #line 644 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Checked += new System.Windows.RoutedEventHandler(this.DisableKey_Changed);
            
            #line default
            #line hidden
            
            #line 645 "..\..\..\Views\DeviceView.xaml"
            ((System.Windows.Controls.CheckBox)(target)).Unchecked += new System.Windows.RoutedEventHandler(this.DisableKey_Changed);
            
            #line default
            #line hidden
            return;
            case 56:
            this.ConnectivityCtl = ((FenleRix.Controls.ConnectivityControl)(target));
            return;
            case 57:
            this.SoftwareInfoCtl = ((FenleRix.Controls.SoftwareInfoControl)(target));
            return;
            case 58:
            ((System.Windows.Media.Animation.Storyboard)(target)).Completed += new System.EventHandler(this.MoreTransitionOut_Completed);
            return;
            }
            this._contentLoaded = true;
        }
    }
}
