/*
 * Gesture options need only a CleanUp call; ConfigurableOptions numbers option kinds 0 to 4.
 */
namespace FenleRix.Util
{
    public interface IGestureOption
    {
        void CleanUp();
    }

    public enum ConfigurableOptions
    {
        None = 0,
        KeySelect = 1,
        WebLaunch = 2,
        FileLaunch = 3,
        FolderLaunch = 4
    }
}
