/*
 * Shows a device manager passed in as the data context and drives it from window messages. Once
 * the window has a handle it hooks the message loop, and once it is loaded it asks the other
 * process to enumerate devices. The hook maps message ids to calls on the manager, or shuts the
 * application down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using FenleRix.Test;
using System.Globalization;

namespace FenleRix
{
  /// <summary>
  /// Interaction logic for TestWindow.xaml
  /// </summary>
  public partial class TestWindow : Window
  {
    public TestWindow()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The hook casts DataContext to ITaihoDeviceManager, so a manager lacking that interface fails
    /// with InvalidCastException when a device message arrives; the parameterless constructor adds
    /// no handlers.
    /// </summary>
    public TestWindow( IDeviceManager deviceManager )
      : this()
    {
      this.DataContext = deviceManager;
      this.Loaded += OnWindowLoaded;
      this.SourceInitialized += OnSourceInitialized;
    }

    void OnWindowLoaded( object sender, RoutedEventArgs e)
    {
      TaihoCoreIPC.EnumerateDevices();
    }

    void OnSourceInitialized( object sender, EventArgs e )
    {
      // The window's HwndSource first exists at SourceInitialized, so the hook is added here and
      // not in the constructor.
      HwndSource hWndSrc = (HwndSource)PresentationSource.FromVisual( this );
      hWndSrc.AddHook( WindowHookProc );
    }


    IntPtr WindowHookProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      switch (msg)
      {
      case FenleRix.Test.TaihoCoreConstants.QUIT_TAIHO_UI:
        Application.Current.Shutdown();
        break;

      case FenleRix.Test.TaihoCoreConstants.LG_ENUMERATE_DEVICES_BEGIN:
        TaihoDeviceManager.OnEnumerateDevicesBegin();
        break;

      case FenleRix.Test.TaihoCoreConstants.LG_ENUMERATE_DEVICES_END:
        TaihoDeviceManager.OnEnumerateDevicesEnd();
        break;

      case FenleRix.Test.TaihoCoreConstants.LG_DEVICE_ARRIVAL:
        // wParam is written as hex and parsed back, so 0x4024 gives "4024" and then 16420, while a
        // value above 0xFFFF throws OverflowException.
        UInt16 quadId = UInt16.Parse(wParam.ToString("X"), NumberStyles.HexNumber);
        TaihoDeviceManager.OnDeviceArrival(quadId);
        break;
      
      case FenleRix.Test.TaihoCoreConstants.LG_DEVICE_REMOVAL:
        UInt16 quadId2 = UInt16.Parse(wParam.ToString("X"), NumberStyles.HexNumber);
        TaihoDeviceManager.OnDeviceRemoval(quadId2);
        break;
      }

      // handled is never set, so every message, matched or not, still gets WPF's normal
      // processing.
      return IntPtr.Zero;
    }


    IDeviceManager DeviceManager
    {
      get { return (IDeviceManager)this.DataContext; }
    }

    ITaihoDeviceManager TaihoDeviceManager
    {
      get { return (ITaihoDeviceManager)this.DataContext; }
    }
  }
}
