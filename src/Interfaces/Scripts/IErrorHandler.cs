namespace Interfaces.Scripts
{
    /// <summary>
    /// Shows an error of the given level to the user.
    /// </summary>
    public interface IErrorHandler
    {
        void Show(ErrorMessageLevel level, string text);
    }
}
