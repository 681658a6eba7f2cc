/*
 * Backs the screen-recording options page: the encoder mode chosen from a fixed list, and the
 * maximum frame rate chosen from RecorderDefines.ScreenFrameRateCollection. The constructor reads
 * both values from the options into fields directly, bypassing the setters. Any snapping of the
 * stored frame rate therefore is not written back until the user picks a value. The setters write
 * through to the options only when the value changes, and a lazily built command opens the
 * frame-rate help page through the URL launcher gate.
 */
using CamtasiaRecorder.Options;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;

namespace CamtasiaRecorder.ViewModels
{
    public class RecorderOptionScreenViewModel : RecorderOptionViewModel
    {
        private readonly RecorderOptions _options;
        private readonly IRecorderUrlLauncherGate _recorderUrlLauncherGate;
        private int _screenMaxFrameRate;
        private ScreenEncoderMode _screenEncoder;
        private ICommand _openLearnMoreCommand;

        public RecorderOptionScreenViewModel(RecorderOptions options,
                                             string title,
                                             IRecorderUrlLauncherGate recorderUrlLauncherGate)
        {
            Title = title ?? throw new ArgumentNullException(nameof(title));
            _options = options ?? throw new ArgumentNullException(nameof(options));
			_recorderUrlLauncherGate = recorderUrlLauncherGate ?? throw new ArgumentNullException(nameof(recorderUrlLauncherGate));

            // Only these two encoder modes are offered, whatever value the options hold.
            ScreenEncoderCollection = new ObservableCollection<ScreenEncoderMode> { ScreenEncoderMode.Software, ScreenEncoderMode.Hardware };
            _screenEncoder = _options.Get<ScreenEncoderMode>(OptionIds.ScreenEncoder).Value;

            ScreenFrameRateCollection = RecorderDefines.ScreenFrameRateCollection;

            var frameRate = _options.Get<int>(OptionIds.ScreenMaxFrameRate).Value;
            // Snaps the stored rate to the closest listed rate; OrderBy is stable, so on a tie the
            // one earlier in the defines list wins. An empty list would make First() throw.
            _screenMaxFrameRate = (from f in ScreenFrameRateCollection
                                   orderby Math.Abs(f - frameRate)
                                   select f).First();
        }

        public List<int> ScreenFrameRateCollection { get; }

        public int ScreenMaxFrameRate
        {
            get => _screenMaxFrameRate;
            set
            {
                if (SetProperty(ref _screenMaxFrameRate, value, nameof(ScreenMaxFrameRate)))
                {
                    _options.Get<int>(OptionIds.ScreenMaxFrameRate).Value = _screenMaxFrameRate;
                }
            }
        }

        public ObservableCollection<ScreenEncoderMode> ScreenEncoderCollection { get; }

        public ScreenEncoderMode ScreenEncoder
        {
            get => _screenEncoder;
            set
            {
                if (SetProperty(ref _screenEncoder, value, nameof(ScreenEncoder)))
                {
                    _options.Get<ScreenEncoderMode>(OptionIds.ScreenEncoder).Value = _screenEncoder;
                }
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards; the can-execute delegate always returns
        /// true, so the command never disables itself.
        /// </summary>
        public ICommand OpenLearnMoreCommand =>
            _openLearnMoreCommand ?? (_openLearnMoreCommand = new DelegateCommand(OpenLearnMorePage, () => true));

        private void OpenLearnMorePage()
        {
            _recorderUrlLauncherGate.LaunchScreenFrameRateLearnMore();
        }
    }
}
