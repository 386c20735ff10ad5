/*
 * Declares a dialog box that other code can close through Hide.
 */
namespace Interfaces.Scripts
{
    public interface IDialogBox
    {
        void Hide();
    }
}
