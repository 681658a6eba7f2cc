/*
 * Creates a new, uniquely named temp folder for each recording and points the recorder at it. It
 * remembers the folder and file paths so DeleteTempFolder can remove them later.
 * CreateTempTrecFile must run before DeleteTempFolder, because the folder property is null until
 * then.
 */
using System;
using System.IO;
using CamtasiaRecorder.Options;
using SystemInterface.IO;
using WPFRecorderInteropTypes;
using WPFSharedFiles;

namespace CamtasiaRecorder.FileManager
{
    public class TempTrecFile : ITempTrecFile
    {
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IDirectory _directory;
        private readonly IRecorderGate _recorderGate;
        private readonly RecorderOptions _recorderOptions;

        public string CurrentTempTrecFile { get; private set; }

        public string CurrentTempTrecFolder { get; private set; }

        public TempTrecFile(IUniqueNameCreator uniqueNameCreator, IDirectory directory, IRecorderGate recorderGate, RecorderOptions recorderOptions)
        {
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
            _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
        }

        /// <summary>
        /// Uses the configured temp storage folder and creates it if it is missing. If creating it
        /// throws, the system temp path is used instead.
        /// </summary>
        private string CreateTempTrecFolder()
        {
            var programTempFolder = _recorderOptions.Get<string>(OptionIds.TemporaryStorageFolder).Value;
            if (!_directory.Exists(programTempFolder))
            {
                try
                {
                    _directory.CreateDirectory(programTempFolder);
                }
                catch
                {
                    programTempFolder = Path.GetTempPath();
                }
            }

            var programTempRecordingFolder = Path.Combine(programTempFolder, RecorderDefines.TempFolderName);
            var folder = _uniqueNameCreator.GetUniqueDirectory(programTempRecordingFolder, null);
            _directory.CreateDirectory(folder);

            return folder;
        }

        public void CreateTempTrecFile()
        {
            // The recorder's output path is set before its file name, and both properties come
            // from the same new folder.
            CurrentTempTrecFolder = CreateTempTrecFolder();
            _recorderGate.SetOutputPath(CurrentTempTrecFolder);

            CurrentTempTrecFile = Path.Combine(CurrentTempTrecFolder, RecorderDefines.DefaultTrecName);
            _recorderGate.SetTRECFileName(CurrentTempTrecFile);
        }

        /// <summary>
        /// Any deletion error is swallowed, so this cleanup does not throw to the caller.
        /// </summary>
        public void DeleteTempFolder()
        {
            try
            {
                _directory.Delete(CurrentTempTrecFolder, true);
            }
            catch
            {
            }
        }
    }
}
