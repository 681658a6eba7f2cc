// Stand-in for the region selection library: window picking, which the stand-in leaves out.
namespace Selection
{
    /// <summary>
    /// Would find the window under the cursor. The stand-in picks dragged regions only, so it
    /// looks up no windows and every result's WindowHandle is IntPtr.Zero.
    /// </summary>
    public class WindowFinder
    {
    }
}
