/*
 * Exposes composite commands that toggle and stop recording.
 */
using Prism.Commands;

namespace CamtasiaRecorder
{
    public interface IRecorderCommands
    {
        CompositeCommand ToggleRecordingStateCommand { get; }
        CompositeCommand StopRecordingCommand { get; }
    }
}
