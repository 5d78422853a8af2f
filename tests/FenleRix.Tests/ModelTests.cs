/*
 * Checks the model classes as XmlSerializer and ModelFactory read and write them, without the
 * folders fixture. Read<T> turns an XML string into a model the same way the shipped files are
 * read, so attribute parsing is tested on small snippets. The tests cover hex id text, boolean
 * attribute parsing, optional attributes, a device written to and read back from a temporary
 * folder, and the culture codes CultureHelper derives. The culture test changes the thread's UI
 * culture and restores it in a finally block, so later tests see the culture they started with.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using FenleRix.Models;
using FenleRix.Models.Assignments;
using FenleRix.Models.Device;
using FenleRix.Models.Device.Features;
using FenleRix.Models.Device.Gestures;
using FenleRix.Util;
using Xunit;

namespace FenleRix.Tests
{
    /// <summary>The rules of the model files, as the XML serializer applies them.</summary>
    public class ModelTests
    {
        private static T Read<T>(string xml)
        {
            // A serializer for T reads the whole string; XML that does not match the model throws
            // and fails the calling test.
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        [Fact]
        public void HexIdsAreReadWithAndWithoutPrefixAndWrittenPadded()
        {
            // The "0x" prefix is optional when reading: both "0x4032" and "4024" are taken as hex.
            var device = new Device { DeviceIdAsHexString = "0x4032" };
            Assert.Equal(0x4032, device.DeviceId);
            device.DeviceIdAsHexString = "4024";
            Assert.Equal(0x4024, device.DeviceId);
            // Writing the text gives "0x" and four lowercase hex digits, so 0x1a comes back as
            // "0x001a".
            device.DeviceId = 0x1a;
            Assert.Equal("0x001a", device.DeviceIdAsHexString);

            var control = new ControlId { IdAsHexString = "a2" };
            // Text set without a prefix is normalised: "a2" reads back as "0x00a2".
            Assert.Equal("0x00a2", control.IdAsHexString);

            var task = new Task { TaskIdAsHexString = "0x13" };
            Assert.Equal(0x13, task.TaskId);
            // The task id "0x13" is read as 19 and written again as "0x0013".
            Assert.Equal("0x0013", task.TaskIdAsHexString);
        }

        [Fact]
        public void NullableBooleansTakeOneOrTrueAndStayNullWhenAbsent()
        {
            // "1" and "TRUE" both read as true, "0" reads as false, the absent alt attribute stays
            // null, and vkey is read as decimal 65.
            var task = Read<Task>("<task id=\"0x10\" class=\"virtualkey\"><params configure=\"1\" ctrl=\"TRUE\" shift=\"0\" vkey=\"65\" /></task>");
            Assert.True(task.TaskParameters.Configure);
            Assert.True(task.TaskParameters.CtrlKey);
            Assert.False(task.TaskParameters.ShiftKey);
            Assert.Null(task.TaskParameters.AltKey);
            Assert.Equal(65, task.TaskParameters.VirtualKey);
            // A true value is written back as "1" whatever its text was, and an absent one stays
            // null, which XmlSerializer leaves out of the written element.
            Assert.Equal("1", task.TaskParameters.CtrlKeyAsNullableBoolean);
            Assert.Null(task.TaskParameters.AltKeyAsNullableBoolean);

            // "true" is accepted for can_enable, but "yes" reads as false, and the absent show
            // flag stays null.
            var gesture = Read<Gesture>("<gesture id=\"0x2\" can_enable=\"true\" enable_default=\"yes\" />");
            Assert.True(gesture.CanEnable);
            Assert.False(gesture.EnableDefault);
            Assert.Null(gesture.ShowInUI);
        }

        [Fact]
        public void OptionalAttributesAreReadAndWrittenOnlyWhenPresent()
        {
            // min "0x1" and max "0xa" are read as hex and cur "5" as 5; all three come from the
            // optional attributes.
            var task = Read<GestureTask>("<gesturetask id=\"0x20\" min=\"0x1\" cur=\"5\" max=\"0xa\" />");
            Assert.Equal(1, task.PointerSpeed_Min);
            Assert.Equal(5, task.PointerSpeed_Cur);
            Assert.Equal(10, task.PointerSpeed_Max);

            // Setting cur to 12 rewrites the stored attribute as "0xc", lowercase hex without
            // padding.
            task.PointerSpeed_Cur = 12;
            Assert.Equal("0xc", task.OptionalAttributes.Single(a => a.Name == "cur").Value);

            // This element has no cur attribute, so setting it to 3 adds nothing and the value
            // stays null.
            var bare = Read<GestureTask>("<gesturetask id=\"0x21\" />");
            bare.PointerSpeed_Cur = 3;
            Assert.Null(bare.PointerSpeed_Cur);

            // minver "6.1" is read as a float, while "x" cannot be parsed and gives null instead
            // of throwing.
            var versioned = Read<Task>("<task id=\"0x1\" minver=\"6.1\" maxver=\"x\" />");
            Assert.Equal(6.1f, versioned.MinimumOSVersion);
            Assert.Null(versioned.MaximumOSVersion);
        }

        [Fact]
        public void DeviceWrittenByModelFactoryReadsBack()
        {
            // A random folder name under the temp path keeps runs apart; the folder is deleted at
            // the end.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var device = new Device
            {
                DeviceName = "Keyboard",
                DeviceId = 0x4032,
                Features = new System.Collections.Generic.List<Feature>
                {
                    new Feature
                    {
                        FeatureId = 0x1b04,
                        ControlIds = new System.Collections.Generic.List<ControlId>
                        {
                            new ControlId { Id = 0xa2, Reprogrammable = true, TaskIdList = "fkeys", Task = new Task { TaskId = 0x13, TaskClass = "openwebpage", TaskParameters = new TaskParams { WebUrl = "http://www.vendor.example/", Configure = true } } }
                        }
                    }
                }
            };

            // SerializeModel writes the model under the folder as "4032", and CreateModel reads it
            // back by the same name.
            Assert.True(ModelFactory<Device>.SerializeModel(device, "4032", folder));
            var read = ModelFactory<Device>.CreateModel("4032", folder);

            Assert.Equal(0x4032, read.DeviceId);
            Assert.Equal("Keyboard", read.DeviceName);
            var control = read.Features.Single().ControlIds.Single();
            Assert.Equal(0xa2, control.Id);
            Assert.True(control.Reprogrammable);
            Assert.Equal(0x13, control.Task.TaskId);
            Assert.Equal("http://www.vendor.example/", control.Task.TaskParameters.WebUrl);
            Assert.True(control.Task.TaskParameters.Configure);
            // Asking for a name with no file returns null instead of throwing.
            Assert.Null(ModelFactory<Device>.CreateModel("4024", folder));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CultureCodesSwapNorwegianAndMapHongKongToTaiwan()
        {
            // CultureHelper reads the current thread's UI culture, so the culture is saved here
            // and restored in the finally block.
            var saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("nb-NO");
                var norwegian = CultureHelper.GetCultureObject();
                // nb-NO is reported with its halves swapped: full code "no-nb", language "no",
                // culture "nb".
                Assert.Equal(new[] { "no-nb", "no", "nb" }, new[] { norwegian.FullNameCode, norwegian.LanguageCode, norwegian.CultureCode });

                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-HK");
                var hongKong = CultureHelper.GetCultureObject();
                // zh-HK is reported as Taiwan: "zh-tw", "zh", "tw".
                Assert.Equal(new[] { "zh-tw", "zh", "tw" }, new[] { hongKong.FullNameCode, hongKong.LanguageCode, hongKong.CultureCode });

                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                var english = CultureHelper.GetCultureObject();
                // For en-US the full code keeps its case while the culture code is lowercased to
                // "us".
                Assert.Equal(new[] { "en-US", "en", "us" }, new[] { english.FullNameCode, english.LanguageCode, english.CultureCode });
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }
    }
}
