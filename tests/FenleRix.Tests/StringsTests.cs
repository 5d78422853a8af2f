/*
 * Reads the English string table from FenleRix's compiled WPF resources through ModelFactory and
 * checks that every key the program looks up has text and that no key with text appears twice.
 */
using System.Linq;
using System.Resources;
using FenleRix.Models;
using FenleRix.Models.Common.StringDictionary;
using Xunit;

namespace FenleRix.Tests
{
    public class StringsTests
    {
        [Fact]
        public void ShippedEnglishStringsHoldEveryKeyTheProgramLooksUp()
        {
            // MainWindow reads /Resources/Strings/en/Strings.xml from FenleRix's WPF resources.
            var resources = new ResourceManager("FenleRix.g", typeof(CoreViewModel).Assembly);
            StringDictionary strings;
            using (var stream = resources.GetStream("resources/strings/en/strings.xml"))
            {
                strings = ModelFactory<StringDictionary>.CreateModel(stream);
            }

            // Only entries with text are kept, so a key that is present but empty counts as
            // missing.
            var keys = strings.Strings.Where(s => !string.IsNullOrEmpty(s.Text)).Select(s => s.Key).ToList();
            Assert.Subset(new System.Collections.Generic.HashSet<string>(keys), new System.Collections.Generic.HashSet<string>
            {
                "NoDevices:Title", "NoDevices:Message", "Button:Skip", "Button:Cancel", "Button:Continue", "Button:InstallLater",
                "Modal:InstallUpdates", "Tooltip:BatteryFull", "Tooltip:BatteryGood", "Tooltip:BatteryLow", "Tooltip:BatteryCritical",
                "Tooltip:BatteryCharging", "Tooltip:BatteryComplete", "Tooltip:BatteryError", "Tooltip:BatteryUnknown",
                "Tooltip:Connected", "Tooltip:NotConnected", "UrlBase", "More:SoftwareVersion", "UpdateStatus:Checking",
                "TaskSelect:KeystrokeWaiting", "TaskSelect:KeystrokeBlank"
            });
            // Equal counts before and after Distinct show that no key with text appears twice.
            Assert.Equal(keys.Count, keys.Distinct().Count());
        }
    }
}
