using System;
using System.IO;
using Calbelia;
using Microsoft.Win32;
using Xunit;

namespace FenleRix.Tests
{
    /// <summary>
    /// Lays out the folders the program reads as the README lays them out on Windows: the install
    /// folder named in the registry is this test's output (where the build puts defaults.xml and
    /// the descriptions), the shipped all-users files are copied into the all-users folder, and
    /// each test that asks gets a new, empty per-user folder.
    /// </summary>
    public sealed class FoldersFixture : IDisposable
    {
        private const string InstallKey = @"SOFTWARE\Calbelia\FenleRix";

        public static readonly string Output = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        private readonly string _userRoot = Path.Combine(Path.GetTempPath(), "fenlerix-" + Guid.NewGuid().ToString("N"));

        public FoldersFixture()
        {
            SystemFolder = SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.AppSystemSettings);
            CopyTree(Path.Combine(Output, "ProgramData"), SystemFolder);
            using (var key = Registry.LocalMachine.CreateSubKey(InstallKey))
            {
                key.SetValue("InstallLocation", Output);
            }
            NewUserFolder();
        }

        public string SystemFolder { get; private set; }

        /// <summary>Points the per-user folder at a new, empty directory and returns it.</summary>
        public string NewUserFolder()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_userRoot, Guid.NewGuid().ToString("N")));
            return SpecialFolder.GetFolderPath(SpecialFolder.SpecialFolderId.AppUserSettings);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(InstallKey, false);
            Directory.Delete(SystemFolder, true);
            if (Directory.Exists(_userRoot))
            {
                Directory.Delete(_userRoot, true);
            }
        }

        private static void CopyTree(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            }
            foreach (var dir in Directory.GetDirectories(from))
            {
                CopyTree(dir, Path.Combine(to, Path.GetFileName(dir)));
            }
        }
    }

    [CollectionDefinition("Folders")]
    public class FoldersCollection : ICollectionFixture<FoldersFixture>
    {
    }
}
