namespace Interfaces.Scripts
{
    /// <summary>
    /// A message that a dialog shows: title, bold heading, body and one button per result.
    /// </summary>
    public interface IMessage
    {
        string MessageTitle { get; }
        string HeadingText { get; }
        string BodyText { get; }
        IGUIButton[] ResultButtons { get; }
    }

    public interface IErrorMessage : IMessage
    {
        ErrorMessageLevel ErrorLevel { get; }
    }

    public enum ErrorMessageLevel
    {
        eLow,
        Error,
        Fatal
    }
}
