using System;

namespace Calbelia.Windows.Media
{
    /// <summary>
    /// Video sink interface.
    /// </summary>
    public interface IVideoSink
    {
        /// <summary>
        /// Gets the Start point of the Video.
        /// </summary>
        TimeSpan VideoStart
        {
            get;
        }

        /// <summary>
        /// Gets the Stop point of the Video.
        /// </summary>
        TimeSpan VideoStop
        {
            get;
        }
    }
}
