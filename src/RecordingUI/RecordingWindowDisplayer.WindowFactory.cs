/*
 * Creates a window by passing the requested type to an injected delegate and casting the result; a
 * delegate that returns another type makes the cast throw InvalidCastException.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace CamtasiaRecorder.RecordingUI
{
    [ExcludeFromCodeCoverage]
    public class WindowFactory : IWindowFactory
    {
        private readonly RecorderWindowCreatorFunc _recorderWindowCreator;

        public WindowFactory(RecorderWindowCreatorFunc recorderWindowCreator)
        {
            _recorderWindowCreator = recorderWindowCreator;
        }
        public T Create<T>()
            where T : Window
        {
            return (T)_recorderWindowCreator(typeof(T));
        }
    }
}
