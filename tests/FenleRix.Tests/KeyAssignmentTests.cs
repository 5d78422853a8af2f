/*
 * Checks how a HandlerOption gets its label and configurable area, and how a control's chosen task
 * is saved per user while the shipped defaults stay untouched. The tests share FoldersFixture
 * through the "Folders" collection, so the registry install key and the copied all-users files
 * exist before any test runs. CoreViewModel and DeviceViewModel read the defaults, the
 * descriptions and the device files from those folders. The test that writes calls NewUserFolder
 * first, so its saves land in an empty per-user directory.
 */
using System.IO;
using System.Linq;
using FenleRix.Models;
using FenleRix.Models.Assignments;
using FenleRix.Models.Device;
using FenleRix.Util;
using Xunit;

namespace FenleRix.Tests
{
    /// <summary>What a key choice and a restore rest on, outside WPF.</summary>
    [Collection("Folders")]
    public class KeyAssignmentTests
    {
        private readonly FoldersFixture _folders;

        public KeyAssignmentTests(FoldersFixture folders)
        {
            _folders = folders;
        }

        [Fact]
        public void HandlerOptionTakesItsNameAndConfigurableAreaFromTheTask()
        {
            var core = new CoreViewModel("en");
            // Single throws if the defaults hold no task with the id, or more than one, so a
            // missing shipped task fails here.
            Task Shipped(int id) => core.Defaults.Tasks.Single(t => t.TaskId == id);

            // As KeyHandlerOptionsControl builds its list from the defaults and the descriptions.
            var keystroke = new HandlerOption(Shipped(0x10), core.Descriptions, false);
            // The English label comes from the descriptions, because the core was built with "en".
            Assert.Equal("Keystroke assignment", keystroke.DisplayName);
            Assert.Equal(ConfigurableOptions.KeySelect, keystroke.ConfigurableOption);
            Assert.False(keystroke.IsExtra);
            // Tasks 0x11, 0x12 and 0x13 map to file, folder and web launching; as the keystroke
            // and plain checks show, the third argument comes back as IsExtra.
            Assert.Equal(ConfigurableOptions.FileLaunch, new HandlerOption(Shipped(0x11), core.Descriptions, true).ConfigurableOption);
            Assert.Equal(ConfigurableOptions.FolderLaunch, new HandlerOption(Shipped(0x12), core.Descriptions, true).ConfigurableOption);
            Assert.Equal(ConfigurableOptions.WebLaunch, new HandlerOption(Shipped(0x13), core.Descriptions, true).ConfigurableOption);

            var plain = new HandlerOption(Shipped(0x2), core.Descriptions, true);
            Assert.Equal(ConfigurableOptions.None, plain.ConfigurableOption);
            Assert.True(plain.IsExtra);

            // Task 0x7f0 is built by hand and has no description, so the label falls back to the
            // id in four hex digits; Configure false gives no configurable area.
            var unconfigured = new Task { TaskId = 0x7f0, TaskClass = "virtualkey", TaskParameters = new TaskParams { Configure = false } };
            var missing = new HandlerOption(unconfigured, core.Descriptions, false);
            Assert.Equal("(Missing Description 0x07f0)", missing.DisplayName);
            Assert.Equal(ConfigurableOptions.None, missing.ConfigurableOption);
        }

        [Fact]
        public void ChosenTaskIsSavedPerUserWhileDefaultsStayInTheAllUsersFile()
        {
            // A fresh per-user folder keeps saves from other tests from being read here.
            var userFolder = _folders.NewUserFolder();
            var model = new DeviceViewModel(0x4024);
            // The key 0x00c1 of feature 0x1b04 starts with the shipped task 0x0002.
            var control = model.Device.Features.Single(f => f.FeatureId == 0x1b04).ControlIds.Single(c => c.IdAsHexString == "0x00c1");
            Assert.Equal(0x0002, control.Task.TaskId);

            control.Task = new Task { TaskId = 0x13, TaskClass = "openwebpage", TaskHandler = "launcher", TaskParameters = new TaskParams { Configure = true, WebUrl = "http://www.vendor.example/" } };
            // Saving returns true and writes the device under devices/4024 in the per-user folder,
            // not in the all-users one.
            Assert.True(DeviceFactory.SerializeDevice(model.Device));
            Assert.True(File.Exists(Path.Combine(userFolder, "devices", "4024", "4024.xml")));

            // A new view model reads the device again, now from the per-user file written above.
            var saved = new DeviceViewModel(0x4024);
            var savedTask = saved.Device.Features.Single(f => f.FeatureId == 0x1b04).ControlIds.Single(c => c.Id == 0xc1).Task;
            Assert.Equal(0x13, savedTask.TaskId);
            Assert.Equal("http://www.vendor.example/", savedTask.TaskParameters.WebUrl);
            Assert.True(savedTask.TaskParameters.Configure);

            // DefaultDevice still reads the all-users file, so the shipped task 0x0002 is
            // unchanged there.
            var defaults = saved.DefaultDevice.Features.Single(f => f.FeatureId == 0x1b04).ControlIds.Single(c => c.Id == 0xc1).Task;
            Assert.Equal(0x0002, defaults.TaskId);

            // An id below 0x1000 is read back from the four-digit folder that saving writes.
            Assert.True(DeviceFactory.SerializeDevice(new Device { DeviceId = 0xfa, DeviceName = "Small" }));
            // This device holds only an id and a name, and CreateDevice finds it by that id after
            // the save above.
            Assert.Equal("Small", DeviceFactory.CreateDevice(0xfa).DeviceName);
        }
    }
}
