using Interfaces.Scripts;
using UIComponents.Scripts;

namespace ExternalUtils.Scripts
{
    public static class ObjectRetriever
    {
        /// <summary>
        /// The error dialog is the project's error handler.
        /// </summary>
        public static IErrorHandler GetIErrorHandler()
        {
            return ErrorDialogBox.The;
        }
    }
}
