/*
 * Holds the two composite commands that the record/pause/resume and stop hotkeys invoke; child
 * commands attach to them.
 */
using Prism.Commands;
using CamtasiaRecorder.HotKeys;

namespace CamtasiaRecorder
{
    public class RecorderCommands : IRecorderCommands
    {
        public CompositeCommand ToggleRecordingStateCommand { get; } = new CompositeCommand();
        public CompositeCommand StopRecordingCommand { get; } = new CompositeCommand();
    }
}
