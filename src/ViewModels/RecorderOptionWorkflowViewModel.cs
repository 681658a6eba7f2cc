/*
 * Backs the workflow options page with four on/off settings: countdown, window mask, cursor
 * restore and exiting the recorder on stop. The constructor looks up each option object once and
 * caches its current value. Each setter compares against the cache and, on a change, writes the
 * new value straight into the kept option object. EnableWindowMask asks the recorder gate directly
 * on every read.
 */
using System;
using CamtasiaRecorder.Models;
using CamtasiaRecorder.Options;
using WPFRecorderInteropTypes;

namespace CamtasiaRecorder.ViewModels
{
    public class RecorderOptionWorkflowViewModel : RecorderOptionViewModel
    {
       /// <summary>
       /// The option objects are kept instead of the options collection, so the setters write
       /// without looking up ids again.
       /// </summary>
       private readonly RecorderOption<bool> _showCountDownModel;
       private readonly RecorderOption<bool> _useMaskWindowModel;
       private readonly RecorderOption<bool> _shouldRestoreCursorModel;
       private readonly RecorderOption<bool> _exitRecorderOnStopModel;
       private readonly IRecorderGate _recorderGate;

       /// <summary>
       /// Cached copies that SetProperty compares against; they are filled from the options only at
       /// construction.
       /// </summary>
       private bool _showCountDown;
       private bool _useWindowMask;
       private bool _shouldRestoreCursor;
       private bool _exitRecorderOnStop;


        public RecorderOptionWorkflowViewModel(RecorderOptions options, 
                                               IRecorderGate recorderGate,
                                               string title)
        {
            Title = title ?? throw new ArgumentNullException(nameof(title));

            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));

            // Checked by hand because options is only used here, to fetch the four option objects,
            // and never stored.
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            _showCountDownModel = options.Get<bool>(OptionIds.ShowCountDown);
            _showCountDown = _showCountDownModel.Value;

            _useMaskWindowModel = options.Get<bool>(OptionIds.UseWindowMask);
            _useWindowMask = _useMaskWindowModel.Value;

            _shouldRestoreCursorModel = options.Get<bool>(OptionIds.ShouldRestoreCursor);
            _shouldRestoreCursor = _shouldRestoreCursorModel.Value;

            _exitRecorderOnStopModel = options.Get<bool>(OptionIds.ExitRecorderOnStop);
            _exitRecorderOnStop = _exitRecorderOnStopModel.Value;
        }

        public bool ShowCountDown
        {
            get => _showCountDown;
            set
            {
                if (SetProperty(ref _showCountDown, value, nameof(ShowCountDown)))
                {
                    // Reached only on an actual change, so rebinding the same value never rewrites
                    // the option.
                    _showCountDownModel.Value = ShowCountDown;
                }
            }
        }
        
        public bool UseWindowMask
        {
            get => _useWindowMask;
            set
            {
                if (SetProperty(ref _useWindowMask, value, nameof(UseWindowMask)))
                {
                    _useMaskWindowModel.Value = UseWindowMask;
                }
            }
        }

        /// <summary>
        /// Not cached: each read calls the gate, and this class raises no change notification for
        /// it.
        /// </summary>
        public bool EnableWindowMask => _recorderGate.IsWindowMaskingAvailable();

        public bool ShouldRestoreCursor
        {
            get => _shouldRestoreCursor;
            set
            {
                if (SetProperty(ref _shouldRestoreCursor, value, nameof(ShouldRestoreCursor)))
                {
                    _shouldRestoreCursorModel.Value = ShouldRestoreCursor;
                }
            }
        }

        public bool ExitRecorderOnStop
        {
            get => _exitRecorderOnStop;
            set
            {
                if (SetProperty(ref _exitRecorderOnStop, value, nameof(ExitRecorderOnStop)))
                {
                    _exitRecorderOnStopModel.Value = ExitRecorderOnStop;
                }
            }
        }
    }
}
