using System.IO;
using System.Linq;
using FenleRix.Models;
using Xunit;

namespace FenleRix.Tests
{
    /// <summary>
    /// The global options as DeviceGlobalsControl and SoftwareInfoControl use them. Writing them
    /// (SerializeGlobalOptions) can't run here: Mono's DependencyObject has no GetHashCode, which
    /// its XML writer needs, so the per-user file is written as that method writes it.
    /// </summary>
    [Collection("Folders")]
    public class GlobalOptionsTests
    {
        private readonly FoldersFixture _folders;

        public GlobalOptionsTests(FoldersFixture folders)
        {
            _folders = folders;
        }

        private static string Option(CoreViewModel core, string name)
        {
            return core.Options.UserOptions.Single(o => o.Name == name).Value;
        }

        [Fact]
        public void PerUserOptionsWinOverTheAllUsersFile()
        {
            var userFolder = _folders.NewUserFolder();
            Assert.Equal("1", Option(new CoreViewModel(), "automaticCheckForUpdates"));

            Directory.CreateDirectory(userFolder);
            var changed = File.ReadAllText(Path.Combine(_folders.SystemFolder, "options.xml"))
                .Replace("name=\"automaticCheckForUpdates\" value=\"1\"", "name=\"automaticCheckForUpdates\" value=\"0\"");
            File.WriteAllText(Path.Combine(userFolder, "options.xml"), changed);

            var core = new CoreViewModel();
            Assert.Equal("0", Option(core, "automaticCheckForUpdates"));
            Assert.Equal("1", Option(core, "showLockNotifications"));
        }
    }
}
