/*
 * The pointer speed of a gesture: a slider from the gesture task's minimum to its maximum, at its
 * current value. A new speed is written into the gesture's task, saved and told to the core.
 */
using System.Windows;
using System.Windows.Controls;
using FenleRix.IPC;
using FenleRix.Models.Device;
using FenleRix.Models.Device.Gestures;
using FenleRix.Util;

namespace FenleRix.Controls
{
    public partial class GestureOptionSlider : UserControl, IGestureOption
    {
        private IDeviceUI _view;
        private Gesture _gesture;

        public GestureOptionSlider(IDeviceUI view, Gesture gesture)
        {
            InitializeComponent();
            _view    = view;
            _gesture = gesture;

            foreach (var d in _view.CoreWindow.CoreModel.Descriptions.GestureDescriptions)
            {
                if (d.GestureId != gesture.Id) { continue; }
                GestureDescription.Text = d.Description;
                break;
            }

            var task = gesture.GestureTask;
            // Unset bounds or an unset value become 0 through GetValueOrDefault. Minimum and
            // Maximum are set before Value because the slider clamps Value into its current range.
            // The handler is attached only after that, so loading the stored speed saves nothing.
            SpeedSlider.Minimum = task.PointerSpeed_Min.GetValueOrDefault();
            SpeedSlider.Maximum = task.PointerSpeed_Max.GetValueOrDefault();
            SpeedSlider.Value   = task.PointerSpeed_Cur.GetValueOrDefault();
            SpeedSlider.ValueChanged += SpeedSlider_ValueChanged;
        }

        private void SpeedSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider reports doubles and the cast truncates, so 4.2 and 4.8 both become 4.
            // When 4 is already the stored speed, the handler returns without saving or notifying
            // the core; a null stored speed never compares equal, so it is always written.
            var speed = (int)SpeedSlider.Value;
            if (_gesture == null || speed == _gesture.GestureTask.PointerSpeed_Cur) { return; }

            _gesture.GestureTask.PointerSpeed_Cur = speed;
            DeviceFactory.SerializeDevice(_view.DeviceModel.Device);
            TaihoCore.SendFeatureSettingsChange(_view.DeviceId, 0x6501, (ushort)_gesture.Id);
        }

        public void CleanUp()
        {
            // Detaching here stops later slider changes from reaching a control whose view is
            // gone, and the _gesture null check covers any change that still arrives.
            SpeedSlider.ValueChanged -= SpeedSlider_ValueChanged;
            _view    = null;
            _gesture = null;
        }
    }
}
