/*
 * Holds the bindable state of one device for WPF: its id, battery status and charge level,
 * connectivity flag, loading and availability flags, the device UI instance, and brushes and
 * tooltip strings for display. Each value lives in a registered dependency property whose wrapper
 * only calls GetValue and SetValue. Nothing here derives the brushes or tooltips from the values
 * they describe, so each must be set separately. Like any DependencyObject, it must be read and
 * written on the thread that created it, or WPF throws an InvalidOperationException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FenleRix.IPC.Types;
using FenleRix.Util;

namespace FenleRix.Models
{
    public class DeviceStatus : DependencyObject
    {
        /// <summary>
        /// A FrameworkElement reference with a null default; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty ResourceSourceProperty = DependencyProperty.Register(
                                                    "ResourceSource", typeof(FrameworkElement), typeof(DeviceStatus), new PropertyMetadata(null));

        /// <summary>
        /// The default is cast to UInt16 because Register checks that the metadata default matches
        /// the registered type exactly. A plain 0 would box as Int32 and Register would throw an
        /// ArgumentException.
        /// </summary>
        public static readonly DependencyProperty DeviceIdProperty = DependencyProperty.Register(
                                                    "DeviceId", typeof(UInt16), typeof (DeviceStatus), new PropertyMetadata((UInt16)0));
        
        /// <summary>
        /// Starts as BatteryStatus.Invalid until a real status is assigned.
        /// </summary>
        public static readonly DependencyProperty BatteryStatusProperty = DependencyProperty.Register(
                                                    "BatteryStatus", typeof(BatteryStatus), typeof(DeviceStatus), new PropertyMetadata(BatteryStatus.Invalid));

        /// <summary>
        /// Needs the same exact-type cast as DeviceIdProperty. No range is enforced, so any UInt32
        /// is accepted as a charge level.
        /// </summary>
        public static readonly DependencyProperty ChargeLevelProperty = DependencyProperty.Register(
                                                    "ChargeLevel", typeof(UInt32), typeof (DeviceStatus), new PropertyMetadata((UInt32)0));
        
        /// <summary>
        /// Null by default, so a bound element gets no brush until one is assigned.
        /// </summary>
        public static readonly DependencyProperty BatteryStatusBrushProperty = DependencyProperty.Register(
                                                    "BatteryStatusBrush", typeof(Brush), typeof(DeviceStatus), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to String.Empty rather than null, so bound text starts blank instead of unset.
        /// </summary>
        public static readonly DependencyProperty BatteryStatusTooltipStringProperty = DependencyProperty.Register(
                                                    "BatteryStatusTooltipString", typeof(String), typeof(DeviceStatus), new PropertyMetadata(String.Empty));

        /// <summary>
        /// False by default, so a new instance reads as not connected until it is told otherwise.
        /// </summary>
        public static readonly DependencyProperty ConnectivityStatusProperty = DependencyProperty.Register(
                                                    "ConnectivityStatus", typeof(Boolean), typeof(DeviceStatus), new PropertyMetadata(false));

        public static readonly DependencyProperty ConnectivityStatusBrushProperty = DependencyProperty.Register(
                                                    "ConnectivityStatusBrush", typeof(Brush), typeof(DeviceStatus), new PropertyMetadata(null));

        public static readonly DependencyProperty ConnectivityStatusTooltipStringProperty = DependencyProperty.Register(
                                                    "ConnectivityStatusTooltipString", typeof(String), typeof(DeviceStatus), new PropertyMetadata(String.Empty));

        /// <summary>
        /// IsAvailable, IsLoading, WasFoundOnDisk and IsFullyLoaded are independent flags that all
        /// start false; nothing here stops combinations such as IsLoading and IsFullyLoaded both
        /// being true.
        /// </summary>
        public static readonly DependencyProperty IsAvailableProperty = DependencyProperty.Register(
                                                    "IsAvailable", typeof(Boolean), typeof(DeviceStatus), new PropertyMetadata(false));

        public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.Register(
                                                    "IsLoading", typeof(Boolean), typeof(DeviceStatus), new PropertyMetadata(false));

        public static readonly DependencyProperty WasFoundOnDiskProperty = DependencyProperty.Register(
                                                    "WasFoundOnDisk", typeof(Boolean), typeof(DeviceStatus), new PropertyMetadata(false));

        /// <summary>
        /// Registered as IDeviceUI, so SetValue rejects any object that does not implement that
        /// interface.
        /// </summary>
        public static readonly DependencyProperty DeviceInstanceProperty = DependencyProperty.Register(
                                                    "DeviceInstance", typeof(IDeviceUI), typeof(DeviceStatus), new PropertyMetadata(null));

        public static readonly DependencyProperty IsFullyLoadedProperty = DependencyProperty.Register(
                                                    "IsFullyLoaded", typeof(Boolean), typeof(DeviceStatus), new PropertyMetadata(false));

        /// <summary>
        /// WPF bindings call GetValue and SetValue directly and bypass these wrappers, so logic
        /// added to any wrapper in this class would not run for bound updates.
        /// </summary>
        public FrameworkElement ResourceSource
        {
            get { return (FrameworkElement)GetValue(ResourceSourceProperty); }
            set { SetValue(ResourceSourceProperty, value); }
        }

        public UInt16 DeviceId
        {
            get { return (UInt16)GetValue(DeviceIdProperty); }
            set { SetValue(DeviceIdProperty, value); }
        }

        public BatteryStatus BatteryStatus
        {
            get { return (BatteryStatus)GetValue(BatteryStatusProperty); }
            set { SetValue(BatteryStatusProperty, value); }
        }

        public UInt32 ChargeLevel
        {
            get { return (UInt32)GetValue(ChargeLevelProperty); }
            set { SetValue(ChargeLevelProperty, value); }
        }

        public Brush BatteryStatusBrush
        {
            get { return (Brush)GetValue(BatteryStatusBrushProperty); }
            set { SetValue(BatteryStatusBrushProperty, value); }
        }

        public String BatteryStatusTooltipString
        {
            get { return (String)GetValue(BatteryStatusTooltipStringProperty); }
            set { SetValue(BatteryStatusTooltipStringProperty, value); }
        }
        
        public Boolean ConnectivityStatus
        {
            get { return (Boolean)GetValue(ConnectivityStatusProperty); }
            set { SetValue(ConnectivityStatusProperty, value); }
        }

        public Brush ConnectivityStatusBrush
        {
            get { return (Brush)GetValue(ConnectivityStatusBrushProperty); }
            set { SetValue(ConnectivityStatusBrushProperty, value); }
        }

        public String ConnectivityStatusTooltipString
        {
            get { return (String)GetValue(ConnectivityStatusTooltipStringProperty); }
            set { SetValue(ConnectivityStatusTooltipStringProperty, value); }
        }

        public Boolean IsAvailable
        {
            get { return (Boolean)GetValue(IsAvailableProperty); }
            set { SetValue(IsAvailableProperty, value); }
        }

        public Boolean IsLoading
        {
            get { return (Boolean)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }
        
        public Boolean WasFoundOnDisk
        {
            get { return (Boolean)GetValue(WasFoundOnDiskProperty); }
            set { SetValue(WasFoundOnDiskProperty, value); }
        }

        public IDeviceUI DeviceInstance
        {
            get { return (IDeviceUI)GetValue(DeviceInstanceProperty); }
            set { SetValue(DeviceInstanceProperty, value); }
        }

        public Boolean IsFullyLoaded
        {
            get { return (Boolean)GetValue(IsFullyLoadedProperty); }
            set { SetValue(IsFullyLoadedProperty, value); }
        }
    }
}
