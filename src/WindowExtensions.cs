using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using CamtasiaRecorder.Win32Interop;
using Prism.Mvvm;

namespace CamtasiaRecorder
{
    [ExcludeFromCodeCoverage]
    public static class WindowExtensions
    {
        /// <summary>
        /// Attached property that applies SizeToContent only once the window has loaded, keeping
        /// XAML at Manual.
        /// </summary>
        public static readonly DependencyProperty SizeToContentOnLoadProperty =
            DependencyProperty.RegisterAttached(NeverTranslateNS.NeverTranslateClass.NeverTranslate("SizeToContentOnLoad"), typeof(SizeToContent), typeof(WindowExtensions),
                new PropertyMetadata(SizeToContent.Manual, SizeToContentOnLoadChanged));

        public static SizeToContent GetSizeToContentOnLoad(DependencyObject obj)
        {
            return (SizeToContent)obj.GetValue(SizeToContentOnLoadProperty);
        }

        public static void SetSizeToContentOnLoad(DependencyObject obj, SizeToContent value)
        {
            obj.SetValue(SizeToContentOnLoadProperty, value);
        }

        private static void SizeToContentOnLoadChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is SizeToContent sizeToContent)
            {
                if (d is Window window)
                {
                    // Each change adds a new local handler that captures that value; it removes
                    // itself after one run.
                    window.Loaded += Window_Loaded;
                }
            }

            void Window_Loaded(object sender, RoutedEventArgs args)
            {
                if (sender is Window window)
                {
                    // Doing this here rather than SizeToContent="WidthAndHeight" in XAML,
                    // because VS2019's ObjectPerfTest workload has real problems if you
                    // use anything other than Manual in Xamls.  #PerformanceRules says Manual.
                    window.SizeToContent = sizeToContent;

                    window.Loaded -= Window_Loaded; // auto-remove for cleanliness
                }
            }
        }


        /// <summary>
        /// Attached property mapping to the DWM TransitionsForceDisabled attribute, so true enables
        /// animations.
        /// </summary>
        public static readonly DependencyProperty IsAnimationEnabledProperty =
            DependencyProperty.RegisterAttached(NeverTranslateNS.NeverTranslateClass.NeverTranslate("IsAnimationEnabled"), typeof(bool), typeof(WindowExtensions),
                new PropertyMetadata(true, OnIsAnimationEnabledChanged));

        public static bool GetIsAnimationEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAnimationEnabledProperty);
        }

        public static void SetIsAnimationEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAnimationEnabledProperty, value);
        }

        private static void OnIsAnimationEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool enabled)
            {
                if (d is Window window)
                {
                    // Before the window's source is initialized this handle is zero, so the DWM
                    // call waits for SourceInitialized.
                    IntPtr hwnd = new WindowInteropHelper(window).Handle;
                    if (hwnd == IntPtr.Zero)
                    {
                        window.SourceInitialized += (sender, args) => OnIsAnimationEnabledChanged(d, e);
                        return;
                    }

                    IntPtr pv = IntPtr.Zero;

                    try
                    {
                        // Four bytes hold the Win32 BOOL; the value is inverted because the
                        // attribute disables transitions.
                        pv = Marshal.AllocHGlobal(4);

                        // STYLE: int is right for Win32 Bool, since it's 4 bytes
                        Marshal.WriteInt32(pv, enabled ? 0 : 1);
                        DwmApi.DwmSetWindowAttribute(
                            hwnd, DWMWINDOWATTRIBUTE.TransitionsForceDisabled,
                            pv, 4);
                    }
                    catch
                    {
                        // Don't care.  The documentation says DwmSetWindowAttribute can throw an
                        // access denied exception, but we don't really care.  So, swallow it.
                    }
                    finally
                    {
                        // Memory is freed even when the DWM call throws, and only if the
                        // allocation succeeded.
                        if (pv != IntPtr.Zero)
                            Marshal.FreeHGlobal(pv);
                    }
                }
            }
        }
    }
}
