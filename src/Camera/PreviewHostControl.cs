/*
 * Hosts a native child window whose handle serves as the camera preview target inside the recorder
 * window. On first load it creates the host at the control's size, subscribes to the stop and show
 * preview events, and arranges disposal when the parent window closes. Visibility changes and
 * handle changes both go through CameraPreviewController, which ignores a zero handle.
 * CameraPreviewController and EventAggregator must be set before the control loads, because
 * OnLoaded and the event handlers use them without null checks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CamtasiaRecorder.Events;
using Prism.Events;
using WPFCommonControls.ExtensionMethods;
using WPFSharedFiles;

namespace CamtasiaRecorder.Camera
{
    /// <summary>
    /// cameraPreview host for displaying Camera Preview in the recorder window
    /// </summary>
    public class PreviewHostControl : ContentControl, IDisposable
    {
        public static readonly DependencyProperty CameraPreviewControllerProperty = DependencyProperty.Register(nameof(CameraPreviewController),
                                                                                                                typeof(CameraPreviewController),
                                                                                                                typeof(PreviewHostControl),
                                                                                                                new PropertyMetadata(null));

        public static readonly DependencyProperty EventAggregatorProperty = DependencyProperty.Register(nameof(EventAggregator),
                                                                                                         typeof(IEventAggregator),
                                                                                                         typeof(PreviewHostControl));

        /// <summary>
        /// Null until OnLoaded runs.
        /// </summary>
        private Win32WndHost _controlHostObject;

        public PreviewHostControl()
        {
            Loaded += OnLoaded;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Unhooks the handle event, disposes the native host, and removes both event
            // subscriptions, reversing the setup in OnLoaded.
            if (disposing)
            {
                // Explicit dispose method
                _controlHostObject.HostHandleChanged -= PreviewHandleChanged;
                _controlHostObject.Dispose();
                EventAggregator.GetEvent<StopCameraPreviewEvent>().Unsubscribe(StopPreview);
                EventAggregator.GetEvent<ShowCameraPreviewEvent>().Unsubscribe(ShowPreview);
            }
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Before loading there is no host window, so visibility changes are ignored.
            if (IsLoaded)
            {
                CameraPreviewController.UpdateCameraPreview(IsVisible, PreviewHWND);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unhooked so the setup runs only once even if Loaded fires again.
            Loaded -= OnLoaded;
            var hostWindow = this.FindVisualAncestor<Window>();
            // Without a Window ancestor, no host is created and nothing is subscribed.
            if (hostWindow == null)
            {
                return;
            }

            hostWindow.Closing += (s, m) =>
                                  {
                                      Dispose();
                                  };

            // Rounded up so the native window covers the whole control, for example 120.2 by 90.6
            // becomes 121 by 91.
            var width = (int)Math.Ceiling(ActualWidth);
            var height = (int)Math.Ceiling(ActualHeight);
            _controlHostObject = new Win32WndHost(width, height);
            _controlHostObject.HostHandleChanged += PreviewHandleChanged;
            Content = _controlHostObject;

            EventAggregator.GetEvent<StopCameraPreviewEvent>().Subscribe(StopPreview);
            EventAggregator.GetEvent<ShowCameraPreviewEvent>().Subscribe(ShowPreview);
        }

        private void StopPreview()
        {
            CameraPreviewController.StopCameraPreview(PreviewHWND);
        }

        private void ShowPreview()
        {
            CameraPreviewController.ShowCameraPreview(PreviewHWND);
        }

        private void PreviewHandleChanged(object sender, WindowsHandleEventArgs e)
        {
            PreviewHWND = e.Handle;
            // Reuses the visibility handler so a new handle immediately shows or stops the preview
            // according to current visibility.
            OnIsVisibleChanged(null, new DependencyPropertyChangedEventArgs());
        }

        public IntPtr PreviewHWND { get; set; }

        public CameraPreviewController CameraPreviewController
        {
            get { return (CameraPreviewController)GetValue(CameraPreviewControllerProperty); }
            set { SetValue(CameraPreviewControllerProperty, value); }
        }

        public IEventAggregator EventAggregator
        {
            get { return (IEventAggregator)GetValue(EventAggregatorProperty); }
            set { SetValue(EventAggregatorProperty, value); }
        }
    }
}
