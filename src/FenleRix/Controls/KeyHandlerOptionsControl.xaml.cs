/*
 * A WPF popup lets the user pick which task a device control runs and edit that task's keystroke,
 * folder, file or web address. The constructor finds the feature and control whose hex id matches
 * the clicked element's Tag. It builds HandlerOptions from the control's tasklist and its full
 * tasklist, filtered by OS version, then selects the current task and places itself beside the
 * clicked element. Selection changes, keystroke capture, text edits (polled every 500 ms), Enter,
 * lost focus and the file or folder dialogs each replace the control's Task, serialize the device
 * and send a settings change over IPC. The _isInitializing flag swallows the first
 * SelectionChanged, and CleanUp detaches handlers, turns off the key hook and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using FenleRix.Models.Assignments;
using FenleRix.Models.Device;
using FenleRix.Models.Device.Features;
using FenleRix.Util;

namespace FenleRix.Controls
{
    /// <summary>
    /// Interaction logic for KeyHandlerOptionsControl.xaml
    /// </summary>
    public partial class KeyHandlerOptionsControl
    {
        /// <summary>
        /// Owning device view; it supplies the device model, the core window defaults and the width
        /// used for placement. CleanUp sets it to null, after which SelectionChanged skips its
        /// model lookup.
        /// </summary>
        private IDeviceUI _parentView;
        /// <summary>
        /// The clicked element: its Tag string is matched against ControlId.IdAsHexString, and its
        /// Margin and ActualWidth drive PositionElement.
        /// </summary>
        private FrameworkElement _source;
        private ushort _featureId;
        /// <summary>
        /// True while the constructor's own selection of the current item is pending, so that
        /// SelectionChanged clears it and returns instead of rewriting the model on open.
        /// </summary>
        private bool _isInitializing;
        private Feature _curFeature;
        private ControlId _curControl;
        /// <summary>
        /// Set by UpdateConfigurableAreas when a FileLaunch task has neither OpenFile nor
        /// OpenFolder set; the file dialog then adds an executable filter.
        /// </summary>
        private bool _isProgramLaunch;
        /// <summary>
        /// Copied into WinKey when a key is captured through the text box's own key events.
        /// </summary>
        private bool _isWinPressed;
        /// <summary>
        /// Text of the active configurable box at focus or last timer save; the timer writes the
        /// model only when the box text differs from it.
        /// </summary>
        private string _lastConfigurableValue;
        /// <summary>
        /// Created on the first focus of a configurable box and discarded on lost focus or CleanUp,
        /// so at most one timer ticks.
        /// </summary>
        private DispatcherTimer _configurableTimer;

        #region "Properties"

        /// <summary>
        /// Parks options flagged IsExtra while the list is collapsed; HandlerOptionsExpanderClick
        /// moves them between here and HandlerOptions.
        /// </summary>
        readonly Collection<HandlerOption> _extraOptions = new Collection<HandlerOption>();

        /// <summary>
        /// The default is null, so the parameterless constructor gives each instance its own
        /// collection for the XAML bindings.
        /// </summary>
        public static readonly DependencyProperty HandlerOptionsProperty =
                DependencyProperty.Register("HandlerOptions", typeof(ObservableCollection<HandlerOption>),
                                                        typeof(KeyHandlerOptionsControl), new PropertyMetadata(null));

        public ObservableCollection<HandlerOption> HandlerOptions
        {
            get { return (ObservableCollection<HandlerOption>)GetValue(HandlerOptionsProperty); }
            set { SetValue(HandlerOptionsProperty, value); }
        }

        #endregion "Properties"

        public KeyHandlerOptionsControl()
        {
            // Set before InitializeComponent so bindings to HandlerOptions resolve against this
            // control from the start.
            DataContext = this;
            InitializeComponent();
            // Stays hidden until PositionElement has computed a placement; an early return in the
            // constructor leaves it hidden.
            Visibility = Visibility.Hidden;

            // Removing before adding keeps exactly one Loaded subscription.
            RemoveHandler(LoadedEvent, new RoutedEventHandler(KeyHandlerOptionsControl_Loaded));
            AddHandler(LoadedEvent, new RoutedEventHandler(KeyHandlerOptionsControl_Loaded));

            HandlerOptions = new ObservableCollection<HandlerOption>();
        }

        /// <summary>
        /// Target constructor form clicking an area to edit
        /// </summary>
        public KeyHandlerOptionsControl(IDeviceUI parentView, FrameworkElement source, ushort featureId) : this()
        {
            // Compared with each task's MinimumOSVersion and MaximumOSVersion below; a task
            // outside that range is never offered.
            var osVersion = OsVersionHelper.getDoubleOsVersion();

            _isInitializing = true;
            _parentView     = parentView;
            _source         = source;
            _featureId      = featureId;

            // Find our associated target feature
            _curFeature = null;
            // The first feature with a matching id wins; with no match the constructor returns
            // with an empty list.
            foreach (var f in _parentView.DeviceModel.Device.Features)
            {
                if (f.FeatureId != _featureId) { continue; }
                _curFeature = f;
                break;
            }

            if (_curFeature == null) { return; }

            // Then, in that list, find the item we clicked on
            _curControl = null;
            foreach (var c in _curFeature.ControlIds)
            {
                // The Tag text must equal the control's hex id string exactly.
                if (!c.IdAsHexString.Equals(_source.Tag.ToString())) { continue; }
                _curControl = c;
                break;
            }

            // Break if we didn't find anything!
            if (_curControl == null) { return; }
            
            // Build the list!
            var addedIds = new List<int>();
            Tasklist controlTasklist = null;
            // The tasklist named by the control's TaskIdList supplies the short list of options.
            foreach(var tl in _parentView.CoreWindow.CoreModel.Defaults.Tasklists)
            {
                if(!tl.TaskName.Equals(_curControl.TaskIdList)) {continue;}
                controlTasklist = tl;
                break;
            }

            // Done, no tasks!
            if (controlTasklist == null) { return; }

            HandlerOption current = null;

            // Add the partial tasks first
            foreach (var pt in controlTasklist.Tasks)
            {
                // Each tasklist entry is resolved against Defaults.Tasks by TaskId; addedIds keeps
                // a task from being added twice, here or from the full list later.
                foreach (var ta in _parentView.CoreWindow.CoreModel.Defaults.Tasks)
                {
                    if (ta.TaskId != pt.TaskId || addedIds.Contains(pt.TaskId)) { continue; }
                    if (ta.MinimumOSVersion != null && osVersion < ta.MinimumOSVersion) { continue; }
                    if (ta.MaximumOSVersion != null && osVersion > ta.MaximumOSVersion) { continue; }

                    // For the control's current task, its own Task object, with its configured
                    // parameters, is wrapped instead of the default one, so saved keystrokes or
                    // paths show in the editor. False marks the option as not extra.
                    var partialOption = new HandlerOption(ta.TaskId == _curControl.Task.TaskId ? _curControl.Task : ta, _parentView.CoreWindow.CoreModel.Descriptions, false);
                    HandlerOptions.Add(partialOption);
                    if (ta.TaskId == _curControl.Task.TaskId) { current = partialOption; }

                    addedIds.Add(pt.TaskId);
                }
            }

            // The less/more toggle is enabled and checked only when the current task is in the
            // short list; otherwise the list starts expanded and cannot be collapsed.
            LessMoreButton.IsChecked = ( LessMoreButton.IsEnabled = (null != current) );

            // With the toggle checked this collapses the list; with it unchecked it shows the
            // rule. _extraOptions is still empty here.
            HandlerOptionsExpanderClick(null, null);

            // add the rest of the tasklist
            Tasklist fullTasklist = null;
            foreach (var tl in _parentView.CoreWindow.CoreModel.Defaults.Tasklists)
            {
                // The full tasklist is the one named by the short tasklist's FullTaskIdList.
                if (!tl.TaskName.Equals(controlTasklist.FullTaskIdList)) { continue; }
                fullTasklist = tl;
                break;
            }

            // A tasklist without a full list still selects the current task and shows the popup
            foreach (var ft in fullTasklist != null ? fullTasklist.Tasks : new List<Task>())
            {
                foreach (var ta in _parentView.CoreWindow.CoreModel.Defaults.Tasks)
                {
                    if (ta.TaskId != ft.TaskId || addedIds.Contains(ft.TaskId)) { continue; }
                    if (ta.MinimumOSVersion != null && osVersion < ta.MinimumOSVersion) { continue; }
                    if (ta.MaximumOSVersion != null && osVersion > ta.MaximumOSVersion) { continue; }

                    // True marks these as extra options. The current task is only reached here
                    // when it was not in the short list, since addedIds already holds it
                    // otherwise.
                    var fullOption = new HandlerOption(ta.TaskId == _curControl.Task.TaskId ? _curControl.Task : ta, _parentView.CoreWindow.CoreModel.Descriptions, true);
                    if (ta.TaskId == _curControl.Task.TaskId) { current = fullOption; }

                    // Extra items stay hidden while the list is collapsed
                    if (LessMoreButton.IsEnabled) { _extraOptions.Add(fullOption); }
                    else                          { HandlerOptions.Add(fullOption); }

                    addedIds.Add(ft.TaskId);
                }
            }

            // Selecting nothing raises no SelectionChanged to clear the flag
            _isInitializing = null != current;
            HandlerOptionsList.SelectedItem = current;
            // With current null the fallback SelectedItem is also null, so the method returns
            // early and the popup stays hidden.
            UpdateConfigurableAreas(current);
       }

        private void KeyHandlerOptionsControl_Loaded(object sender, RoutedEventArgs e)
        {
            // May be null if no ScrollViewer is found; the scroll step below then does nothing.
            var sv = ScrollHelper.GetScrollViewer(HandlerOptionsList) as ScrollViewer;
            var selectedIndex = HandlerOptions.IndexOf((HandlerOption)HandlerOptionsList.SelectedItem);

            // Bump the view if the selection is lower than 6 items
            if(!LessMoreButton.IsEnabled && sv != null && selectedIndex > 6) {sv.ScrollToVerticalOffset(selectedIndex-6);}
        }

        /// <summary>
        /// Shows the panel matching the option's ConfigurableOption, fills it from the task
        /// parameters, then calls PositionElement. A null argument falls back to the list's
        /// selected item.
        /// </summary>
        private void UpdateConfigurableAreas(HandlerOption opt)
        {
            var hOption = (null == opt)? (HandlerOptionsList.SelectedItem as HandlerOption) : opt;
            if (hOption == null) { return; }

            // Base width 390 with every panel collapsed; each configurable case widens to 550, and
            // PositionElement places the popup using this width.
            Width                         = 390;
            KeystrokeArea.Visibility      = FolderLaunchArea.Visibility = FileLaunchArea.Visibility = WebLaunchArea.Visibility = Visibility.Collapsed;
            _isProgramLaunch              = false;

            switch (hOption.ConfigurableOption)
            {
                case ConfigurableOptions.KeySelect:
                    Width                         = 550;
                    KeystrokeArea.Visibility      = Visibility.Visible;
                    var tpKeyConv = new TaskParamKeystrokeToStringConverter();
                    // An empty fallback string leaves the text empty when there is no keystroke,
                    // which brings up the hint.
                    KeystrokeTextbox.Text         = (string)tpKeyConv.Convert(hOption.AssociatedTask.TaskParameters, typeof(string), string.Empty, null);
                    KeyStrokeHint.Visibility      = string.IsNullOrEmpty(KeystrokeTextbox.Text) ? Visibility.Visible : Visibility.Hidden;
                    break;

                case ConfigurableOptions.FolderLaunch:
                    Width                         = 550;
                    FolderLaunchArea.Visibility   = Visibility.Visible;
                    FolderNameTextbox.Text        = hOption.AssociatedTask.TaskParameters.Executable;
                    FolderNameHint.Visibility     = string.IsNullOrEmpty(FolderNameTextbox.Text) ? Visibility.Visible : Visibility.Hidden;
                    break;

                case ConfigurableOptions.FileLaunch:
                    Width = 550;
                    // A FileLaunch option shows the file panel when OpenFile is true, the folder
                    // panel when OpenFolder is true, and otherwise the file panel as a program
                    // launch.
                    if (opt.AssociatedTask.TaskParameters.OpenFile != null && opt.AssociatedTask.TaskParameters.OpenFile.Value)
                    {
                        FileLaunchArea.Visibility = Visibility.Visible;
                        FileNameTextbox.Text      = hOption.AssociatedTask.TaskParameters.Executable;
                        FileNameHint.Visibility   = string.IsNullOrEmpty(FileNameTextbox.Text) ? Visibility.Visible : Visibility.Hidden;
                    }
                    else if (opt.AssociatedTask.TaskParameters.OpenFolder != null && opt.AssociatedTask.TaskParameters.OpenFolder.Value)
                    {
                        FolderLaunchArea.Visibility = Visibility.Visible;
                        FolderNameTextbox.Text        = hOption.AssociatedTask.TaskParameters.Executable;
                        FolderNameHint.Visibility     = string.IsNullOrEmpty(FolderNameTextbox.Text) ? Visibility.Visible : Visibility.Hidden;
                    }
                    else
                    {
                        // Launching a program
                        FileLaunchArea.Visibility = Visibility.Visible;
                        FileNameTextbox.Text      = hOption.AssociatedTask.TaskParameters.Executable;
                        FileNameHint.Visibility   = string.IsNullOrEmpty(FileNameTextbox.Text) ? Visibility.Visible : Visibility.Hidden;
                        _isProgramLaunch          = true;
                    }
                    break;

                case ConfigurableOptions.WebLaunch:
                    Width                         = 550;
                    WebLaunchArea.Visibility      = Visibility.Visible;
                    WebAddressTextbox.Text        = hOption.AssociatedTask.TaskParameters.WebUrl;
                    WebAddressHint.Visibility     = string.IsNullOrEmpty(WebAddressTextbox.Text) ? Visibility.Visible : Visibility.Hidden;
                    break;
            }

            // Runs after Width is set because placement compares Width with the space around the
            // source.
            PositionElement();
        }

        /// <summary>
        /// Chooses right of the source if the popup fits with 25 to spare, else left, else
        /// centered. It always sits 40 from the top, then becomes visible.
        /// </summary>
        private void PositionElement()
        {
            // Space to the right of the source. Example: parent 1000, source at left 300 and 100
            // wide gives 600; width 550 fits, so left margin is 420. With 500 space on the right
            // and left 600, it goes left with right margin 620.
            var marginSize      = _parentView.Actual.ActualWidth - _source.Margin.Left - _source.ActualWidth;
            var leftMarginNormal = _source.Margin.Left;

            if (Width <= marginSize-25)
            {
                // We want to be to the right
                HorizontalAlignment = HorizontalAlignment.Left;
                Margin = new Thickness(_source.Margin.Left + _source.ActualWidth + 20, 40, 0, 0);
            }
            else if (Width <= leftMarginNormal-25)
            {
                // We want to be to the left
                HorizontalAlignment = HorizontalAlignment.Right;
                Margin = new Thickness(0, 40, marginSize + _source.ActualWidth + 20, 0);
            }
            else
            {
                // We're center
                HorizontalAlignment = HorizontalAlignment.Center;
                Margin              = new Thickness(0, 40, 0, 0);
            }

            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Update the in-memory model with the new task-parameters (used for things like directory and file-launch)
        /// </summary>
        private void UpdateFileLauncherTask(System.Windows.Controls.TextBox tb)
        {
            var hOption = HandlerOptionsList.SelectedItem as HandlerOption;
            if (hOption == null || _curControl == null) { return; }

            // Build up the new task-parameters
            var tp = new TaskParams();
            // TaskClass is matched by exact, case-sensitive string comparison.
            if (hOption.AssociatedTask.TaskClass.Equals("openwebpage"))
            {
                tp.WebUrl = tb.Text;
            }
            else if (hOption.AssociatedTask.TaskClass.Equals("folderlauncher") ||
                     (hOption.AssociatedTask.TaskClass.Equals("filelauncher") && hOption.AssociatedTask.TaskParameters.OpenFolder != null && hOption.AssociatedTask.TaskParameters.OpenFolder.Value))
            {
                // A folder launch stores the text in both FolderName and Executable.
                tp.FolderName = tp.Executable = tb.Text;
            }
            else
            {
                tp.Executable = tb.Text;
            }
            
            // pass through flags
            tp.Configure = hOption.AssociatedTask.TaskParameters.Configure;
            tp.LookUpPath = hOption.AssociatedTask.TaskParameters.LookUpPath;
            tp.OpenFile = hOption.AssociatedTask.TaskParameters.OpenFile;
            tp.OpenFolder = hOption.AssociatedTask.TaskParameters.OpenFolder;

            // Ok, now, we update the in-memory model
            var ta = new Task
            {
                TaskId        = hOption.AssociatedTask.TaskId,
                TaskClass     = hOption.AssociatedTask.TaskClass,
                TaskHandler   = hOption.AssociatedTask.TaskHandler,
                TaskParameters= tp
            };

            // A new Task object replaces the old one; the HandlerOption keeps its own
            // AssociatedTask, so later rebuilds still read their flags from it.
            _curControl.Task = ta;

            // First, serialize us to the disk
            DeviceFactory.SerializeDevice(_parentView.DeviceModel.Device);

            // Tell the IPC layer about this update
            IPC.TaihoCore.SendFeatureSettingsChange(_parentView.DeviceId, 0x1B04, (ushort)_curControl.Id);
        }
        
        /// <summary>
        /// Moves logical focus to the nearest focusable ancestor in the element's parent chain
        /// within its focus scope. With no such ancestor, the scope's focused element is set to
        /// null.
        /// </summary>
        private void BlurElement(FrameworkElement fe)
        {
            var p = fe.Parent as FrameworkElement;
            while (p != null && !p.Focusable)
            {
                p = p.Parent as FrameworkElement;
            }

            var vFocusScope = FocusManager.GetFocusScope(fe);
            FocusManager.SetFocusedElement(vFocusScope, p);
        }

        /// <summary>
        /// The keystroke panel is checked first and yields null, because keystrokes are saved by
        /// the key handlers rather than from text.
        /// </summary>
        public TextBox GetActiveTextBox()
        {
            if (KeystrokeArea.Visibility == Visibility.Visible)   { return null;             }
            if (FolderLaunchArea.Visibility == Visibility.Visible){ return FolderNameTextbox;}
            if (FileLaunchArea.Visibility == Visibility.Visible)  { return FileNameTextbox;  }
            if (WebLaunchArea.Visibility == Visibility.Visible)   { return WebAddressTextbox; }

            return null;
        }

        /// <summary>
        /// Saves the visible path or address box; this does nothing for the keystroke panel or when
        /// no panel shows.
        /// </summary>
        public void Save() { Save(GetActiveTextBox()); }
        /// <summary>
        /// A null argument falls back to the active box; if that is also null, nothing is saved.
        /// </summary>
        internal void Save(TextBox tb)
        {
            if (tb == null) { tb = GetActiveTextBox(); }
            if (tb == null) { return; }
            UpdateFileLauncherTask(tb);
        }
        
        /// <summary>
        /// Must run before the popup is discarded: it detaches capture handlers, turns off the
        /// global key hook, stops the timer, drops view references and empties both lists.
        /// </summary>
        public void CleanUp()
        {
            KeystrokeTextbox.RemoveHandler(PreviewKeyDownEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyDown));
            KeystrokeTextbox.RemoveHandler(PreviewKeyUpEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyUp));

            (Application.Current as App).KeyHookDisable();

            if (_configurableTimer != null)
            {
                _configurableTimer.Stop();
                _configurableTimer.Tick -= _configurableTimer_Tick;
                _configurableTimer = null;
            }

            _parentView = null;
            _source     = null;

            _extraOptions.Clear();
            HandlerOptions.Clear();
            DataContext    = null;
        }

        /// <summary>
        /// A checked toggle means collapsed. Collapsing gathers IsExtra items into _extraOptions
        /// and removes them; expanding appends them to the end and empties the park.
        /// </summary>
        private void HandlerOptionsExpanderClick(object sender, RoutedEventArgs e)
        {
            if (LessMoreButton.IsChecked.Value)
            {
                // unexpand it
                foreach(var tt in HandlerOptions)
                {
                    if(tt.IsExtra) {_extraOptions.Add(tt);}
                }

                // The loop runs over _extraOptions, not HandlerOptions, so the collection being
                // enumerated is never modified.
                foreach (var tt in _extraOptions){ HandlerOptions.Remove(tt); }

                LessMoreRule.Visibility = Visibility.Collapsed;
            }
            else
            {
                // expand it
                foreach (var tt in _extraOptions) { HandlerOptions.Add(tt); }

                // Empty the non-specific items
                _extraOptions.Clear();
                LessMoreRule.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Writes the model directly only for options with nothing to configure; configurable
        /// options just show their panel and wait for input.
        /// </summary>
        private void HandlerOptionsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // We have a problem when the keystroke text box is focused and we do this operation automatically at init time. Focus jumps out.
            // Bail out for now
            if (_isInitializing)
            {
                _isInitializing = false;
                return;
            }

            // Any pending key capture is stopped so it cannot write a keystroke into the newly
            // selected task.
            KeystrokeTextbox.RemoveHandler(PreviewKeyDownEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyDown));
            KeystrokeTextbox.RemoveHandler(PreviewKeyUpEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyUp));
            (Application.Current as App).KeyHookDisable();

            var selectedItem = HandlerOptionsList.SelectedItem as HandlerOption;
            if (selectedItem == null) { return; }

            UpdateConfigurableAreas(selectedItem);

            // Selecting an extra option disables the toggle so the list cannot be collapsed with
            // that option hidden.
            LessMoreButton.IsEnabled = !selectedItem.IsExtra;

            if (_parentView != null && _source != null)
            {
                // Find our associated target feature
                _curFeature = null;
                foreach (var f in _parentView.DeviceModel.Device.Features)
                {
                    // The feature is looked up by the fixed id 0x1B04 here.
                    if (0x1B04 != f.FeatureId) { continue; }
                    _curFeature = f;
                    break;
                }

                if (_curFeature == null) { return; }

                // Then, in that list, find the item we clicked on
                _curControl = null;
                foreach (var c in _curFeature.ControlIds)
                {
                    if (!c.IdAsHexString.Equals(_source.Tag.ToString())) { continue; }
                    _curControl = c;
                    break;
                }

                // Break if we didn't find anything!
                if (_curControl == null) { return; }

                // A configurable option is written later by its panel, with the parameters the
                // user enters.
                switch (selectedItem.ConfigurableOption)
                {
                    case ConfigurableOptions.None:
                        _curControl.Task = selectedItem.AssociatedTask;
                        DeviceFactory.SerializeDevice(_parentView.DeviceModel.Device);
                        IPC.TaihoCore.SendFeatureSettingsChange(_parentView.DeviceId, 0x1B04, (ushort)_curControl.Id);

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Turns on the app-wide key hook and shows the waiting text. The remove-then-add pairs
        /// keep exactly one subscription per focus.
        /// </summary>
        private void KeystrokeTextbox_Focused(object sender, RoutedEventArgs e)
        {
            KeyStrokeHint.Visibility = Visibility.Hidden;

            (Application.Current as App).KeyHookEnable();
            KeystrokeTextbox.Text = TryFindResource("TaskSelect:KeystrokeWaiting") as string;

            KeystrokeTextbox.RemoveHandler(PreviewKeyDownEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyDown));
            KeystrokeTextbox.AddHandler(PreviewKeyDownEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyDown));

            KeystrokeTextbox.RemoveHandler(PreviewKeyUpEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyUp));
            KeystrokeTextbox.AddHandler(PreviewKeyUpEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyUp));
        }

        private void KeystrokeTextbox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Captures one key combination: modifier-only presses are ignored, and the first other key
        /// is combined with Keyboard.Modifiers, so Ctrl+Shift+F is recorded when F goes down.
        /// </summary>
        private void KeystrokeTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var modifierKeys = new List<Key>{Key.LeftAlt, Key.LeftCtrl, Key.LeftShift, Key.LWin, Key.RightAlt, Key.RightCtrl, Key.RightShift, Key.RWin, Key.System};
            // Key.System is what WPF reports while Alt is held, so Alt alone does not end the
            // capture.
            if (modifierKeys.Contains(e.Key)) { return; }

            KeystrokeTextbox.RemoveHandler(PreviewKeyDownEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyDown));
            KeystrokeTextbox.RemoveHandler(PreviewKeyUpEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyUp));
            (Application.Current as App).KeyHookDisable();

            // Moving focus away ends the capture visually.
            BlurElement(KeystrokeTextbox);

            var tp = new TaskParams
            {
                VirtualKey = KeyInterop.VirtualKeyFromKey(e.Key),
                Configure  = true,
                ShiftKey   = (Keyboard.Modifiers & ModifierKeys.Shift) > 0,
                AltKey     = (Keyboard.Modifiers & ModifierKeys.Alt) > 0,
                CtrlKey    = (Keyboard.Modifiers & ModifierKeys.Control) > 0,
                WinKey     = _isWinPressed,
            };

            var conv = new TaskParamKeystrokeToStringConverter();
            // The KeystrokeBlank resource is the converter's fallback text.
            KeystrokeTextbox.Text = (string)conv.Convert(tp, typeof(string), TryFindResource("TaskSelect:KeystrokeBlank") as string, null);

            var hOption = HandlerOptionsList.SelectedItem as HandlerOption;
            // With no selection or control the captured text is shown but the model is left
            // unchanged.
            if (hOption == null || _curControl == null) { return; }

            // Ok, now, we update the in-memory model
            var ta = new Task
            {
                TaskId        = hOption.AssociatedTask.TaskId,
                TaskClass     = hOption.AssociatedTask.TaskClass,
                TaskHandler   = hOption.AssociatedTask.TaskHandler,
                TaskParameters= tp
            };
            _curControl.Task = ta;

            // First, serialize us to the disk
            DeviceFactory.SerializeDevice(_parentView.DeviceModel.Device);
            
            // Tell the IPC layer about this update
            IPC.TaihoCore.SendFeatureSettingsChange(_parentView.DeviceId, 0x1B04, (ushort)_curControl.Id);

            // Super important so that we don't swallow up the input we need to move forward
            e.Handled = true;
        }

        /// <summary>
        /// Takes a virtual-key code and modifier flags, including Win, from the caller instead of a
        /// WPF key event. It then stops capture and saves the keystroke the same way PreviewKeyDown
        /// does.
        /// </summary>
        public void ExternalKeyFeeder(int vkCode, bool shift, bool control, bool alt, bool win)
        {
            KeystrokeTextbox.RemoveHandler(PreviewKeyDownEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyDown));
            KeystrokeTextbox.RemoveHandler(PreviewKeyUpEvent, new KeyEventHandler(KeystrokeTextbox_PreviewKeyUp));
            (Application.Current as App).KeyHookDisable();

            BlurElement(KeystrokeTextbox);

            var tp = new TaskParams
            {
                VirtualKey = vkCode,
                Configure = true,
                ShiftKey = shift, 
                AltKey = alt, 
                CtrlKey = control, 
                WinKey = win
            };

            var conv = new TaskParamKeystrokeToStringConverter();
            KeystrokeTextbox.Text = (string)conv.Convert(tp, typeof(string), TryFindResource("TaskSelect:KeystrokeBlank") as string, null);

            var hOption = HandlerOptionsList.SelectedItem as HandlerOption;
            if (hOption == null || _curControl == null) { return; }

            // Ok, now, we update the in-memory model
            var ta = new Task
            {
                TaskId = hOption.AssociatedTask.TaskId,
                TaskClass = hOption.AssociatedTask.TaskClass,
                TaskHandler = hOption.AssociatedTask.TaskHandler,
                TaskParameters = tp
            };
            _curControl.Task = ta;

            // First, serialize us to the disk
            DeviceFactory.SerializeDevice(_parentView.DeviceModel.Device);

            // Tell the IPC layer about this update
            IPC.TaihoCore.SendFeatureSettingsChange(_parentView.DeviceId, 0x1B04, (ushort)_curControl.Id);
        }

        /// <summary>
        /// Autosaves while typing: at most one model write per 500 ms tick, and only when the text
        /// has changed since the last write.
        /// </summary>
        private void _configurableTimer_Tick(object sender, EventArgs e)
        {
            var activeBox = GetActiveTextBox();
            if (activeBox == null) { return; }

            if(activeBox.Text != _lastConfigurableValue)
            {
                _lastConfigurableValue = activeBox.Text;
                UpdateFileLauncherTask(activeBox);
            }
        }

        /// <summary>
        /// Hides the matching hint, attaches the Enter handler once, records the current text as
        /// the baseline, then creates the timer on first use and starts it.
        /// </summary>
        private void OtherTextbox_Focused(object sender, RoutedEventArgs e)
        {
            var target = sender as System.Windows.Controls.TextBox;
            if (target == null) { return; }

            if (target == FileNameTextbox)            { FileNameHint.Visibility    = Visibility.Hidden; }
            else if (target == FolderNameTextbox)     { FolderNameHint.Visibility  = Visibility.Hidden; }
            else if (target == WebAddressTextbox)     { WebAddressHint.Visibility  = Visibility.Hidden; }

            target.RemoveHandler(PreviewKeyDownEvent, new KeyEventHandler(OtherTextbox_PreviewKeyDown));
            target.AddHandler(PreviewKeyDownEvent, new KeyEventHandler(OtherTextbox_PreviewKeyDown));

            _lastConfigurableValue = target.Text;

            if (_configurableTimer == null)
            {
                _configurableTimer = new DispatcherTimer();
                _configurableTimer.Tick += _configurableTimer_Tick;
                _configurableTimer.Interval = TimeSpan.FromMilliseconds(500);
            }

            _configurableTimer.Start();
        }

        /// <summary>
        /// Discards the timer, then saves whether or not the text changed since the last tick.
        /// </summary>
        private void OtherTextbox_LostFocus(object sender, RoutedEventArgs e)
        {
            var target = sender as TextBox;
            if (target == null) { return; }

            target.RemoveHandler(PreviewKeyDownEvent, new KeyEventHandler(OtherTextbox_PreviewKeyDown));

            if (_configurableTimer != null)
            {
                _configurableTimer.Stop();
                _configurableTimer.Tick -= _configurableTimer_Tick;
                _configurableTimer = null;
            }

            UpdateFileLauncherTask(target);
        }

        /// <summary>
        /// Enter moves focus away, which raises LostFocus and so saves the text.
        /// </summary>
        private void OtherTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var target = sender as TextBox;
            if (target == null || Key.Return != e.Key){ return; }

            BlurElement(target);
        }

        /// <summary>
        /// Offers an executable filter only for program launches; choosing a file writes its path
        /// and saves at once.
        /// </summary>
        private void FileLaunchDialogButton_Click(object sender, RoutedEventArgs e)
        {
            var hOption = HandlerOptionsList.SelectedItem as HandlerOption;
            if (hOption == null || _curControl == null) { return; }

            FileNameHint.Visibility = Visibility.Hidden;

            var fileBrowseBox = new Microsoft.Win32.OpenFileDialog
            {
                DereferenceLinks = true,
                CheckFileExists = true,
                CheckPathExists = true,
                Multiselect = false,
                ValidateNames = true
            };
            if (_isProgramLaunch)
            {
                fileBrowseBox.Filter = "Executable Files (*.exe, *.bat, etc)|*.exe;*.bat;*.cmd|All Files (*.*)|*.*";
            }

            var result = fileBrowseBox.ShowDialog(_parentView.CoreWindow as Window);
            // ShowDialog returns a nullable bool; only true continues, so cancelling leaves the
            // text unchanged while the hint stays hidden.
            if (result != null && result.Value)
            {
                FileNameTextbox.Text = fileBrowseBox.FileName;
                UpdateFileLauncherTask(FileNameTextbox);
                BlurElement(sender as FrameworkElement);
            }
        }

        /// <summary>
        /// A folder choice is written to the box and saved; a null folder name becomes empty text.
        /// </summary>
        private void FolderLaunchDialogButton_Click(object sender, RoutedEventArgs e)
        {
            FolderNameHint.Visibility = Visibility.Hidden;

            var fldrBrowseBox = new BrowseForFolder();
            // The main window's handle is passed as the dialog's owner.
            var folderName = fldrBrowseBox.SelectFolder("Choose a folder:", "", ((MainWindow)Application.Current.MainWindow).WindowHandle);
            if (fldrBrowseBox.Result)
            {
                FolderNameTextbox.Text = string.IsNullOrEmpty(folderName) ? string.Empty : folderName;
                UpdateFileLauncherTask(FolderNameTextbox);
                BlurElement(sender as FrameworkElement);
            }
        }
    }
}
