/*
 * A WPF user control that mirrors two on/off user options, taken from a model reached through an
 * attached ICoreUI value, into two bool dependency properties, and writes checkbox changes back. A
 * property-descriptor watch added in the constructor runs a reload whenever CoreUI changes. The
 * reload scans the option list and sets each flag to whether the stored value is "1". The checkbox
 * handler takes the option name from the checkbox Tag and stores "1" or "0". Cleanup must be
 * called to remove the watch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using FenleRix.IPC;
using FenleRix.Models.Common.Options;
using FenleRix.Util;
using Calbelia.Windows;


namespace FenleRix.Controls
{
  public partial class DeviceGlobalsControl : UserControl
  {
    #region Control of ICoreUI as DependencyProperty 
    /// <summary>
    /// Registered as an attached property but read here with this control's own GetValue; it
    /// defaults to null, and while it is null both ResetGlobalOptions and GlobalOption_Changed
    /// return at once.
    /// </summary>
    public static readonly DependencyProperty CoreUIProperty =
        DependencyProperty.RegisterAttached(
            "CoreUI", typeof(ICoreUI), typeof(DeviceGlobalsControl), new PropertyMetadata(null));


    [AttachedPropertyBrowsableForType(typeof(DependencyObject))]
    public static ICoreUI GetCoreUI(DependencyObject obj)
    {
      return (ICoreUI)obj.GetValue(CoreUIProperty);
    }



    public static void SetCoreUI(DependencyObject obj, ICoreUI value)
    {
      obj.SetValue(CoreUIProperty, value);
    }

    #endregion CoreUI

    /// <summary>
    /// Both flags default to true and keep that value after a reset unless the option list holds
    /// the matching name.
    /// </summary>
    public static readonly DependencyProperty IsNotifyLockEnabledProperty =
        DependencyProperty.Register(
            "IsNotifyLockEnabled", typeof(bool), typeof(DeviceGlobalsControl), new PropertyMetadata(true));

    public static readonly DependencyProperty IsNotifyBatteryEnabledProperty =
        DependencyProperty.Register(
        "IsNotifyBatteryEnabled", typeof(bool), typeof(DeviceGlobalsControl), new PropertyMetadata(true));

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

    private HashSet<string> _globalInitHash = new HashSet<string>();

    public DeviceGlobalsControl()
    {
      // Bind this control's DataContext to itself.
      this.DataContext = this;
      // DataContext is set to the control itself first, so bindings in its markup that name no
      // other source resolve against these properties.
      InitializeComponent();


      // Register a watch on CoreUIProperty.
      DependencyPropertyDescriptor descriptor =
      DependencyPropertyDescriptor.FromProperty(CoreUIProperty, typeof(DeviceGlobalsControl));
      // The descriptor keeps this handler, and with it this control, until Cleanup removes it;
      // every CoreUI change on this instance runs Reset.
      descriptor.AddValueChanged(this, this.CoreUIChanged);
    }
    

    public void Cleanup()
    {
      // UnRegister a watch on CoreUIProperty.
      DependencyPropertyDescriptor descriptor =
      DependencyPropertyDescriptor.FromProperty(CoreUIProperty, typeof(DeviceGlobalsControl));
      descriptor.RemoveValueChanged(this, this.CoreUIChanged);
    }

    public void Reset()
    {
      ResetGlobalOptions();
    }

    private void CoreUIChanged(object sender, EventArgs e)
    {
      Reset();
    }


    private void ResetGlobalOptions()
    {
      // Initialize the globals from the model.
      var coreUi = GetValue(CoreUIProperty) as ICoreUI;
      if (coreUi == null)
      {
        return;
      }

      // Load from model into the globals.
      foreach (UserOption option in coreUi.CoreModel.Options.UserOptions)
      {
        // Names and values are compared exactly and case-sensitively, and only "1" turns a flag
        // on, so "0", "true" or " 1" all give false; if a name occurs twice, the later entry wins.
        if (option.Name.Equals("showLockNotifications"))
        {
          IsNotifyLockEnabled = option.Value.Equals("1");
        }
        else if (option.Name.Equals("showLowBatteryNotifications"))
        {
          IsNotifyBatteryEnabled = option.Value.Equals("1");
        }
      }

    }
    

    private void GlobalOption_Changed(object sender, RoutedEventArgs e)
    {
      var coreUi = GetValue(CoreUIProperty) as ICoreUI;
      if (coreUi == null)
      {
        return;
      }

      var control = sender as CheckBox;
      if (control == null)
      {
        return;
      }

      var optionName = (control.Tag.ToString());
      // "1" for checked and "0" for unchecked match the test in ResetGlobalOptions, so a reload
      // after a change gives back the same flag.
      var optionValue = ((control.IsChecked.Value) ? "1" : "0");

      foreach (UserOption option in coreUi.CoreModel.Options.UserOptions)
      {
        // Writing, serializing and sending happen only when the stored value differs, so
        // re-asserting the current state does nothing; each differing entry with that name gets
        // its own serialize and send.
        if (option.Name.Equals(optionName) && (!option.Value.Equals(optionValue)))
        {
          option.Value = optionValue;
          // Update the model as well.
          coreUi.CoreModel.SerializeGlobalOptions();

          TaihoCore.SendGlobalSettingsChange();
        }
      }


    }

  }
}
