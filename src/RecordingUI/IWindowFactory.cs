/*
 * Creates windows by type. A companion delegate builds a window from a Type.
 */
using System;
using System.Windows;

namespace CamtasiaRecorder.RecordingUI
{
    public delegate Window RecorderWindowCreatorFunc(Type type);

    public interface IWindowFactory
    {
        T Create<T>() where T : Window;
    }
}
