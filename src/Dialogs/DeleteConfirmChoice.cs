/*
 * Lists the two answers a user can give to a confirm-delete prompt.
 */
namespace CamtasiaRecorder.Dialogs
{
    public enum DeleteConfirmChoice
    {
        Delete,
        DoNotDelete,
    }
}
