namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// The edge being dragged, as WM_SIZING passes it in wParam; the values are Win32's.
    /// </summary>
    public enum DragEdge
    {
        Left = 1,
        Right = 2,
        Top = 3,
        TopLeft = 4,
        TopRight = 5,
        Bottom = 6,
        BottomLeft = 7,
        BottomRight = 8
    }
}
