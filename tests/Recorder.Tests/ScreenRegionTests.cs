/*
 * Drives a ScreenViewModel built by StreamRig across two monitors. The rows show them as 1920 by
 * 1080 at x 0 and 1280 by 1024 at x 1920. Each change is checked in three places: the view model's
 * pixel rectangle, the config, and the MoveSelectionWindowEvent rectangles that Rig() collects.
 * The frame tests call RegionSelectionWindowLogic directly, over a fresh StreamRig's screens, for
 * hit testing, sizing and moving.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Screen;
using NSubstitute;
using ObsaDex.Win32;
using Xunit;

namespace Recorder.Tests
{
    /// <summary>
    /// The screen region over two monitors side by side (together 3200 by 1080), starting with the
    /// screen off: typed sizes, presets, monitors and a drawn region, and the selection frame's rules.
    /// </summary>
    public class ScreenRegionTests
    {
        /// <summary>
        /// Typed sizes are clamped between 16 and the full screen, and any overflow is shifted back
        /// inside. Width "600" from x 2800 would end at 3400, so x becomes 2600; "5000" becomes
        /// 3200 at x 0. Height "400" from y 800 would end at 1200, so y becomes 680. Text that
        /// isn't a number, or an unchanged size, leaves the rectangle as it is.
        /// </summary>
        [Theory]
        [InlineData(true, "600", 2600, 800, 600, 200)]
        [InlineData(true, "5", 2800, 800, 16, 200)]
        [InlineData(true, "5000", 0, 800, 3200, 200)]
        [InlineData(true, "abc", 2800, 800, 300, 200)]
        [InlineData(true, "300", 2800, 800, 300, 200)]
        [InlineData(false, "400", 2800, 680, 300, 400)]
        [InlineData(false, "2", 2800, 800, 300, 16)]
        [InlineData(false, "200", 2800, 800, 300, 200)]
        public void ATypedSizeIsClampedAndShiftedOntoTheScreens(bool width, string typed, int x, int y, int w, int h)
        {
            var (rig, moves) = Rig();
            var start = rig.Screen.CaptureRectInPixel = new Rectangle(2800, 800, 300, 200);

            (width ? rig.Screen.CommitWidthChangeCommand : rig.Screen.CommitHeightChangeCommand).Execute(typed);

            var expected = new Rectangle(x, y, w, h);
            Assert.Equal(expected, rig.Screen.CaptureRectInPixel);
            Assert.Equal(expected, rig.Config.ScreenConfig.CaptureRect);
            // A move is only published when the rectangle actually changes.
            Assert.Equal(expected == start ? new Rectangle[0] : new[] { expected }, moves);
        }

        /// <summary>
        /// A 1920-wide preset from x 2800 would end at 4720, so x moves to 3200 − 1920 = 1280. The
        /// expected y of 0 likewise pulls its bottom back to 1080.
        /// </summary>
        [Theory]
        [InlineData(0, 2800, 800, 1280, 0)]
        [InlineData(2, 100, 100, 100, 100)]
        public void APresetIsShiftedInsideTheScreensAndTurnsTheScreenOn(int preset, int fromX, int fromY, int x, int y)
        {
            var (rig, moves) = Rig();
            rig.Screen.CaptureRectInPixel = new Rectangle(fromX, fromY, 300, 200);
            var size = rig.Screen.ScreenSizesVM.WidescreenSizes.Concat(rig.Screen.ScreenSizesVM.SocialMediaScreenSizes).ElementAt(preset);

            rig.Screen.ChooseScreenSizeCommand.Execute(size);

            var expected = new Rectangle(x, y, size.Width, size.Height);
            Assert.Equal(expected, rig.Screen.CaptureRectInPixel);
            Assert.Equal(new[] { expected }, moves);
            Assert.True(size.IsSelected);
            Assert.True(rig.Screen.RecordScreen && rig.Screen.SelectionWindowIsVisible);
            // Choosing a preset also switches screen recording on and tells the gate.
            rig.Gate.Received().SetCaptureScreen(true);
        }

        [Fact]
        public void AChosenMonitorOrTheDefaultSizeGivesItsBoundsAndIsMarked()
        {
            var (rig, moves) = Rig();
            var sizes = rig.Screen.ScreenSizesVM;

            // The second monitor's entry gives its bounds exactly and counts as full screen.
            rig.Screen.ChooseScreenSizeCommand.Execute(sizes.MonitorsScreenSize[1]);

            Assert.Equal(StreamRig.Second, rig.Screen.CaptureRectInPixel);
            Assert.True(rig.Screen.IsFullScreen);
            Assert.Equal(new[] { "Screen 2" }, Marked(sizes));

            rig.Screen.SetDefaultScreenSizeCommand.Execute(null);

            Assert.Equal(StreamRig.Primary, rig.Config.ScreenConfig.CaptureRect);
            Assert.Equal(new[] { "Screen 1" }, Marked(sizes));
            // Both choices sent a move: first the second monitor, then the primary.
            Assert.Equal(new[] { StreamRig.Second, StreamRig.Primary }, moves);
        }

        /// <summary>
        /// Monitor bounds win over a preset of the same size, so a frame at (0, 0, 1920, 1080)
        /// marks "Screen 1", not "1080p". The same size as Screen 2 but off its place matches
        /// nothing.
        /// </summary>
        [Theory]
        [InlineData(1920, 0, 1280, 1024, "Screen 2")]
        [InlineData(0, 0, 1920, 1080, "Screen 1")]
        [InlineData(1920, 0, 1920, 1080, "1080p")]
        [InlineData(50, 60, 820, 462, "Facebook cover video")]
        [InlineData(1920, 50, 1280, 1024, null)]
        public void ADraggedFrameMarksTheMatchingPreset(int x, int y, int w, int h, string marked)
        {
            var (rig, _) = Rig();
            var rect = new Rectangle(x, y, w, h);

            rig.Events.GetEvent<UserDraggedToMoveOrSizeSelectionWindowEvent>().Publish(rect);

            Assert.Equal(rect, rig.Screen.CaptureRectInPixel);
            Assert.Equal(marked, rig.Screen.ScreenSizesVM.SelectedScreenSizeItemViewModel?.Name);
            Assert.Equal(marked == null ? new string[0] : new[] { marked }, Marked(rig.Screen.ScreenSizesVM));
        }

        [Theory]
        [InlineData(false, 10, 20, 640, 640)]
        [InlineData(true, 0, 0, 1920, 1080)]
        public void ADrawnRegionIsTakenAndTheScreenTurnedOn(bool canceled, int x, int y, int w, int h)
        {
            var (rig, _) = Rig();
            var toggles = new List<bool>();
            rig.Events.GetEvent<RegionCustomSelectionToggleEvent>().Subscribe(toggles.Add);
            rig.Selector.GetSelectionAsync().Returns(Task.FromResult(new RegionCustomSelectionResult
            {
                Canceled = canceled,
                Selection = new System.Windows.Rect(10.7, 20.2, 640.9, 640),
            }));

            rig.Screen.ChooseRegionCommand.Execute(null);

            // Taken from the rows, a drawn region's fractions are truncated, so 10.7 and 640.9
            // become 10 and 640. A canceled selection gives 0, 0, 1920 by 1080.
            Assert.Equal(new Rectangle(x, y, w, h), rig.Screen.CaptureRectInPixel);
            Assert.True(rig.Screen.RecordScreen);
            // The toggle event is published true when selection begins and false when it ends,
            // canceled or not.
            Assert.Equal(new[] { true, false }, toggles);
        }

        /// <summary>
        /// The frame at (100, 100, 200, 300) covers x 100 to 299 and y 100 to 399, with a grab
        /// width of 10. Side grabbers span 10 pixels around each side's middle: y 245 to 254 and x
        /// 195 to 204. So (295, 255) is client, and so is (300, 100), which lies just past the
        /// right edge.
        /// </summary>
        [Theory]
        [InlineData(100, 100, HitTestResult.TOPLEFT)]
        [InlineData(105, 395, HitTestResult.BOTTOMLEFT)]
        [InlineData(100, 245, HitTestResult.LEFT)]
        [InlineData(299, 100, HitTestResult.TOPRIGHT)]
        [InlineData(299, 399, HitTestResult.BOTTOMRIGHT)]
        [InlineData(295, 254, HitTestResult.RIGHT)]
        [InlineData(195, 100, HitTestResult.TOP)]
        [InlineData(204, 399, HitTestResult.BOTTOM)]
        [InlineData(295, 255, HitTestResult.CLIENT)]
        [InlineData(300, 100, HitTestResult.CLIENT)]
        public void TheFrameFindsItsGrabbers(int x, int y, HitTestResult expected)
        {
            Assert.Equal(expected, Logic().WmNcHittest(x, y, 10, new Rectangle(100, 100, 200, 300)));
        }

        /// <summary>
        /// Start from (-50, -50) to (3300, 1200), beyond the screens on every side. Only the edges
        /// named by the drag are clamped to 0, 3200 or 1080; the rest stay where they are.
        /// </summary>
        [Theory]
        [InlineData(DragEdge.Left, 0, -50, 3300, 1200)]
        [InlineData(DragEdge.Right, -50, -50, 3200, 1200)]
        [InlineData(DragEdge.Top, -50, 0, 3300, 1200)]
        [InlineData(DragEdge.Bottom, -50, -50, 3300, 1080)]
        [InlineData(DragEdge.TopLeft, 0, 0, 3300, 1200)]
        [InlineData(DragEdge.TopRight, -50, 0, 3200, 1200)]
        [InlineData(DragEdge.BottomLeft, 0, -50, 3300, 1080)]
        [InlineData(DragEdge.BottomRight, -50, -50, 3200, 1080)]
        public void SizingClampsOnlyTheDraggedEdges(DragEdge edge, int left, int top, int right, int bottom)
        {
            var rect = new RECT { Left = -50, Top = -50, Right = 3300, Bottom = 1200 };

            Logic().WmSizing(edge, ref rect);

            Assert.Equal((left, top, right, bottom), (rect.Left, rect.Top, rect.Right, rect.Bottom));
        }

        /// <summary>
        /// Moving keeps the size and shifts the frame back inside. When it is larger than the
        /// screens, its right and bottom edges go to 3200 and 1080. For example, 3310 wide gives a
        /// left of 3200 − 3310 = −110, and 1110 tall gives a top of −30.
        /// </summary>
        [Theory]
        [InlineData(-100, 50, 200, 250, 0, 50, 300, 250)]
        [InlineData(100, -30, 400, 170, 100, 0, 400, 200)]
        [InlineData(3100, 900, 3300, 1100, 3000, 880, 3200, 1080)]
        [InlineData(-10, -10, 3300, 1100, -110, -30, 3200, 1080)]
        public void MovingShiftsTheFrameBackKeepingItsSize(int l, int t, int r, int b, int left, int top, int right, int bottom)
        {
            var rect = new RECT { Left = l, Top = t, Right = r, Bottom = b };

            Logic().WmMoving(ref rect);

            Assert.Equal((left, top, right, bottom), (rect.Left, rect.Top, rect.Right, rect.Bottom));
        }

        [Fact]
        public void AScreenChangeReachesTheFrameAndTheMonitorList()
        {
            var (rig, _) = Rig();
            // Built before the change, so the result below shows the logic picks up the screens
            // published after it was built.
            var logic = new RegionSelectionWindowLogic(rig.Screens, rig.Events);
            rig.Screens.VirtualScreen.Returns(StreamRig.Primary);
            rig.Screens.AllScreens.Returns(new List<Rectangle> { StreamRig.Primary });
            var rect = new RECT { Left = 2000, Top = 0, Right = 2400, Bottom = 300 };

            rig.Events.GetEvent<ScreenInfoChangedEvent>().Publish();
            logic.WmMoving(ref rect);

            // With only the primary left, the 400-wide frame is shifted back to end at 1920.
            Assert.Equal((1520, 1920), (rect.Left, rect.Right));
            Assert.Single(rig.Screen.ScreenSizesVM.MonitorsScreenSize);
        }

        /// <summary>
        /// Initialized with nothing stored, recording the rectangles sent to the selection window.
        /// </summary>
        private static (StreamRig, List<Rectangle>) Rig()
        {
            // Holds the rectangles sent to the selection window, in the order they were sent.
            var rig = new StreamRig().Initialize();
            var moves = new List<Rectangle>();
            rig.Events.GetEvent<MoveSelectionWindowEvent>().Subscribe(moves.Add);
            return (rig, moves);
        }

        private static RegionSelectionWindowLogic Logic()
        {
            // A fresh rig's screens and a separate aggregator; only the screen bounds matter to
            // these frame checks.
            return new RegionSelectionWindowLogic(new StreamRig().Screens, new Prism.Events.EventAggregator());
        }

        private static string[] Marked(ScreenSizesViewModel sizes)
        {
            // Names of every selected entry across all three lists, so a test can also check that
            // only one entry is marked.
            return sizes.WidescreenSizes.Concat(sizes.SocialMediaScreenSizes).Concat(sizes.MonitorsScreenSize)
                .Where(s => s.IsSelected).Select(s => s.Name).ToArray();
        }
    }
}
