using System.Windows.Media;

namespace Calbelia.Windows.Media
{
    /// <summary>
    /// Image source interface.
    /// </summary>
    public interface IImageSource
    {
        /// <summary>
        /// Gets the ImageSource.
        /// </summary>
        ImageSource ImageSource
        {
            get;
        }
    }
}
