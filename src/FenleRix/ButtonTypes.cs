/*
 * Names the modal button a user chose; None is zero, the default.
 */
namespace FenleRix
{
    public enum ButtonTypes
    {
        None = 0,
        Cancel = 1,
        Continue = 2,
        Skip = 3
    }
}
