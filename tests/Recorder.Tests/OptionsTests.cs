/*
 * Tests the options dialog, its tabs, the shortcut page, the camera page and the registry store.
 * The constructor gives the registrar a window handle and a system stub that accepts every
 * registration. It then loads _options from an empty in-memory registry, so each option starts at
 * its default. Factory builds the tab factory over the shared gate and registrar, so pages
 * register hotkeys through the same substitute that AssertRegistered checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using CamtasiaRecorder;
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.Core;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.HotKeys;
using CamtasiaRecorder.Models;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.Properties;
using CamtasiaRecorder.ViewModels;
using NSubstitute;
using Prism.Services.Dialogs;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;
using WPFSharedFiles.Logging;
using WPFSharedFiles.Shortcuts;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// The options dialog, its tabs and shortcuts, and how options are stored.
    /// </summary>
    public class OptionsTests
    {
        /// <summary>
        /// The fake window handle set into the registrar; every expected RegisterHotKey and
        /// UnregisterHotKey call carries it.
        /// </summary>
        private static readonly IntPtr Handle = new IntPtr(1);
        private static readonly ShortcutCombination F9 = new ShortcutCombination(Key.F9, ModifierKeys.None);
        private static readonly ShortcutCombination F10 = new ShortcutCombination(Key.F10, ModifierKeys.None);
        private static readonly ShortcutCombination CtrlR = new ShortcutCombination(Key.R, ModifierKeys.Control);

        private readonly IRecorderGate _gate = Substitute.For<IRecorderGate>();
        private readonly IHotKeySystemWrapper _system = Substitute.For<IHotKeySystemWrapper>();
        private readonly HotKeyRegistrar _registrar;
        private readonly RecorderOptions _options = new RecorderOptions();

        public OptionsTests()
        {
            _system.RegisterHotKey(default, default, default, default).ReturnsForAnyArgs(true);
            _system.UnregisterHotKey(default, default).ReturnsForAnyArgs(true);
            _registrar = new HotKeyRegistrar(_system);
            // SetWindowHandle hooks a real window, which cannot exist here; the handle alone is set.
            typeof(HotKeyRegistrar).GetField("_windowHandle", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(_registrar, (nint)Handle);
            // Loading from an empty store leaves every option at its default, which the
            // persistence test asserts before changing any.
            new RegistryOptionsRepository(RecorderRig.InMemoryRegistryManager(new Dictionary<string, object>()),
                _options, Substitute.For<IErrorLogger>()).LoadOptions();
        }

        private OptionsViewModelFactory Factory()
        {
            return new OptionsViewModelFactory(Substitute.For<IOptionsDialogFolderSelector>(), _gate, _registrar,
                new CameraFormatProvider(_gate), Substitute.For<IRecorderUrlLauncherGate>());
        }

        /// <summary>
        /// Counts registrations of one key combination under any id.
        /// </summary>
        private void AssertRegistered(ShortcutCombination shortcut, int times)
        {
            _system.Received(times).RegisterHotKey(Handle, Arg.Any<int>(), shortcut.Key, shortcut.Modifiers);
        }

        [Theory]
        [InlineData(ButtonResult.OK)]
        [InlineData(ButtonResult.Cancel)]
        public void TheOptionsDialogEditsACopyThatIsSavedOnlyOnOk(ButtonResult button)
        {
            var rig = new RecorderRig();
            // Inside the dialog call, the test sets the copy it was handed to 640 and checks that
            // the rig's own options still read 1920. It then answers with the chosen button and
            // the edited copy.
            rig.DialogService.When(d => d.ShowDialog(RecorderDialogNames.OptionsDialog, Arg.Any<IDialogParameters>(),
                Arg.Any<Action<IDialogResult>>())).Do(c =>
            {
                var parameters = c.ArgAt<IDialogParameters>(1);
                Assert.Equal("", parameters.GetValue<string>(RecorderDialogNames.RecorderOptionsDialogParameterCameraName));
                var edited = parameters.GetValue<RecorderOptions>(RecorderDialogNames.RecorderOptionsDialogParameters);
                edited.Get<int>(OptionIds.CameraWidth).Value = 640;
                Assert.Equal(1920, rig.Options.Get<int>(OptionIds.CameraWidth).Value);
                c.ArgAt<Action<IDialogResult>>(2)(new DialogResult(button,
                    new DialogParameters { { RecorderDialogNames.RecorderOptionsDialogParameters, edited } }));
            });

            rig.Vm.ShowOptionsDialogCommand.Execute(null);

            var ok = button == ButtonResult.OK;
            // Only OK copies 640 back, stores it and sends it to the gate. Cancel leaves 1920 in
            // memory, stores nothing and makes no gate call.
            Assert.Equal(ok ? 640 : 1920, rig.Options.Get<int>(OptionIds.CameraWidth).Value);
            Assert.Equal<object>(ok ? 640 : null, rig.StoredOptions.GetValueOrDefault(OptionIds.CameraWidth));
            rig.Gate.Received(ok ? 1 : 0).SetCameraWidth(640);
        }

        /// <summary>
        /// None is the window's close box: it runs no command, then the dialog closes as after one.
        /// </summary>
        [Theory]
        [InlineData(ButtonResult.OK)]
        [InlineData(ButtonResult.Cancel)]
        [InlineData(ButtonResult.None)]
        public void TheDialogFreesTheHotkeysWhileOpenThenTakesTheEditedOnesOnOkOrTheOldOnesOtherwise(ButtonResult button)
        {
            var ok = button == ButtonResult.OK;
            var commands = new RecorderCommands();
            var broker = new HotKeyBroker(_registrar, Substitute.For<IRecorderDialogDisplayer>());
            broker.RegisterHotKey(Key.F9, ModifierKeys.None, commands.ToggleRecordingStateCommand, "record");
            broker.RegisterHotKey(Key.F10, ModifierKeys.None, commands.StopRecordingCommand, "stop");
            var dialog = new OptionsDialogViewModel(Factory(), new HotKeyDialogHelper(broker, commands));
            IDialogResult result = null;
            dialog.RequestClose += r => result = r;

            dialog.OnDialogOpened(new DialogParameters
            {
                { RecorderDialogNames.RecorderOptionsDialogParameters, _options },
                { RecorderDialogNames.RecorderOptionsDialogParameterCameraName, "" }
            });
            // Opening releases both registered hotkeys, ids 1 and 2 in registration order, so they
            // are free while the dialog is open.
            _system.Received(1).UnregisterHotKey(Handle, 1);
            _system.Received(1).UnregisterHotKey(Handle, 2);
            ((RecorderOptionShortcutsViewModel)dialog.Tabs[3].SubOptions[0]).Shortcuts[0].ShortcutCombination = CtrlR;
            _system.ClearReceivedCalls();
            if (button != ButtonResult.None)
            {
                (ok ? dialog.OKCommand : dialog.CancelCommand).Execute(null);
            }
            // OnDialogClosed runs in every case. With None no command ran, so result stays null
            // and is read as None.
            dialog.OnDialogClosed();

            Assert.Equal(button, result?.Result ?? ButtonResult.None);
            // On OK the edited Ctrl+R replaces F9; otherwise F9 comes back. F10 is registered
            // again either way, and on OK the returned options are the same instance that was
            // passed in.
            AssertRegistered(CtrlR, ok ? 1 : 0);
            AssertRegistered(F9, ok ? 0 : 1);
            AssertRegistered(F10, 1);
            if (ok)
            {
                Assert.Same(_options, result.Parameters.GetValue<RecorderOptions>(RecorderDialogNames.RecorderOptionsDialogParameters));
            }
        }

        [Theory]
        [InlineData("", 0, typeof(RecorderOptionNoCameraViewModel))]
        [InlineData("Cam", 0, typeof(RecorderOptionNoCameraViewModel))]
        [InlineData("Cam", 1, typeof(RecorderOptionCameraViewModel))]
        public void TheInputsTabHasCameraSettingsOnlyForACameraWithFormats(string camera, int formats, Type section)
        {
            // formats sets how many copies of one 640x480 format the camera offers. An empty
            // camera name gets the no-camera section, and so does a camera with no formats.
            _gate.RetrieveCameraFormats("Cam").Returns(
                Enumerable.Repeat(new CameraFormat(640, 480, 30), formats).ToList());
            var factory = Factory();

            var tabs = factory.CreateTabViewModels(_options, camera).ToList();
            // A second build for the same camera must not query formats again, so the gate is
            // asked at most once.
            factory.CreateTabViewModels(_options, camera);

            Assert.Equal(4, tabs.Count);
            // The inputs tab is the third tab, and its second section holds the camera settings.
            Assert.IsType(section, tabs[2].SubOptions[1]);
            _gate.Received(camera == "" ? 0 : 1).RetrieveCameraFormats(Arg.Any<string>());
        }

        [Fact]
        public void AShortcutIsStoredOnlyWhenItIsFreeAndRestoringDefaultsStoresThem()
        {
            // Ctrl+A is the only combination the system refuses.
            _system.RegisterHotKey(Handle, Arg.Any<int>(), Key.A, ModifierKeys.Control).Returns(false);
            var page = new RecorderOptionShortcutsViewModel(_options, "keys", _registrar);
            var record = page.Shortcuts[0];
            var stop = page.Shortcuts[1];
            var stopOption = _options.Get<ShortcutCombination>(OptionIds.StopShortcut);

            // Trace: F9 is already held by record, so it is refused as a conflict that names that
            // command. This happens before any system call.
            stop.ShortcutCombination = F9;
            Assert.True(stop.HasError && page.ErrorVM.ShowError);
            Assert.Equal(Resources.IDS_Error_Shortcut_Conflict, page.ErrorVM.ErrorMessage);
            Assert.Equal(("F9", Resources.IDS_Shortcut_RecordPauseResume), (page.ErrorVM.KeyString, page.ErrorVM.CommandName));
            _system.DidNotReceiveWithAnyArgs().RegisterHotKey(default, default, default, default);

            // Ctrl+A passes the conflict check, but the system refuses it. The error shows the
            // combination with no command name, and the stop option keeps F10.
            stop.ShortcutCombination = new ShortcutCombination(Key.A, ModifierKeys.Control);
            Assert.True(stop.HasError);
            Assert.Equal((Resources.IDS_Error_Shortcut_Register_Failed, "Ctrl+A", ""),
                (page.ErrorVM.ErrorMessage, page.ErrorVM.KeyString, page.ErrorVM.CommandName));
            Assert.Equal(F10, stopOption.Value);

            // Ctrl+R is free and accepted: the error clears, the option takes Ctrl+R, and the old
            // F10 is unregistered once.
            stop.ShortcutCombination = CtrlR;
            Assert.False(stop.HasError || page.ErrorVM.ShowError);
            Assert.Equal(CtrlR, stopOption.Value);
            _system.Received(1).UnregisterHotKey(Handle, Arg.Any<int>());

            // Restoring defaults puts record back to F9 and stop back to F10, even though stop had
            // become Ctrl+R.
            record.ShortcutCombination = new ShortcutCombination(Key.D1, ModifierKeys.Control);
            page.RestoreDefaultShortcutsCommand.Execute(null);
            Assert.Equal(F9, _options.Get<ShortcutCombination>(OptionIds.RecordPauseResumeShortcut).Value);
            Assert.Equal(F10, stopOption.Value);
        }

        [Theory]
        [InlineData(800, 450, 24, 1280, 720, 15, 29)]
        [InlineData(700, 700, 30, 640, 480, 30, 30)]
        public void TheCameraSizeSnapsToTheNearestOfTheSameShapeAndTheRateToTheNearestOffered(
            int width, int height, int rate, int snappedWidth, int snappedHeight, int snappedRate, int rateAt1080)
        {
            // Trace for 800x450 at 24: the 16:9 sizes are 1920x1080 and 1280x720, and 1280x720 is
            // nearer. Of its rates, 15 and 60, 15 is nearer to 24. For 700x700 no offered size has
            // that shape, and 640x480 at 30 is expected.
            _gate.RetrieveCameraFormats("Cam").Returns(new List<CameraFormat>
            {
                new CameraFormat(1920, 1080, 30), new CameraFormat(1920, 1080, 29.97), new CameraFormat(1280, 720, 60),
                new CameraFormat(1280, 720, 15), new CameraFormat(640, 480, 30)
            });
            _options.Get<int>(OptionIds.CameraWidth).Value = width;
            _options.Get<int>(OptionIds.CameraHeight).Value = height;
            _options.Get<int>(OptionIds.CameraCaptureRate).Value = rate;

            var camera = new RecorderOptionCameraViewModel(_options, "camera", new CameraFormatProvider(_gate), "Cam");

            Assert.Equal(new CameraDimension(snappedWidth, snappedHeight), camera.SelectedCameraDimension);
            Assert.Equal((snappedWidth, snappedHeight, snappedRate), (_options.Get<int>(OptionIds.CameraWidth).Value,
                _options.Get<int>(OptionIds.CameraHeight).Value, _options.Get<int>(OptionIds.CameraCaptureRate).Value));
            // Picking 1920x1080 offers its rates as whole numbers, 30 and 29 from 29.97. A rate of
            // 15 moves to 29, which is one nearer than 30, and a rate of 30 stays.
            camera.SelectedCameraDimension = camera.CameraDimensionCollection[0];
            Assert.Equal(new List<int> { 30, 29 }, camera.CameraFrameRateCollection);
            Assert.Equal(rateAt1080, _options.Get<int>(OptionIds.CameraCaptureRate).Value);
            Assert.Equal(1920, _options.Get<int>(OptionIds.CameraWidth).Value);
        }

        [Fact]
        public void EveryKindOfOptionSurvivesSaveAndLoadAndAnUnreadableValueFallsBackToItsDefault()
        {
            var stored = new Dictionary<string, object>();
            var registry = RecorderRig.InMemoryRegistryManager(stored);
            var logger = Substitute.For<IErrorLogger>();
            Assert.All(_options, o => Assert.Equal(o.DefaultValue, o.Value));
            // One option of each stored kind is changed: bool, enum, string, shortcut, int and
            // encoder mode.
            _options.Get<bool>(OptionIds.ShowCountDown).Value = false;
            _options.Get<RecordingSavePreference>(OptionIds.RecordingSavePreference).Value = RecordingSavePreference.PromptForSaving;
            _options.Get<string>(OptionIds.DefaultOutputFolder).Value = "/videos";
            _options.Get<ShortcutCombination>(OptionIds.StopShortcut).Value = new ShortcutCombination(Key.S, ModifierKeys.Control | ModifierKeys.Shift);
            _options.Get<int>(OptionIds.ScreenMaxFrameRate).Value = 60;
            _options.Get<ScreenEncoderMode>(OptionIds.ScreenEncoder).Value = ScreenEncoderMode.Hardware;

            // The saving repository wraps a fresh options object, so the values come only from the
            // _options passed to SaveOptions. A second repository loads them into another fresh
            // object.
            new RegistryOptionsRepository(registry, new RecorderOptions(), logger).SaveOptions(_options);
            var loaded = new RecorderOptions();
            var repository = new RegistryOptionsRepository(registry, loaded, logger);
            repository.LoadOptions();

            Assert.All(_options, o => Assert.Equal(o.Value, loaded.Single(l => l.Id == o.Id).Value));
            // A bool is stored as the integer 0, and an int is stored as itself.
            Assert.Equal<object>(0, stored[OptionIds.ShowCountDown]);
            Assert.Equal<object>(60, stored[OptionIds.ScreenMaxFrameRate]);
            // Text where an int is expected makes the load fall back to the default of 30 and log
            // one exception; the load still completes.
            stored[OptionIds.ScreenMaxFrameRate] = "fast";
            repository.LoadOptions();
            Assert.Equal(30, loaded.Get<int>(OptionIds.ScreenMaxFrameRate).Value);
            logger.ReceivedWithAnyArgs(1).LogException(default);
        }
    }
}
