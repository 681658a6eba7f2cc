/*
 * Tests of what the stream view models and the recorder options hold straight after start-up, fed
 * from an in-memory registry built by StreamRig.Registry or from a substituted IRegistryManager.
 * Each test stores values, runs RecorderConfig.Load and RegistryOptionsRepository.LoadOptions as
 * needed, and then calls rig.Initialize. It then checks the view model properties and the calls
 * the gate substitute received. Loading comes before Initialize, so the view models start from the
 * stored values. The last test writes a config and reads it back through one shared dictionary,
 * standing for the registry across two starts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Input;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Models;
using CamtasiaRecorder.Options;
using EditionConstantsCS;
using NSubstitute;
using NSubstitute.Core;
using WPFRecorderInteropTypes.DataTypes;
using WPFSharedFiles.Logging;
using WPFSharedFiles.Registry;
using WPFSharedFiles.Shortcuts;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// At start-up the stored config and options are loaded and the stream view models take them.
    /// </summary>
    public class StartupStateTests
    {
        /// <summary>
        /// The recorder's key path; the options and the top-level config values are read directly
        /// under it.
        /// </summary>
        private const string Main = RegistryKeyPathProvider.RecorderRegKeyPath;
        /// <summary>
        /// Subkey beneath Main whose Left, Top, Width and Height values become
        /// ScreenConfig.CaptureRect.
        /// </summary>
        private const string ScreenKey = Main + @"\RecordScreen";

        [Fact]
        public void TheStreamsStartAsStored()
        {
            // RecordMicrophone is not stored, so it keeps its default; the asserts below expect
            // that default to be on. System audio and screen are stored as 0, so they load as off.
            var rig = new StreamRig(StreamRig.Registry(new Dictionary<string, Dictionary<string, object>>
            {
                [Main] = new Dictionary<string, object>
                {
                    ["RecordSystemAudio"] = 0, ["SelectedMicrophoneName"] = "Mic B",
                    ["RecordCamera"] = 1, ["SelectedCameraName"] = "Cam B", ["RecordScreen"] = 0,
                },
                [ScreenKey] = new Dictionary<string, object> { ["Left"] = 100, ["Top"] = 50, ["Width"] = 800, ["Height"] = 600 },
            }));
            // Must run before Initialize, or the view models would see only the defaults.
            rig.Config.Load();
            // Only CameraWidth is stored. The later SetCameraWidth(1280) check shows that the
            // camera view model passes the loaded option on to the gate.
            new RegistryOptionsRepository(Options(new Dictionary<string, object> { [OptionIds.CameraWidth] = 1280 }),
                rig.Options, Substitute.For<IErrorLogger>()).LoadOptions();

            rig.Initialize();

            Assert.True(rig.Microphone.RecordMicrophoneAudio);
            Assert.Equal("Mic B", rig.Microphone.SelectedAudioDevice.DisplayName);
            // "b" is the id paired with "Mic B" in the rig's device list: the view model shows the
            // name but hands the gate the id.
            rig.Gate.Received().ChangeAudioDeviceTo("b");
            rig.Gate.Received().SetCaptureMicrophone(true);
            Assert.False(rig.SystemAudio.RecordSystemAudio);
            // System audio was stored as 0, so the gate is never asked to capture it.
            rig.Gate.DidNotReceive().SetCaptureSystemAudio(true);
            Assert.True(rig.Camera.RecordCamera);
            Assert.Equal("Cam B", rig.Camera.SelectedCameraDevice.DisplayName);
            rig.Gate.Received().SetCameraWidth(1280);
            // Cameras have no separate id, so the gate gets the name itself.
            rig.Gate.Received().ChangeCameraDeviceTo("Cam B");
            rig.Gate.Received().SetCaptureCamera(true);
            Assert.False(rig.Screen.RecordScreen);
            // The screen is off, so the selection window stays hidden even though a rectangle was
            // stored.
            Assert.False(rig.Screen.SelectionWindowIsVisible);
            // 100,50 800x600 lies inside the primary monitor, so the stored rectangle is kept
            // unchanged.
            Assert.Equal(new Rectangle(100, 50, 800, 600), rig.Screen.CaptureRectInPixel);
        }

        [Fact]
        public void NothingStoredGivesTheDefaults()
        {
            // An empty table for every key, so each GetValue returns the default passed by the
            // caller.
            var rig = new StreamRig(StreamRig.Registry(new Dictionary<string, Dictionary<string, object>>()));
            rig.Config.Load();

            // 200 is the delay Load gives when nothing is stored.
            Assert.Equal(200, rig.Config.DelayMSAfterMask);
            rig.Initialize();

            Assert.True(rig.SystemAudio.RecordSystemAudio);
            rig.Gate.Received().SetCaptureSystemAudio(true);
            Assert.True(rig.Microphone.RecordMicrophoneAudio);
            // With no stored name, the first device in the gate's list is chosen.
            Assert.Equal("Mic A", rig.Microphone.SelectedAudioDevice.DisplayName);
            Assert.False(rig.Camera.RecordCamera);
            // The camera defaults to off, so Initialize stops the webcam engine instead of
            // starting capture.
            rig.Gate.Received().StopWebcamEngine();
            Assert.Equal("Cam A", rig.Camera.SelectedCameraDevice.DisplayName);
            Assert.True(rig.Screen.RecordScreen);
            rig.Gate.Received().SetCaptureScreen(true);
            // With no stored rectangle, the capture area is the whole primary monitor.
            Assert.Equal(StreamRig.Primary, rig.Screen.CaptureRectInPixel);
        }

        [Fact]
        public void WhatTheMachineLacksTurnsAStoredStreamOffQuietly()
        {
            // No registry is passed, so the config values are set directly here instead of through
            // Load.
            var rig = new StreamRig();
            rig.Config.RecordSystemAudio = rig.Config.MicrophoneConfig.RecordMicrophone = rig.Config.CameraConfig.RecordCamera = true;
            // The virtual screen spans x 0 to 3200; this rectangle runs from 3000 to 3400, past
            // its right edge, so it is expected to be replaced.
            rig.Config.ScreenConfig.CaptureRect = new Rectangle(3000, 0, 400, 300);
            // Empty device lists and no playback device: the machine has nothing for the three
            // stored streams.
            rig.Gate.LoadAudioDevices().Returns(new List<Tuple<string, string>>());
            rig.Gate.LoadCameraDevices().Returns(new string[0]);
            rig.Gate.HasAudioPlaybackDevice().Returns(false);

            rig.Initialize();

            // Initialize writes the off state back into the config, not only into the view models.
            Assert.False(rig.Config.MicrophoneConfig.RecordMicrophone);
            Assert.False(rig.Config.RecordSystemAudio);
            Assert.False(rig.Config.CameraConfig.RecordCamera);
            // With no devices, the toggle commands cannot be executed at all.
            Assert.False(rig.Microphone.ToggleRecordMicrophoneCommand.CanExecute(null));
            Assert.False(rig.Camera.ToggleRecordCameraCommand.CanExecute(null));
            rig.Gate.DidNotReceive().SetCaptureMicrophone(true);
            rig.Gate.DidNotReceive().SetCaptureSystemAudio(true);
            rig.Gate.DidNotReceive().SetCaptureCamera(true);
            // "Quietly": no message box is shown for any of the dropped streams.
            rig.Dialogs.DidNotReceiveWithAnyArgs().ShowMessage(default, default);
            Assert.Equal(StreamRig.Primary, rig.Screen.CaptureRectInPixel);
        }

        [Fact]
        public void StoredOptionsAreReadAndABadValueFallsBack()
        {
            var options = new RecorderOptions();
            var logger = Substitute.For<IErrorLogger>();

            // "turbo" is not one of the ScreenEncoderMode values, so this is the one value
            // expected to fail to parse.
            new RegistryOptionsRepository(Options(new Dictionary<string, object>
            {
                [OptionIds.ShowCountDown] = 0,
                [OptionIds.RecordPauseResumeShortcut] = "Control|F5",
                [OptionIds.RecordingSavePreference] = "PromptForSaving",
                [OptionIds.CameraHeight] = 720,
                [OptionIds.ScreenEncoder] = "turbo",
            }), options, logger).LoadOptions();

            // A stored 0 is read as false.
            Assert.False(options.Get<bool>(OptionIds.ShowCountDown).Value);
            // UseWindowMask is not stored, so its default of true stands.
            Assert.True(options.Get<bool>(OptionIds.UseWindowMask).Value);
            // "Control|F5" is parsed into the key and its modifiers.
            Assert.Equal(new ShortcutCombination(Key.F5, ModifierKeys.Control), options.Get<ShortcutCombination>(OptionIds.RecordPauseResumeShortcut).Value);
            // StopShortcut is not stored and falls back to F10 with no modifier.
            Assert.Equal(new ShortcutCombination(Key.F10, ModifierKeys.None), options.Get<ShortcutCombination>(OptionIds.StopShortcut).Value);
            Assert.Equal(RecordingSavePreference.PromptForSaving, options.Get<RecordingSavePreference>(OptionIds.RecordingSavePreference).Value);
            Assert.Equal(720, options.Get<int>(OptionIds.CameraHeight).Value);
            // The unparsable encoder value falls back to fastest.
            Assert.Equal(ScreenEncoderMode.fastest, options.Get<ScreenEncoderMode>(OptionIds.ScreenEncoder).Value);
            // Exactly one exception is logged, for the encoder; every other stored value parsed.
            logger.Received(1).LogException(Arg.Any<Exception>());
        }

        [Fact]
        public void TheSavedConfigIsLoadedAtTheNextStart()
        {
            // Shared by both configs below, so whatever Save writes is what the second Load reads.
            var keys = new Dictionary<string, Dictionary<string, object>>();
            var saved = new RecorderConfig(StreamRig.Registry(keys))
            {
                RecordSystemAudio = false,
                DelayMSAfterMask = 50,
            };
            saved.MicrophoneConfig.RecordMicrophone = false;
            saved.MicrophoneConfig.SelectedMicrophoneName = "Mic B";
            saved.CameraConfig.RecordCamera = true;
            saved.CameraConfig.SelectedCameraName = "Cam B";
            saved.ScreenConfig.RecordScreen = false;
            saved.ScreenConfig.CaptureRect = new Rectangle(10, 20, 300, 400);
            // Save writes each value through SetValue into the tables in keys.
            saved.Save();

            // A fresh instance over the same tables, so nothing carries over in memory from saved.
            var loaded = new RecorderConfig(StreamRig.Registry(keys));
            loaded.Load();

            // Comparing one tuple reports every mismatched field in a single failure.
            Assert.Equal((false, 50, false, "Mic B", true, "Cam B", false, new Rectangle(10, 20, 300, 400)),
                (loaded.RecordSystemAudio, loaded.DelayMSAfterMask, loaded.MicrophoneConfig.RecordMicrophone,
                 loaded.MicrophoneConfig.SelectedMicrophoneName, loaded.CameraConfig.RecordCamera,
                 loaded.CameraConfig.SelectedCameraName, loaded.ScreenConfig.RecordScreen, loaded.ScreenConfig.CaptureRect));
        }

        /// <summary>
        /// Options stored under the recorder's key; a read of anything else gives its default.
        /// </summary>
        private static IRegistryManager Options(Dictionary<string, object> stored)
        {
            // Only reads under Main are set up; reads under other paths get the substitute's own
            // answers.
            var manager = Substitute.For<IRegistryManager>();
            // Argument 1 is the value name and argument 2 the caller's default, which is returned
            // when the name is not in stored.
            object Read(CallInfo c) => stored.TryGetValue(c.ArgAt<string>(1), out var value) ? value : c.Args()[2];
            // Each ReadCurrentUserKey overload needs its own setup. The casts mean a stored value
            // must have the type that the reading overload asks for.
            manager.ReadCurrentUserKey(Main, Arg.Any<string>(), Arg.Any<int>()).Returns(c => (int)Read(c));
            manager.ReadCurrentUserKey(Main, Arg.Any<string>(), Arg.Any<string>()).Returns(c => (string)Read(c));
            manager.ReadCurrentUserKey(Main, Arg.Any<string>(), Arg.Any<object>()).Returns(c => Read(c));
            return manager;
        }
    }
}
