/*
 * Builds the four stream view models the way the program does, over substitutes for the gate,
 * dialogs, screen info and region selector. One RecorderConfig, one RecorderOptions and one
 * EventAggregator are shared by all four, so a change made by one is seen by the others. Tests
 * make a rig, optionally over an in-memory registry from Registry, adjust config or gate answers,
 * call Initialize, then drive commands.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.ErrorHandler;
using CamtasiaRecorder.Microphone;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.Screen;
using CamtasiaRecorder.SystemAudio;
using NSubstitute;
using Prism.Events;
using SystemInterface.Microsoft.Win32;
using WPFRecorderInteropTypes;

namespace Recorder.Tests
{
    /// <summary>
    /// The four stream view models joined as the program joins them, over a fake gate that offers
    /// two microphones, two cameras and a playback device, and two monitors side by side.
    /// </summary>
    internal class StreamRig
    {
        /// <summary>
        /// Second sits to the right of Primary, so their union, the virtual screen, is 0,0 to
        /// 3200,1080.
        /// </summary>
        public static readonly Rectangle Primary = new Rectangle(0, 0, 1920, 1080);
        public static readonly Rectangle Second = new Rectangle(1920, 0, 1280, 1024);

        /// <summary>
        /// Public so tests can replace any answer below with a later Returns, even after
        /// construction.
        /// </summary>
        public readonly IRecorderGate Gate = Substitute.For<IRecorderGate>();
        public readonly IRecorderDialogDisplayer Dialogs = Substitute.For<IRecorderDialogDisplayer>();
        public readonly IScreenInfoProvider Screens = Substitute.For<IScreenInfoProvider>();
        public readonly IRegionCustomSelector Selector = Substitute.For<IRegionCustomSelector>();
        public readonly EventAggregator Events = new EventAggregator();
        public readonly RecorderOptions Options = new RecorderOptions();
        public readonly RecorderConfig Config;
        public readonly MicrophoneViewModel Microphone;
        public readonly SystemAudioViewModel SystemAudio;
        public readonly CameraViewModel Camera;
        public readonly ScreenViewModel Screen;

        public StreamRig(IRegistry registry = null)
        {
            // Without a registry, the config sits over a bare substitute that holds nothing.
            Config = new RecorderConfig(registry ?? Substitute.For<IRegistry>());
            Screens.VirtualScreen.Returns(Rectangle.Union(Primary, Second));
            Screens.AllScreens.Returns(new List<Rectangle> { Primary, Second });
            // Each tuple is a display name then an id; selecting "Mic B" sends "b" to
            // ChangeAudioDeviceTo.
            Gate.LoadAudioDevices().Returns(new List<Tuple<string, string>> { Tuple.Create("Mic A", "a"), Tuple.Create("Mic B", "b") });
            Gate.LoadCameraDevices().Returns(new[] { "Cam A", "Cam B" });
            // By default the gate lets every stream turn on; tests that need a refusal override
            // these answers.
            Gate.CanAccessMicrophone().Returns(true);
            Gate.HasAudioPlaybackDevice().Returns(true);

            // Constructing does not read devices; that happens in Initialize.
            Microphone = new MicrophoneViewModel(Gate, Dialogs, Config, Events);
            SystemAudio = new SystemAudioViewModel(Gate, Dialogs, Config, Events);
            Camera = new CameraViewModel(Gate, new CameraPreviewController(Gate), Events, Config, Options, new SDKErrorHandler(Dialogs));
            Screen = new ScreenViewModel(Gate, new ScreenSizesViewModel(Screens, Events), Events, Selector, Config, Screens);
        }

        /// <summary>
        /// In the program's order.
        /// </summary>
        public StreamRig Initialize()
        {
            // The same order the program uses, so the gate calls arrive in the same sequence.
            Microphone.Initialize();
            SystemAudio.Initialize();
            Camera.Initialize();
            Screen.Initialize();
            return this;
        }

        /// <summary>
        /// A registry held in memory, one table of values for each key path.
        /// </summary>
        public static IRegistry Registry(Dictionary<string, Dictionary<string, object>> keys)
        {
            var registry = Substitute.For<IRegistry>();
            // Each CreateSubKey returns a new key substitute over the path's table. The table is
            // made on first use and then reused, so later keys see earlier writes.
            registry.CurrentUser.CreateSubKey(Arg.Any<string>()).Returns(call =>
            {
                var path = call.Arg<string>();
                if (!keys.TryGetValue(path, out var values))
                {
                    keys[path] = values = new Dictionary<string, object>();
                }

                var key = Substitute.For<IRegKey>();
                key.GetValue(Arg.Any<string>(), Arg.Any<object>())
                    .Returns(c => values.TryGetValue(c.ArgAt<string>(0), out var value) ? value : c.ArgAt<object>(1));
                // Writes land in the shared table, which is how a second config over the same
                // dictionary reads what the first saved.
                key.When(k => k.SetValue(Arg.Any<string>(), Arg.Any<object>()))
                    .Do(c => values[c.ArgAt<string>(0)] = c.ArgAt<object>(1));
                return key;
            });
            return registry;
        }
    }
}
