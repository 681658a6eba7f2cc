namespace CamtasiaRecorder.Screen
{
    /// <summary>
    /// The answers to WM_NCHITTEST that the selection window gives; the values are Win32's, since
    /// they are returned to the system as they are.
    /// </summary>
    public enum HitTestResult
    {
        CLIENT = 1,
        LEFT = 10,
        RIGHT = 11,
        TOP = 12,
        TOPLEFT = 13,
        TOPRIGHT = 14,
        BOTTOM = 15,
        BOTTOMLEFT = 16,
        BOTTOMRIGHT = 17
    }
}
