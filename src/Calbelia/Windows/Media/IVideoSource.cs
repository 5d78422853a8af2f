using System.Windows.Controls;

namespace Calbelia.Windows.Media
{
    /// <summary>
    /// Video source interface.
    /// </summary>
    public interface IVideoSource
    {
        /// <summary>
        /// Gets the Video1.
        /// </summary>
        MediaElement Video1
        {
            get;
        }

        /// <summary>
        /// Gets the Video2.
        /// </summary>
        MediaElement Video2
        {
            get;
        }

        /// <summary>
        /// Gets if Playing Video.
        /// </summary>
        bool IsPlayingVideo
        {
            get;
        }

        /// <summary>
        /// Handle the sink selection.
        /// </summary>
        /// <param name="sink">The selected sink.</param>
        void OnSinkSelected(IVideoSink sink);

        /// <summary>
        /// Handle the sink unselection.
        /// </summary>
        /// <param name="sink">The unselected sink.</param>
        void OnSinkUnselected(IVideoSink sink);
    }
}
