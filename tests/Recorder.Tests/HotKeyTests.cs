/*
 * Tests the hotkey broker and registrar over a substitute for the system hotkey calls. The
 * registrar needs a window handle before it touches the system. The broker reports a failed
 * registration to the user instead of throwing.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.HotKeys;
using NSubstitute;
using WPFCommonViewModel.Command;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// Global shortcuts through the broker and the registrar, over a fake system hotkey service.
    /// </summary>
    public class HotKeyTests
    {
        private readonly IHotKeySystemWrapper _system = Substitute.For<IHotKeySystemWrapper>();
        private readonly HotKeyRegistrar _registrar;

        public HotKeyTests()
        {
            _registrar = new HotKeyRegistrar(_system);
        }

        [Fact]
        public void AFailedRegistrationTellsTheUserAndTakesNoId()
        {
            // SetWindowHandle hooks a real window, which cannot exist here; the handle alone is set.
            typeof(HotKeyRegistrar).GetField("_windowHandle", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_registrar, (nint)5);
            // The first registration fails and the second succeeds. Both receive id 1, so a failed
            // attempt does not use up its id.
            _system.RegisterHotKey(default, default, default, default).ReturnsForAnyArgs(false, true);
            var dialogs = Substitute.For<IRecorderDialogDisplayer>();
            var broker = new HotKeyBroker(_registrar, dialogs);
            var command = new RelayCommand(() => { });

            broker.RegisterHotKey(Key.F9, ModifierKeys.Control | ModifierKeys.Shift, command, "Record");
            broker.RegisterHotKey(Key.F10, ModifierKeys.None, command, "Stop");

            // The message names the shortcut as Ctrl+Shift+F9 together with its label, and it is
            // shown only once.
            dialogs.Received(1).ShowMessage(Arg.Is<string>(m => m.Contains("Ctrl+Shift+F9") && m.Contains("Record")), MessageBoxImage.Error);
            dialogs.ReceivedWithAnyArgs(1).ShowMessage(default, default);
            _system.Received(2).RegisterHotKey(5, 1, Arg.Any<Key>(), Arg.Any<ModifierKeys>());
            // The failed F9 was never held, so unregistering it answers false without any system
            // call. F10 is released through id 1.
            Assert.False(broker.UnregisterHotKey(Key.F9, ModifierKeys.Control | ModifierKeys.Shift));
            _system.DidNotReceiveWithAnyArgs().UnregisterHotKey(default, default);
            _system.UnregisterHotKey(5, 1).Returns(true);
            Assert.True(broker.UnregisterHotKey(Key.F10, ModifierKeys.None));
        }

        [Fact]
        public void TheRegistrarRefusesBeforeItHasAWindow()
        {
            Assert.Throws<InvalidOperationException>(() => _registrar.RegisterHotKey(Key.F9, ModifierKeys.None, new RelayCommand(() => { })));
            Assert.Throws<InvalidOperationException>(() => _registrar.UnregisterHotKey(Key.F9, ModifierKeys.None));
            // Nothing reaches the system while no handle is set.
            Assert.Empty(_system.ReceivedCalls());
        }
    }
}
