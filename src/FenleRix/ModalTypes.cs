/*
 * Kinds of modal dialog, passed to ShowModal and ReturnFromModal; None is zero.
 */
namespace FenleRix
{
    public enum ModalTypes
    {
        None = 0,
        RestoreDefaults = 1,
        GenericMessage = 2,
        InstallUpdates = 3,
        InteractiveUpdates = 4,
        LaterInstallUpdates = 5
    }
}
