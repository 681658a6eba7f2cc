/*
 * Lists the choices a user can make when asked about crash recovery.
 */
namespace CamtasiaRecorder.Dialogs
{
    public enum RecoveryChoice
    {
        Recover,
        Delete,
        Ignore
    }
}
