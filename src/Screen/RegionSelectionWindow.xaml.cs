using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using CamtasiaRecorder.Events;
using Prism.Events;
using ObsaDex.Win32;

namespace CamtasiaRecorder.Screen
{
    public partial class RegionSelectionWindow : System.Windows.Window
    {
        /// <summary>
        /// GWL_STYLE selects the window style for GetWindowLong and SetWindowLong; WS_MAXIMIZEBOX
        /// is the style bit that gets cleared.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x10000;

        private readonly IEventAggregator _eventAggregator;
        private readonly RegionSelectionWindowLogic _logic;
        private IntPtr _hwnd;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        public RegionSelectionWindow(
            RegionSelectionWindowLogic logic,
            ScreenViewModel screenViewModel,
            IEventAggregator eventAggregator)
        {
            _logic = logic ?? throw new ArgumentNullException(nameof(logic));
            DataContext = screenViewModel ?? throw new ArgumentNullException(nameof(screenViewModel));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            SourceInitialized += RegionSelectionWindow_SourceInitialized;
            // The subscription is never removed.
            _eventAggregator.GetEvent<MoveSelectionWindowEvent>().Subscribe(MoveThisWindow);
            InitializeComponent();
        }

        /// <summary>
        /// Width of the resize border in device-independent units; WndProc scales it by DPI. For
        /// example, at 150% scaling 10 becomes 15 pixels.
        /// </summary>
        public int GrabberSize => 10;

        /// <summary>
        /// The casts to short sign-extend the coordinates, so positions on monitors left of or
        /// above the primary come out negative. For example, 0xFFF6 becomes -10. The low 32 bits are
        /// taken unchecked, since a 64-bit lParam may not fit in an int.
        /// </summary>
        private static int GET_X_LPARAM(IntPtr lParam) => LOWORD(unchecked((int)lParam.ToInt64()));

        private static int GET_Y_LPARAM(IntPtr lParam) => HIWORD(unchecked((int)lParam.ToInt64()));

        private static int HIWORD(int i) => (short)(i >> 16);

        private static int LOWORD(int i) => (short)(i & 0xFFFF);
        
        /// <summary>
        /// Remove the maximize style so we don't get a sizing handle in the upper right corner
        /// of the recording window.
        /// </summary>
        private int RemoveMaximizeStyle(IntPtr hwnd)
        {
            var style = GetWindowLong(hwnd, GWL_STYLE);
            return SetWindowLong(hwnd, GWL_STYLE, style & ~WS_MAXIMIZEBOX);
        }

        private void MoveThisWindow(System.Drawing.Rectangle rect)
        {
            // To avoid a flash of the old size when the selection changes, move the window now (even though we don't know
            // that this change is right, it's only a temporary move to be fixed momentarily).
            User32.MoveWindow(_hwnd, rect.Left + 1, rect.Top, rect.Width - 1, rect.Height, false);
            User32.MoveWindow(_hwnd, rect.Left, rect.Top, rect.Width, rect.Height, true);
        }

        private void RegionSelectionWindow_SourceInitialized(object sender, EventArgs e)
        {
            // The handle exists only from SourceInitialized on; MoveThisWindow uses _hwnd and
            // needs it set first.
            _hwnd = new WindowInteropHelper(this).Handle;
            RemoveMaximizeStyle(_hwnd);
            HwndSource.FromHwnd(_hwnd).AddHook(WndProc);
            MoveThisWindow(((ScreenViewModel)DataContext).CaptureRectInPixel);
        }

        /// <summary>
        /// The frame answers CLIENT outside the grabbers; dragging it runs the system move loop,
        /// whose WM_MOVING WndProc clamps and publishes.
        /// </summary>
        private void Frame_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "We don't use wParam. We can remove it from the signature in the future. If we start using this, we need to add a null check.")]
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            handled = false;
            var result = IntPtr.Zero;
            switch ((WindowMessage)msg)
            {
                case WindowMessage.WM_NCHITTEST:
                    User32.GetWindowRect(hwnd, out RECT r);
                    var rect = r.ToRectangle();

                    var dpi = VisualTreeHelper.GetDpi(this);
                    // The window rectangle and the cursor point are in physical pixels, so the
                    // grabber size is scaled to match.
                    var scaledGrabberSize = (int)Math.Round(GrabberSize * dpi.DpiScaleX);
                    var x = GET_X_LPARAM(lParam);
                    var y = GET_Y_LPARAM(lParam);
                    var hitTest = _logic.WmNcHittest(x, y, scaledGrabberSize, rect);
                    // Client hits fall through to default handling; any border or caption result
                    // is returned as the hit-test value.
                    handled = hitTest != HitTestResult.CLIENT;
                    result = new IntPtr((int)hitTest);
                    break;

                case WindowMessage.WM_SIZING:
                    // For WM_SIZING, wParam carries the edge being dragged and lParam points to
                    // the proposed rectangle. The logic adjusts that rectangle in place, and
                    // writing it back makes Windows apply the adjusted bounds.
                    var edge = (DragEdge)(int)wParam;
                    var selection = Marshal.PtrToStructure<RECT>(lParam);
                    _logic.WmSizing(edge, ref selection);
                    Marshal.StructureToPtr(selection, lParam, true);
                    handled = true;
                    _eventAggregator.GetEvent<UserDraggedToMoveOrSizeSelectionWindowEvent>().Publish(new System.Drawing.Rectangle(selection.Left, selection.Top, selection.Width, selection.Height));
                    break;

                case WindowMessage.WM_MOVING:
                    // Same pattern as WM_SIZING: the proposed rectangle is adjusted, written back,
                    // and the final bounds are published.
                    var selectionInBoundToMove = Marshal.PtrToStructure<RECT>(lParam);
                    _logic.WmMoving(ref selectionInBoundToMove);
                    Marshal.StructureToPtr(selectionInBoundToMove, lParam, true);
                    handled = true;
                    _eventAggregator.GetEvent<UserDraggedToMoveOrSizeSelectionWindowEvent>().Publish(new System.Drawing.Rectangle(selectionInBoundToMove.Left, selectionInBoundToMove.Top, selectionInBoundToMove.Width, selectionInBoundToMove.Height));
                    break;
            }

            return result;
        }
    }
}
