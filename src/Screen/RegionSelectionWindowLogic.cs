/*
 * Keeps the region-selection window inside the union of all monitors and tells Windows which
 * resize handle lies under the mouse. The virtual-screen rectangle is read from
 * IScreenInfoProvider at construction and read again whenever ScreenInfoChangedEvent is published,
 * so display changes apply to later clamping. WmNcHittest maps a point to a corner, side or middle
 * grabber. WmSizing clamps only the edges being dragged, and WmMoving shifts the whole rectangle
 * back without changing its size.
 */
using System;
using System.Drawing;
using Prism.Events;
using CamtasiaRecorder.Events;
using ObsaDex.Win32;

namespace CamtasiaRecorder.Screen
{
    public class RegionSelectionWindowLogic
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IScreenInfoProvider _screenInfoProvider;

        /// <summary>
        /// Cached union of all monitors, used as the clamping bound by WmSizing and WmMoving.
        /// </summary>
        private Rectangle _virtualScreen;
        public RegionSelectionWindowLogic(IScreenInfoProvider screenInfoProvider, IEventAggregator eventAggregator)
        {
            _screenInfoProvider = screenInfoProvider ?? throw new ArgumentNullException(nameof(screenInfoProvider));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            _virtualScreen = _screenInfoProvider.VirtualScreen;

            _eventAggregator.GetEvent<ScreenInfoChangedEvent>().Subscribe(OnScreenInfoChanged);
        }
        private void OnScreenInfoChanged()
        {
            _virtualScreen = _screenInfoProvider.VirtualScreen;
        }

        /// <summary>
        /// Corners win over side grabbers because they are tested first. Example: for a window at
        /// 0,0 sized 100x80 with grabberSize 10, the left side grabber's top is 0 + 80/2 - 10/2 =
        /// 35, so x 5 with y from 35 to 44 returns LEFT. Points that match no grabber return
        /// CLIENT.
        /// </summary>
        public HitTestResult WmNcHittest(int x, int y, int grabberSize, Rectangle windowRect)
        {
            if (x >= windowRect.Left && x < windowRect.Left + grabberSize)
            {
                if (y >= windowRect.Top && y < windowRect.Top + grabberSize)
                    return HitTestResult.TOPLEFT;
                if (y >= windowRect.Bottom - grabberSize && y < windowRect.Bottom)
                    return HitTestResult.BOTTOMLEFT;
                int sideGrabberTop = windowRect.Top + windowRect.Height / 2 - grabberSize / 2;
                if (y >= sideGrabberTop && y < sideGrabberTop + grabberSize)
                    return HitTestResult.LEFT;
            }
            if (x >= windowRect.Right - grabberSize && x < windowRect.Right)
            {
                if (y >= windowRect.Top && y < windowRect.Top + grabberSize)
                    return HitTestResult.TOPRIGHT;
                if (y >= windowRect.Bottom - grabberSize && y < windowRect.Bottom)
                    return HitTestResult.BOTTOMRIGHT;
                int sideGrabberTop = windowRect.Top + windowRect.Height / 2 - grabberSize / 2;
                if (y >= sideGrabberTop && y < sideGrabberTop + grabberSize)
                    return HitTestResult.RIGHT;
            }
            // The top and bottom grabbers are centered horizontally; for the 100-wide example the
            // left edge is 0 + 50 - 5 = 45, so the grabber covers x 45 to 54.
            int middleGrabberLeft = windowRect.Left + windowRect.Width / 2 - grabberSize / 2;
            if (x >= middleGrabberLeft && x < middleGrabberLeft + grabberSize)
            {
                if (y >= windowRect.Top && y < windowRect.Top + grabberSize)
                    return HitTestResult.TOP;
                if (y >= windowRect.Bottom - grabberSize && y < windowRect.Bottom)
                    return HitTestResult.BOTTOM;
            }
            return HitTestResult.CLIENT;
        }

        /// <summary>
        /// Only the edges that belong to dragEdge are clamped. For a monitor placed left of the
        /// primary, a virtual-screen Left of -1920 stops a left drag at -1920.
        /// </summary>
        public void WmSizing(DragEdge dragEdge, ref RECT dragRect)
        {
            //means that we are dragging the top of the window
            if (dragEdge == DragEdge.Top || dragEdge == DragEdge.TopLeft || dragEdge == DragEdge.TopRight)
                                if (dragRect.Top < _virtualScreen.Top)
                                    dragRect.Top = _virtualScreen.Top;

            //means that we are dragging the left edge of the window
            if (dragEdge == DragEdge.Left || dragEdge == DragEdge.TopLeft || dragEdge == DragEdge.BottomLeft)
                if (dragRect.Left < _virtualScreen.Left)
                    dragRect.Left = _virtualScreen.Left;

            //means that we are dragging the right edge of the window
            if (dragEdge == DragEdge.Right || dragEdge == DragEdge.TopRight || dragEdge == DragEdge.BottomRight)
                if (dragRect.Right > _virtualScreen.Right)
                    dragRect.Right = _virtualScreen.Right;

            //means that we are dragging the bottom of the window
            if (dragEdge == DragEdge.Bottom || dragEdge == DragEdge.BottomLeft || dragEdge == DragEdge.BottomRight)
                if (dragRect.Bottom > _virtualScreen.Bottom)
                    dragRect.Bottom = _virtualScreen.Bottom;


        }

        /// <summary>
        /// Each overflow shifts the rectangle by moving both opposite edges, so its width and
        /// height stay the same. The right and bottom checks run after the left and top ones, so a
        /// window larger than the virtual screen ends aligned to the right and bottom bounds.
        /// </summary>
        public void WmMoving(ref RECT windowRect)
        {

            //pulling the window to the left
            if (windowRect.Left < _virtualScreen.Left)
            {
                // Width is saved before Left changes so that Right can be rebuilt from it.
                int width = windowRect.Width;
                windowRect.Left = _virtualScreen.Left;
                windowRect.Right = windowRect.Left + width;
            }

            //pulling the window up
            if (windowRect.Top < _virtualScreen.Top)
            {
                int height = windowRect.Height;
                windowRect.Top = _virtualScreen.Top;
                windowRect.Bottom = windowRect.Top + height;

            }

            //pulling the window to the right
            if (windowRect.Right > _virtualScreen.Right)
            {
                int width = windowRect.Width;
                windowRect.Right = _virtualScreen.Right;
                windowRect.Left = windowRect.Right - width;
            }

            //pulling the window down

            if (windowRect.Bottom > _virtualScreen.Bottom)
            {
                int height = windowRect.Height;
                windowRect.Bottom = _virtualScreen.Bottom;
                windowRect.Top = windowRect.Bottom - height;
            }

        }

    }
}
