/*
 * Persists the shared RecorderOptions instance under the recorder's current-user registry key, one
 * value per option, named by its id. The storage form is chosen from the default value's type.
 * Bools are stored as 1 or 0, and shortcuts as serialized strings. All other types are read with
 * their default as fallback and converted from text by the type's TypeConverter. SaveOptions first
 * replaces the options sequence inside the shared instance, so every holder of that instance sees
 * the saved set.
 */
using CamtasiaRecorder.Models;
using EditionConstantsCS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WPFSharedFiles.Logging;
using WPFSharedFiles.Registry;
using WPFSharedFiles.Shortcuts;

namespace CamtasiaRecorder.Options
{
    /// <summary>
    /// Handles writing and reading recorder specific options to the registry
    /// </summary>
    public class RegistryOptionsRepository : IOptionsRepository
    {
        private readonly IRegistryManager _registryManager;
        private readonly RecorderOptions _recorderOptions;
        private readonly IErrorLogger _errorLogger;
        public RegistryOptionsRepository(IRegistryManager registryManager, RecorderOptions recorderOptions, IErrorLogger errorLogger)
        {
            _registryManager = registryManager ?? throw new ArgumentNullException(nameof(registryManager));
            _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        /// <summary>
        /// Load options from registry, falling back to default value if specific option isn't stored
        /// </summary>
        public void LoadOptions()
        {
            foreach (var option in _recorderOptions)
            {
                // The type test uses DefaultValue, which every entry in RecorderOptions sets,
                // while Value may still hold default(T).
                if (option.DefaultValue is bool)
                {
                    // When the value is missing, the default is passed as 1 or 0. Any nonzero
                    // stored number reads as true, e.g. 2 gives true.
                    var regBoolValue = _registryManager.ReadCurrentUserKey(RegistryKeyPathProvider.RecorderRegKeyPath,
                        option.Id, ((bool)option.DefaultValue) ? 1 : 0);
                    option.Value = regBoolValue != 0;
                }
                else if (option.DefaultValue is ShortcutCombination)
                {
                    // "useDefault" is the fallback text, so a missing value maps back to
                    // DefaultValue. Any other string is parsed by ShortcutHelper.
                    var shortcut = _registryManager.ReadCurrentUserKey(RegistryKeyPathProvider.RecorderRegKeyPath,
                        option.Id, "useDefault");
                    option.Value = shortcut == "useDefault" ? option.DefaultValue : ShortcutHelper.SerializeShortcutFromString(shortcut);
                }
                else
                {
                    try
                    {
                        // The result is turned into text and parsed back into the default's type.
                        // For example, a stored "60" for ScreenMaxFrameRate becomes int 60, and a
                        // stored enum name becomes a ScreenEncoderMode value.
                        var regValue = _registryManager.ReadCurrentUserKey(RegistryKeyPathProvider.RecorderRegKeyPath,
                            option.Id, option.DefaultValue);
                        var convertedValue = TypeDescriptor.GetConverter(option.DefaultValue.GetType())
                            .ConvertFromString(regValue.ToString());
                        option.Value = convertedValue;
                    }
                    catch (Exception e)
                    {
                        // A read or conversion failure is logged and that option falls back to its
                        // default, and the loop goes on with the remaining options.
                        _errorLogger.LogException(e);
                        option.Value = option.DefaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Writes all options to registry to persist for the next time the recorder is opened
        /// </summary>
        public void SaveOptions(IEnumerable<IRecorderOption> options)
        {
            // The supplied sequence becomes the shared options before writing, so the loop below
            // and later Get calls use it. An id missing from it will make later Get calls throw.
            _recorderOptions.Options = options;

            foreach (var option in _recorderOptions)
            {
                if (option.DefaultValue is bool)
                {
                    // Value is cast to bool whenever DefaultValue is a bool, and written in the
                    // same 1/0 form that LoadOptions reads.
                    _registryManager.WriteCurrentUserKey(RegistryKeyPathProvider.RecorderRegKeyPath,
                        option.Id, ((bool)option.Value) ? 1 : 0);
                }
                else if (option.DefaultValue is ShortcutCombination)
                {
                    var shortcut = (ShortcutCombination)option.Value;
                    // The serializer's string form must be one that SerializeShortcutFromString in
                    // LoadOptions can read back.
                    var regValue = ShortcutHelper.SerializeShortcutToString(shortcut);
                    _registryManager.WriteCurrentUserKey(RegistryKeyPathProvider.RecorderRegKeyPath,
                        option.Id, regValue);
                }
                else
                {
                    // Remaining values are handed over as objects. LoadOptions relies on their
                    // ToString text being parseable by the type's TypeConverter.
                    _registryManager.WriteCurrentUserKey(RegistryKeyPathProvider.RecorderRegKeyPath,
                        option.Id, option.Value);
                }
            }
        }
    }
}
