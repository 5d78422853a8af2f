/*
 * Reads the shipped defaults, descriptions, device files, video descriptions and XAML views
 * through the program's own readers and checks that every reference between them resolves. The
 * tests share FoldersFixture through the "Folders" collection, so the all-users copy and the
 * install folder are in place before they read. Task ids, task lists, gesture tasks and their
 * descriptions are gathered into sets and dictionaries, and each reference is then checked against
 * them. The view test reads the XAML sources from the repository instead of the build output.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FenleRix.Models;
using FenleRix.Models.Device;
using FenleRix.Models.Device.Features;
using FenleRix.Models.Device.VideoInfo;
using Xunit;

namespace FenleRix.Tests
{
    /// <summary>The shipped data files, read through the program's own readers.</summary>
    [Collection("Folders")]
    public class ShippedDataTests
    {
        /// <summary>
        /// The repository root is taken as four folders above the test output, where the view
        /// sources under src live.
        /// </summary>
        private static readonly string Repository = Path.GetFullPath(Path.Combine(FoldersFixture.Output, "..", "..", "..", ".."));

        private readonly FoldersFixture _folders;

        public ShippedDataTests(FoldersFixture folders)
        {
            _folders = folders;
        }

        [Fact]
        public void DefaultsDescriptionsAndDevicesLeaveNothingDangling()
        {
            // A fresh, empty per-user folder makes the readers fall back to the shipped files
            // instead of saves from other tests.
            _folders.NewUserFolder();
            var core = new CoreViewModel("en");
            var defaults = core.Defaults;
            var descriptions = core.Descriptions;
            // ToDictionary throws on duplicate names, so two task lists with the same name fail
            // here.
            var tasklists = defaults.Tasklists.ToDictionary(l => l.TaskName);
            var taskIds = new HashSet<int>(defaults.Tasks.Select(t => t.TaskId));
            var gestureTaskLists = defaults.GestureTaskLists.ToDictionary(l => l.Name);

            Assert.All(defaults.Tasks, t => Assert.NotNull(t.TaskParameters));
            // Every task id in the defaults must also appear among the task descriptions.
            Assert.Subset(new HashSet<int>(descriptions.TaskDescriptions.Select(d => d.TaskId)), taskIds);
            foreach (var list in defaults.Tasklists)
            {
                // Each list's FullTaskIdList must itself name a list, so those references resolve.
                Assert.Contains(list.FullTaskIdList, tasklists.Keys);
                // Every task a list holds must be one of the defaults' tasks.
                Assert.Subset(taskIds, new HashSet<int>(list.Tasks.Select(t => t.TaskId)));
            }
            var gestureTaskIds = new HashSet<int>(defaults.GestureTasks.Select(t => t.Id));
            foreach (var list in defaults.GestureTaskLists)
            {
                // Every gesture task a list holds must be one of the defaults' gesture tasks.
                Assert.Subset(gestureTaskIds, new HashSet<int>(list.GestureTasks.Select(t => t.Id)));
            }
            // Every gesture task in the defaults must have a description.
            Assert.Subset(new HashSet<int>(descriptions.GestureTaskDescriptions.Select(d => d.GestureTaskId)), gestureTaskIds);

            // The same checks run for each of the two shipped devices.
            foreach (ushort id in new ushort[] { 0x4032, 0x4024 })
            {
                var device = DeviceFactory.CreateDevice(id);
                Assert.Equal(id, device.DeviceId);
                var features = device.Features.ToDictionary(f => f.FeatureId);
                // Feature 0x40a2 holds exactly one parameter; the four names of 0x4521 are sorted,
                // so their order in the file does not matter.
                Assert.Equal(new[] { "fnInversionState" }, features[0x40a2].Parameters.Select(p => p.Name));
                Assert.Equal(new[] { "capsLockKey", "insertKey", "scrollLockKey", "winKey" }, features[0x4521].Parameters.Select(p => p.Name).OrderBy(n => n));
                // Each key of feature 0x1b04 must be reprogrammable, name an existing task list,
                // and hold a task that belongs to that list.
                foreach (var control in features[0x1b04].ControlIds)
                {
                    Assert.True(control.Reprogrammable);
                    Assert.Contains(control.TaskIdList, tasklists.Keys);
                    Assert.Contains(control.Task.TaskId, tasklists[control.TaskIdList].Tasks.Select(t => t.TaskId));
                    Assert.NotNull(control.Task.TaskParameters);
                }
                Feature gestures;
                // The gesture feature is optional, so its checks run only on devices that have it.
                if (features.TryGetValue(0x6501, out gestures))
                {
                    foreach (var gesture in gestures.Gestures)
                    {
                        Assert.Contains(gesture.Id, descriptions.GestureDescriptions.Select(d => d.GestureId));
                        Assert.Contains(gesture.GestureTask.Id, gestureTaskLists[gesture.GestureIdList].GestureTasks.Select(t => t.Id));
                        Assert.Contains(gesture.Class, new[] { "select", "slider" });
                    }
                    // Gestures use exactly the tabs 1 and 2 and no others.
                    Assert.Equal(new short[] { 1, 2 }, gestures.Gestures.Select(g => g.UITab).Distinct().OrderBy(t => t));
                    var slider = gestures.Gestures.Single(g => g.Class == "slider").GestureTask;
                    // The single slider's current speed must lie between its min and max; Value
                    // throws if any of the three is absent, failing the test.
                    Assert.InRange(slider.PointerSpeed_Cur.Value, slider.PointerSpeed_Min.Value, slider.PointerSpeed_Max.Value);
                }
            }
        }

        [Fact]
        public void VideoInfoMapsTheShippedGesturesToClips()
        {
            // The video descriptions and their files are read from the all-users copy of device
            // 4032.
            var folder = Path.Combine(_folders.SystemFolder, "devices", "4032");
            var gestures = DeviceFactory.CreateDevice(0x4032, true).Features.Single(f => f.FeatureId == 0x6501).Gestures;
            foreach (var name in new[] { "4032_Win7", "4032_Win8" })
            {
                var video = ModelFactory<VideoInfo>.CreateModel(name + "_Video", folder);
                Assert.True(File.Exists(Path.Combine(folder, video.Version.FileName)));
                var clips = video.Clips.Select(c => c.Id).ToList();
                // Each video description must cover the same gesture ids as the device file,
                // compared as sorted lists.
                Assert.Equal(gestures.Select(g => g.Id).OrderBy(i => i), video.Gestures.Select(g => g.Id).OrderBy(i => i));
                foreach (var gesture in video.Gestures)
                {
                    // A gesture whose Clip is 0 is checked through the clips of its tasks, and any
                    // other through its own clip.
                    var used = gesture.Clip == 0 ? gesture.Tasks.Select(t => t.Clip) : new[] { gesture.Clip };
                    Assert.All(used, clip => Assert.Contains(clip, clips));
                }
            }
        }

        [Fact]
        public void EveryKeyOfTheViewsIsAReprogrammableControlOfItsDevice()
        {
            var views = new Dictionary<ushort, string>
            {
                { 0x4032, Path.Combine(Repository, "src", "Views", "4032", "DeviceView.xaml") },
                { 0x4024, Path.Combine(Repository, "src", "Views", "GenericKeyboard", "DeviceView.xaml") }
            };
            foreach (var view in views)
            {
                // The Tag value of each ZoomButton start tag is captured; the tag must close
                // before the next ">".
                var tags = Regex.Matches(File.ReadAllText(view.Value), "<controls:ZoomButton [^>]*Tag=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                // Every ZoomButton start tag is counted, so equal counts below show that each key
                // carries a Tag.
                var keys = Regex.Matches(File.ReadAllText(view.Value), "<controls:ZoomButton ").Count;
                var controls = DeviceFactory.CreateDevice(view.Key, true).Features.Single(f => f.FeatureId == 0x1b04).ControlIds.Select(c => c.IdAsHexString);

                Assert.True(keys > 0);
                Assert.Equal(keys, tags.Count);
                // Every Tag must be the hex text, such as "0x00c1", of a control of feature
                // 0x1b04.
                Assert.Subset(new HashSet<string>(controls), new HashSet<string>(tags));
            }
        }
    }
}
