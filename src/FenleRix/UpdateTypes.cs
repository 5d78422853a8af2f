/*
 * Kinds of update: none, manual or video, numbered 0 to 2.
 */
namespace FenleRix
{
    public enum UpdateTypes
    {
        None = 0,
        Manual = 1,
        Video = 2,
    }
}
