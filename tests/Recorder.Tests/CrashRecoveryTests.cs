/*
 * Runs crash recovery over substitutes for the folder, file, native gate and dialogs, and keeps
 * the stored recovery location in the _keys dictionary. The constructor points recovery at Folder
 * and makes that folder exist, so every test starts with a recording left behind. A delete counts
 * as one recursive removal of Folder plus an emptied stored location, while keeping a recording
 * leaves the stored location at Folder.
 */
using System.Collections.Generic;
using System.IO;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.FileManager;
using CamtasiaRecorder.Properties;
using EditionConstantsCS;
using NSubstitute;
using SystemInterface.IO;
using WPFRecorderInteropTypes;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// A recording left by a crash is found at start, then recovered, saved or deleted.
    /// </summary>
    public class CrashRecoveryTests
    {
        private const string Folder = "/tmp/trecRec";
        /// <summary>
        /// Folder with a trailing separator joined to recovered.trec, so on '/' systems this is
        /// /tmp/trecRec/recovered.trec.
        /// </summary>
        private static readonly string Recovered = Path.Combine(Folder + Path.DirectorySeparatorChar, "recovered.trec");

        private readonly Dictionary<string, Dictionary<string, object>> _keys = new Dictionary<string, Dictionary<string, object>>();
        private readonly IDirectory _directory = Substitute.For<IDirectory>();
        private readonly IFile _file = Substitute.For<IFile>();
        private readonly IRecorderGate _gate = Substitute.For<IRecorderGate>();
        private readonly IRecorderDialogDisplayer _dialogs = Substitute.For<IRecorderDialogDisplayer>();
        private readonly CrashRecovery _recovery;
        private readonly CrashRecoveryManager _manager;

        public CrashRecoveryTests()
        {
            _recovery = new CrashRecovery(StreamRig.Registry(_keys), _directory, _gate);
            _manager = new CrashRecoveryManager(_recovery, _dialogs, _file);
            _recovery.SetRecoveryLocation(Folder);
            _directory.Exists(Folder).Returns(true);
        }

        /// <summary>
        /// Reads the location saved under the recorder key. The dictionary indexer throws if
        /// nothing was saved, so SetRecoveryLocation in the constructor must run first.
        /// </summary>
        private string Stored => (string)_keys[RegistryKeyPathProvider.RecorderRegKeyPath]["CrashRecoveryLocation"];

        private void AssertDeleted()
        {
            _directory.Received(1).Delete(Folder, true);
            Assert.Equal("", Stored);
        }

        [Fact]
        public void RecoveryIsNeededOnlyWhileTheStoredFolderExists()
        {
            Assert.True(_recovery.IsRecoveryNeeded());

            // A missing folder makes the check answer false and clear the stored location. The
            // next check then sees the empty location without touching the disk, which is why
            // Exists is called only twice. Recover likewise shows no prompt.
            _directory.Exists(Folder).Returns(false);
            Assert.False(_recovery.IsRecoveryNeeded());
            Assert.Equal("", Stored);

            Assert.False(_recovery.IsRecoveryNeeded());
            _directory.Received(2).Exists(Folder);
            _manager.Recover();
            _dialogs.DidNotReceive().PromptForRecovery();
        }

        [Fact]
        public void RecoverRebuildsTheRecordingInItsFolderOrThrows()
        {
            // The gate is stubbed only for these exact paths: the folder with a trailing
            // separator, its cs_recording.trec, and Recovered. It answers true once, then false.
            _gate.RecoverRecording(Folder + Path.DirectorySeparatorChar, Path.Combine(Folder, "cs_recording.trec"), Recovered)
                .Returns(true, false);

            Assert.Equal(Recovered, _recovery.Recover());
            var error = Assert.Throws<RecoveryFailedException>(() => _recovery.Recover());
            Assert.Equal(string.Format(Resources.IDS_RecoveryFailedInFolder, Folder + Path.DirectorySeparatorChar), error.Message);
        }

        [Fact]
        public void DeletingClearsTheFolderEvenWhenItCannotBeRemoved()
        {
            // Even when removal throws, the exception stays inside DeleteTempRecordingDirectory
            // and the stored location is still cleared.
            _directory.When(d => d.Delete(Folder, true)).Throw(new IOException());

            _recovery.DeleteTempRecordingDirectory();

            AssertDeleted();
        }

        [Theory]
        [InlineData(RecoveryChoice.Delete)]
        [InlineData(RecoveryChoice.Ignore)]
        public void AtStartTheUserDeletesOrIgnoresTheRecording(RecoveryChoice choice)
        {
            _dialogs.PromptForRecovery().Returns(choice);

            _manager.Recover();

            if (choice == RecoveryChoice.Delete)
            {
                AssertDeleted();
            }
            else
            {
                // Ignore leaves both the folder and its stored location, so IsRecoveryNeeded would
                // still see the recording.
                _directory.DidNotReceiveWithAnyArgs().Delete(default, default);
                Assert.Equal(Folder, Stored);
            }
            _gate.DidNotReceiveWithAnyArgs().RecoverRecording(default, default, default);
        }

        [Fact]
        public void AFailedRecoveryIsRetriedAndAFailedMoveAsksForAnotherName()
        {
            _dialogs.PromptForRecovery().Returns(RecoveryChoice.Recover);
            _dialogs.PromptAfterRecoveryFailed().Returns(RecoveryChoice.Recover);
            // Trace: the first rebuild fails and the user retries, and the second succeeds. The
            // first Save As target, /v/a.trec, makes Move throw 'busy', which is shown with both
            // paths. The second target, /v/b.trec, already exists, so it is deleted before the
            // move. Only after that is the temp folder removed.
            _gate.RecoverRecording(default, default, default).ReturnsForAnyArgs(false, true);
            _dialogs.ShowRecoveredFileSaveAsDialog().Returns(
                new SaveAsResult { Result = true, FileName = "/v/a.trec" },
                new SaveAsResult { Result = true, FileName = "/v/b.trec" });
            _file.When(f => f.Move(Recovered, "/v/a.trec")).Throw(new IOException("busy"));
            _file.Exists("/v/b.trec").Returns(true);

            _manager.Recover();

            _dialogs.Received(1).PromptAfterRecoveryFailed();
            _dialogs.Received(1).ShowRecoveredFileSaveError(Recovered, "/v/a.trec", "busy");
            Received.InOrder(() =>
            {
                _file.Delete("/v/b.trec");
                _file.Move(Recovered, "/v/b.trec");
                _directory.Delete(Folder, true);
            });
            Assert.Equal("", Stored);
        }

        [Fact]
        public void ACancelledSaveAsksToDeleteAndOtherwiseAsksAgain()
        {
            _dialogs.PromptForRecovery().Returns(RecoveryChoice.Recover);
            _gate.RecoverRecording(default, default, default).ReturnsForAnyArgs(true);
            // Save As is always cancelled. The first confirm answers DoNotDelete, which reopens
            // Save As, and the second answers Delete, so Save As shows twice and nothing is moved.
            _dialogs.ShowRecoveredFileSaveAsDialog().Returns(new SaveAsResult { Result = false });
            _dialogs.ConfirmDeleteAfterSaveIsCancelled().Returns(DeleteConfirmChoice.DoNotDelete, DeleteConfirmChoice.Delete);

            _manager.Recover();

            _dialogs.Received(2).ShowRecoveredFileSaveAsDialog();
            _file.DidNotReceiveWithAnyArgs().Move(default, default);
            AssertDeleted();
        }
    }
}
