// Replacement for the shared WPF helper library: a message dialog with one or two buttons.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace WPFSharedFiles.Dialogs
{
    /// <summary>
    /// Shows a MessageContent as a modal window built in code.
    /// </summary>
    public static class ReusableDialog
    {
        /// <summary>
        /// Shows the dialog over owner (closing owner's other owned windows first when
        /// closeOtherWindows); true when the primary button was clicked.
        /// </summary>
        public static bool ShowModal(MessageContent content, Window owner, bool closeOtherWindows,
            WindowStartupLocation startupLocation)
        {
            if (closeOtherWindows && owner != null)
            {
                foreach (var ownedWindow in owner.OwnedWindows.Cast<Window>().ToList())
                {
                    ownedWindow.Close();
                }
            }

            var window = new Window
            {
                Owner = owner,
                Title = owner?.Title ?? string.Empty,
                WindowStartupLocation = startupLocation,
                WindowStyle = content.ViewModel.ShowWindowCloseButton ? WindowStyle.ToolWindow : WindowStyle.None,
                BorderThickness = new Thickness(1),
                BorderBrush = SystemColors.ActiveBorderBrush,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
            };

            var messageRow = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(16) };
            if (content.Image != MessageBoxImage.None)
            {
                // The stock icons IDI_HAND..IDI_ASTERISK are 32513..32516; MessageBoxImage steps by 16.
                var icon = LoadIcon(IntPtr.Zero, new IntPtr(32512 + (int)content.Image / 16));
                messageRow.Children.Add(new Image
                {
                    Source = Imaging.CreateBitmapSourceFromHIcon(icon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()),
                    Width = 32,
                    Height = 32,
                    Margin = new Thickness(0, 0, 12, 0),
                    VerticalAlignment = VerticalAlignment.Top,
                });
            }

            messageRow.Children.Add(new TextBlock { Text = content.Message, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });

            var buttonRow = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(16, 0, 16, 16),
            };
            var primary = new Button { Content = content.PrimaryText, IsDefault = true, MinWidth = 80, Padding = new Thickness(8, 2, 8, 2) };
            primary.Click += (sender, e) => window.DialogResult = true;
            buttonRow.Children.Add(primary);
            if (!string.IsNullOrEmpty(content.SecondaryText))
            {
                var secondary = new Button
                {
                    Content = content.SecondaryText,
                    IsCancel = true,
                    MinWidth = 80,
                    Padding = new Thickness(8, 2, 8, 2),
                    Margin = new Thickness(8, 0, 0, 0),
                };
                buttonRow.Children.Add(secondary);
            }

            var layout = new StackPanel();
            layout.Children.Add(messageRow);
            layout.Children.Add(buttonRow);
            window.Content = layout;

            return window.ShowDialog() == true;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadIcon(IntPtr instance, IntPtr iconName);
    }
}
