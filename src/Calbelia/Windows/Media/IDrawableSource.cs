namespace Calbelia.Windows.Media
{
    /// <summary>
    /// Drawable source interface.
    /// </summary>
    public interface IDrawableSource
    {
        /// <summary>
        /// Gets the IDrawable.
        /// </summary>
        IDrawable Drawable
        {
            get;
        }
    }
}
