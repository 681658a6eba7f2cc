/*
 * Builds a recording path without asking the user. A date-based name from TrecNameGenerator is
 * placed in the configured default output folder, and the combined path goes to the unique-name
 * creator so the result does not clash with an existing file.
 */
using CamtasiaRecorder.Options;
using System;
using System.IO;
using WPFSharedFiles;

namespace CamtasiaRecorder.FileManager
{
    public class AutoFileNameGenerationRule : IRecordingFileNameRule
    {
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly RecorderOptions _options;

        public AutoFileNameGenerationRule(IUniqueNameCreator uniqueNameCreator, RecorderOptions options)
        {
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _options = options ?? throw new ArgumentNullException(nameof(options));
        }

        public string CreateFileName()
        {
            // Uses the current local time and culture, so the name follows the user's short date
            // format.
            var name = TrecNameGenerator.Generate(DateTime.Now, System.Globalization.CultureInfo.CurrentCulture);
            var path = _options.Get<string>(OptionIds.DefaultOutputFolder).Value;
            var fullPath = Path.Combine(path, name);
            return _uniqueNameCreator.GetUniqueFileName(fullPath);
        }
    }
}
