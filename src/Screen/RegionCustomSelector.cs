/*
 * Runs one interactive region selection as an awaitable call. GetSelectionAsync builds a
 * RegionSelectionProvider over a fresh desktop capture, hooks its cancel and complete events,
 * starts it, and then awaits a TaskCompletionSource that one of the two handlers resolves. Each
 * handler unsubscribes both events and ends the selection before it sets the result. The fields
 * are cleared after the await, so they hold state for only one selection at a time.
 */
using System;
using System.Windows;
using Selection;
using Selection.UI;
using ObsaDex.Win32;
using System.Threading.Tasks;

namespace CamtasiaRecorder.Screen
{
    public class RegionCustomSelector : IRegionCustomSelector
    {
        private TaskCompletionSource<RegionCustomSelectionResult> _source;
        private ISelectionProvider _selection;

        public async Task<RegionCustomSelectionResult> GetSelectionAsync()
        {
            _source = new TaskCompletionSource<RegionCustomSelectionResult>();
            _selection = GetRegionSelectionProvider();
            _selection.SelectionCanceled += OnCancel;
            _selection.SelectionCompleted += OnComplete;
            _selection.StartSelection();

            var result = await _source.Task;
            _selection = null;
            _source = null;

            return result;
        }


        private ISelectionProvider GetRegionSelectionProvider()
        {
            var selectionSettings = new SelectionWindowSettings
            {
                IsMagnifierAllowed = true,
                IsMagnifierEnabled = true,
                IsHelpAllowed = false
            };

            return new RegionSelectionProvider(new ScreenFinder(), new WindowFinder(),
                                                                                                    DesktopBitmap(), new SelectionWindowFactory(), null, null, selectionSettings);
        }

        private ScreenBitmap DesktopBitmap()
        {
            ScaleUI.InitializeToCurrentDPI();
            ScreenBitmap bitmap = new ScreenBitmap();
            bitmap.RefreshBitmap();
            return bitmap;
        }

        private void OnCancel(object sender, EventArgs args)
        {
            // Both handlers are removed first so that a later event from the same provider cannot
            // set the result again, which SetResult would reject with an exception.
            _selection.SelectionCompleted -= OnComplete;
            _selection.SelectionCanceled -= OnCancel;
            _selection.EndSelection();
            _source.SetResult(new RegionCustomSelectionResult {Canceled = true});
        }

        private void OnComplete(object sender, SelectionEventArgs args)
        {
            _selection.SelectionCompleted -= OnComplete;
            _selection.SelectionCanceled -= OnCancel;
            _selection.EndSelection();
            var rect = args?.Selection ?? Rect.Empty;
            // Casting each value to int truncates toward zero, so a selection at X 10.7 with Width
            // 99.9 becomes X 10 and Width 99.
            rect = new Rect((int) rect.X, (int) rect.Y, (int) rect.Width, (int) rect.Height);
            // IsWindow is true whenever the provider reported a non-zero window handle for the
            // selection.
            _source.SetResult(new RegionCustomSelectionResult
                              {Selection = rect, IsFullscreen = args.IsFullscreen, IsWindow = args.WindowHandle != IntPtr.Zero});
        }
    }
}
