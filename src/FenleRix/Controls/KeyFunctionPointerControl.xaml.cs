/*
 * Shows what a key does now while the pointer rests on it: the description of the task that the
 * key's control holds in the given feature, placed beside the key (right of it when there is room,
 * else left of it, else centred), as KeyHandlerOptionsControl places itself.
 */
using System.Windows;
using System.Windows.Controls;
using FenleRix.Util;

namespace FenleRix.Controls
{
    public partial class KeyFunctionPointerControl : UserControl
    {
        private IDeviceUI _parentView;
        private FrameworkElement _source;

        public KeyFunctionPointerControl(IDeviceUI parentView, FrameworkElement source, ushort featureId)
        {
            InitializeComponent();
            _parentView = parentView;
            _source     = source;

            foreach (var f in _parentView.DeviceModel.Device.Features)
            {
                if (f.FeatureId != featureId) { continue; }
                foreach (var c in f.ControlIds)
                {
                    if (!c.IdAsHexString.Equals(_source.Tag.ToString()) || c.Task == null) { continue; }
                    foreach (var d in _parentView.CoreWindow.CoreModel.Descriptions.TaskDescriptions)
                    {
                        if (d.TaskId != c.Task.TaskId) { continue; }
                        FunctionText.Text = d.Description;
                        break;
                    }
                }
            }

            var rightRoom = _parentView.Actual.ActualWidth - _source.Margin.Left - _source.ActualWidth;
            var top       = _source.Margin.Top;
            if (Width <= rightRoom - 25)
            {
                HorizontalAlignment = HorizontalAlignment.Left;
                Margin = new Thickness(_source.Margin.Left + _source.ActualWidth + 20, top, 0, 0);
            }
            else if (Width <= _source.Margin.Left - 25)
            {
                HorizontalAlignment = HorizontalAlignment.Right;
                Margin = new Thickness(0, top, rightRoom + _source.ActualWidth + 20, 0);
            }
            else
            {
                HorizontalAlignment = HorizontalAlignment.Center;
                Margin = new Thickness(0, top, 0, 0);
            }
        }

        public void CleanUp()
        {
            _parentView = null;
            _source     = null;
            DataContext = null;
        }
    }
}
