/*
 * One gesture of the 4032 view's Point & Click and Gestures tabs: its description and a choice
 * among the gesture tasks of the list that the gesture names, with an on/off box where the gesture
 * can be switched. A choice is written into the gesture's task, saved and told to the core. The
 * combo box's SelectionChanged bubbles on to the list that holds this option, which plays the clip
 * of the chosen task (GestureId, SelectedOption).
 */
using System.Windows;
using System.Windows.Controls;
using FenleRix.IPC;
using FenleRix.Models.Device;
using FenleRix.Models.Device.Gestures;
using FenleRix.Util;

namespace FenleRix.Controls
{
    public partial class GestureOptionSelect : UserControl, IGestureOption
    {
        private IDeviceUI _view;
        private Gesture _gesture;
        private bool _isInitializing = true;

        public int GestureId { get; private set; }

        public ObservableGestureTask SelectedOption
        {
            get { return GestureTaskCombo.SelectedItem as ObservableGestureTask; }
        }

        public GestureOptionSelect(IDeviceUI view, Gesture gesture)
        {
            InitializeComponent();
            _view     = view;
            _gesture  = gesture;
            GestureId = gesture.Id;

            var model = _view.CoreWindow.CoreModel;
            foreach (var d in model.Descriptions.GestureDescriptions)
            {
                if (d.GestureId != gesture.Id) { continue; }
                GestureDescription.Text = d.Description;
                break;
            }

            foreach (var list in model.Defaults.GestureTaskLists)
            {
                if (!list.Name.Equals(gesture.GestureIdList)) { continue; }
                foreach (var task in list.GestureTasks)
                {
                    string name = null;
                    foreach (var d in model.Descriptions.GestureTaskDescriptions)
                    {
                        if (d.GestureTaskId != task.Id) { continue; }
                        name = d.Description;
                        break;
                    }
                    var option = new ObservableGestureTask(name, task.Id, task.Enabled);
                    GestureTaskCombo.Items.Add(option);
                    if (gesture.GestureTask != null && gesture.GestureTask.Id == task.Id) { GestureTaskCombo.SelectedItem = option; }
                }
                break;
            }

            if (gesture.CanEnable == true)
            {
                EnabledCheckBox.Visibility = Visibility.Visible;
                EnabledCheckBox.IsChecked  = gesture.GestureTask.Enabled == true;
            }
            _isInitializing = false;
        }

        private void GestureTaskCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selected = SelectedOption;
            if (_isInitializing || _gesture == null || selected == null) { return; }

            _gesture.GestureTask.Id = selected.Id;
            Save();
        }

        private void EnabledCheckBox_Changed(object sender, RoutedEventArgs e)
        {
            if (_isInitializing || _gesture == null) { return; }

            _gesture.GestureTask.Enabled = EnabledCheckBox.IsChecked == true;
            Save();
        }

        private void Save()
        {
            DeviceFactory.SerializeDevice(_view.DeviceModel.Device);
            TaihoCore.SendFeatureSettingsChange(_view.DeviceId, 0x6501, (ushort)_gesture.Id);
        }

        public void CleanUp()
        {
            _view    = null;
            _gesture = null;
        }
    }
}
