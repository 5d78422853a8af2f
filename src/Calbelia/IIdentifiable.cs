namespace Calbelia
{
    /// <summary>
    /// This interface defines an identifiable object.
    /// </summary>
    /// <typeparam name="TId">Type of the Id.</typeparam>
    public interface IIdentifiable<out TId>
    {
        /// <summary>
        /// Gets the Id.
        /// </summary>
        TId Id { get; }
    }
}
