namespace Calbelia.Windows.Documents
{
    /// <summary>
    /// Highlightable interface.
    /// </summary>
    public interface IHighlightable
    {
        /// <summary>
        /// Gets or Sets the IsHighlighted.
        /// </summary>
        bool IsHighlighted
        {
            get;
            set;
        }
    }
}
