namespace Interfaces.Scripts
{
    /// <summary>
    /// A dialog button; its handler returns false to close the dialog.
    /// </summary>
    public interface IGUIButton
    {
        string ButtonText { get; }
        bool ButtonHandler();
    }
}
