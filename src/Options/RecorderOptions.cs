/*
 * Holds the fixed set of recorder options with their defaults and offers typed lookup by id,
 * enumeration and cloning. The Options sequence has a public setter, so a holder can swap in a new
 * set. RegistryOptionsRepository does this on save and fills values in place on load. Clone
 * produces a separate list of cloned options, so a copy can be changed without touching this
 * instance's list.
 */
using CamtasiaRecorder.Models;
using NeverTranslateNS;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using WPFRecorderInteropTypes.DataTypes;
using WPFSharedFiles;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.Options
{
    public class RecorderOptions : IEnumerable<IRecorderOption>
    {
        /// <summary>
        /// Entries without an explicit Value start at default(T): false, null, 0 or the enum's zero
        /// value until loaded. Only the int options set Value equal to their default here. Both
        /// folder defaults are computed when the instance is created, from ProgramInfo's documents
        /// path and Path.GetTempPath().
        /// </summary>
        public IEnumerable<IRecorderOption> Options { get; set; } = new List<IRecorderOption>()
        {
            new RecorderOption<bool>
            {
                Id = OptionIds.ShowCountDown,
                DefaultValue = true,
            },
            new RecorderOption<bool>
            {
                Id = OptionIds.UseWindowMask,
                DefaultValue = true,
            },
            new RecorderOption<bool>
            {
                Id = OptionIds.ShouldRestoreCursor,
                DefaultValue = true,
            },
            new RecorderOption<bool>
            {
                Id = OptionIds.ExitRecorderOnStop,
                DefaultValue = true,
            },
            new RecorderOption<RecordingSavePreference>
            {
                Id = OptionIds.RecordingSavePreference,
                DefaultValue = RecordingSavePreference.AutoGenerateFileName,
            },
            new RecorderOption<string>()
            {
                Id = OptionIds.DefaultOutputFolder,
                DefaultValue = ProgramInfo.GetCamtasiaDocumentsPath()
            },
            new RecorderOption<string>()
            {
                Id = OptionIds.TemporaryStorageFolder,
                DefaultValue = Path.GetTempPath()
            },
            new RecorderOption<ShortcutCombination>()
            {
                Id = OptionIds.RecordPauseResumeShortcut,
                DefaultValue =  new ShortcutCombination(Key.F9, ModifierKeys.None)
            },
            new RecorderOption<ShortcutCombination>()
            {
                Id = OptionIds.StopShortcut,
                DefaultValue =  new ShortcutCombination(Key.F10, ModifierKeys.None)
            },
            new RecorderOption<int>()
            {
                Id = OptionIds.ScreenMaxFrameRate,
                Value = 30,
                DefaultValue = 30
            },
            new RecorderOption<ScreenEncoderMode>()
            {
                Id = OptionIds.ScreenEncoder,
                DefaultValue = ScreenEncoderMode.fastest
            },
            new RecorderOption<int>()
            {
                Id = OptionIds.CameraWidth,
                Value = 1920,
                DefaultValue = 1920
            },
            new RecorderOption<int>()
            {
                Id = OptionIds.CameraHeight,
                Value = 1080,
                DefaultValue = 1080
            },
            new RecorderOption<int>()
            {
                Id = OptionIds.CameraCaptureRate,
                Value = 30,
                DefaultValue = 30
            }
        };

        /// <summary>
        /// Linear search that returns the first option with a matching id, so a duplicate id would
        /// hide later entries. A missing id throws ArgumentException. A wrong T throws
        /// InvalidCastException; for example, Get&lt;int&gt;(OptionIds.ShowCountDown) fails because
        /// that entry is a RecorderOption&lt;bool&gt;.
        /// </summary>
        public RecorderOption<T> Get<T>(string id)
        {
            var option = Options.FirstOrDefault(o => o.Id == id);
            if (option is null)
            {
                throw new System.ArgumentException(NeverTranslateClass.NeverTranslate("Option id '" + id + "' does not exist in collection"));
            }

            return (RecorderOption<T>)option;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Reads Options afresh on each enumeration, so replacing Options is visible to the next
        /// foreach.
        /// </summary>
        public IEnumerator<IRecorderOption> GetEnumerator()
        {
            foreach (var option in Options)
            {
                yield return option;
            }
        }

        /// <summary>
        /// Each option is cloned through IRecorderOption.Clone and the result is materialized with
        /// ToList, so the copy's list does not follow later replacements of this instance's
        /// Options.
        /// </summary>
        public RecorderOptions Clone()
        {
            return new RecorderOptions
            {
                Options = this.Options.Select(o => o.Clone()).ToList()
            };
        }
    }
}
