/*
 * Turns the supported formats of one named camera into a list of resolutions and, for the chosen
 * resolution, a list of frame rates, and writes every choice back into the shared recorder
 * options. The constructor fetches the formats, builds the resolution list and then snaps the
 * stored width and height to the nearest listed resolution. Setting SelectedCameraDimension stores
 * the width and height and rebuilds the frame-rate list. That rebuild then snaps the stored
 * capture rate to the nearest listed rate and stores it through CameraFrameRate. The resolution
 * list must be built before the first selection, because the selection searches it.
 */
using System;
using CamtasiaRecorder.Camera;
using CamtasiaRecorder.Options;
using System.Linq;
using System.Collections.Generic;
using WPFRecorderInteropTypes.DataTypes;

namespace CamtasiaRecorder.ViewModels
{
    public class RecorderOptionCameraViewModel : RecorderOptionViewModel
    {
        private readonly RecorderOptions _options;
        private readonly ICameraFormatProvider _cameraFormatProvider;
        private readonly List<CameraFormat> _cameraFormats;
        private CameraDimension _selectedCameraDimension;
        private List<int> _cameraFrameRateCollection;
        private int _cameraFrameRate;

        public List<CameraDimension> CameraDimensionCollection { get; private set; } = new List<CameraDimension>();

        public RecorderOptionCameraViewModel(RecorderOptions options,
                                             string title, 
                                             ICameraFormatProvider cameraFormatProvider,
                                             string cameraName)
        {
            Title = title ?? throw new ArgumentNullException(nameof(title));
            CameraName = cameraName ?? throw new ArgumentNullException(nameof(cameraName));

            _options = options ?? throw new ArgumentNullException(nameof(options));
            _cameraFormatProvider = cameraFormatProvider ?? throw new ArgumentNullException(nameof(cameraFormatProvider));
            // Fetched once here; the frame-rate list is later filtered from this same snapshot.
            _cameraFormats = _cameraFormatProvider.RetrieveCameraFormats(CameraName);

            PopulateCameraDimensionCollection();
            UpdateCameraDimension();
        }

        public string CameraName { get; }

        private void PopulateCameraDimensionCollection()
        {            
            // Distinct uses CameraDimension's own equality, and ordering by pixel area puts the
            // largest first, e.g. 1920x1080 (2073600) before 1280x720 (921600).
            CameraDimensionCollection = _cameraFormats.Select(prop => new CameraDimension(prop.CameraWidth, prop.CameraHeight))
                                                      .Distinct()
                                                      .OrderByDescending(s => s.Width * s.Height)
                                                      .ToList();
        }

        public CameraDimension SelectedCameraDimension
        {
            get => _selectedCameraDimension;
            set
            {
                // The options and the frame-rate list are only touched when the value really
                // changes.
                if (SetProperty(ref _selectedCameraDimension, value, nameof(SelectedCameraDimension)))
                {
                    _options.Get<int>(OptionIds.CameraWidth).Value = _selectedCameraDimension.Width;
                    _options.Get<int>(OptionIds.CameraHeight).Value = _selectedCameraDimension.Height;
                    RefreshCameraFrameRateCollection();
                }
            }
        }

        /// <summary>
        /// An empty resolution list makes First() throw InvalidOperationException, so a camera must
        /// report at least one format.
        /// </summary>
        private void UpdateCameraDimension()
        {
            var cameraWidth = _options.Get<int>(OptionIds.CameraWidth).Value;
            var cameraHeight = _options.Get<int>(OptionIds.CameraHeight).Value;

            // Keeps sizes with the stored aspect ratio by cross-multiplying instead of dividing:
            // with stored 1280x720, 1920x1080 passes (1920*720 = 1080*1280 = 1382400) while
            // 640x480 fails (460800 vs 614400).
            var desiredCameraDimension = CameraDimensionCollection.Where(f => f.Width * cameraHeight == f.Height * cameraWidth);

            // Picks the smallest pixel-area difference, first among same-ratio sizes and otherwise
            // among all sizes: stored 1280x720 (921600) picks 1280x720 over 1920x1080 (difference
            // 1152000). The setter writes the result back, so the stored size can change here.
            SelectedCameraDimension = desiredCameraDimension.Any() 
                                      ? desiredCameraDimension.OrderBy(f => Math.Abs(f.Width * f.Height - (cameraWidth * cameraHeight))).First()
                                      : CameraDimensionCollection.OrderBy(f => Math.Abs(f.Width * f.Height - (cameraWidth * cameraHeight))).First();
        }

        public List<int> CameraFrameRateCollection
        {
            get => _cameraFrameRateCollection;
            private set => SetProperty(ref _cameraFrameRateCollection, value, nameof(CameraFrameRateCollection));
        }

        private void RefreshCameraFrameRateCollection()
        {
            // Only formats with exactly the selected width and height contribute, and rates are
            // listed highest first.
            CameraFrameRateCollection = _cameraFormats
                                        .Where(p => p.CameraWidth == SelectedCameraDimension.Width && p.CameraHeight == SelectedCameraDimension.Height)
                                        .Select(p => (int)p.CameraFrameRate)
                                        .Distinct()
                                        .OrderByDescending(s => s)
                                        .ToList();

            var frameRate = _options.Get<int>(OptionIds.CameraCaptureRate).Value;
            // Nearest rate to the stored one wins, and because OrderBy is stable on a descending
            // list, ties go to the higher rate: stored 25 with [30, 20] gives 30.
            CameraFrameRate = (from f in CameraFrameRateCollection
                               orderby Math.Abs(f - frameRate)
                               select f).First();

        }

        public int CameraFrameRate
        {
            get => _cameraFrameRate;
            set
            {
                // The capture-rate option is written only on a real change.
                if (SetProperty(ref _cameraFrameRate, value, nameof(CameraFrameRate)))
                {
                    _options.Get<int>(OptionIds.CameraCaptureRate).Value = _cameraFrameRate;
                }
            }
        }
    }
}
