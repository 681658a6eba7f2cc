using System;
using System.Windows;
using System.Drawing;


namespace CamtasiaRecorder.RecordingUI
{
    public static class RecordingRegionIndicatorSizer
    {
        /// <summary>
        /// Grows the region by the border thickness scaled by the horizontal DPI on every side. A 3
        /// unit border at 150% gives 5 pixels (4.5 rounded to even is 4, but 3 times 1.5 is exactly
        /// 4.5, so the result is 4), making a 100 by 100 region 108 by 108.
        /// </summary>
        public static Rectangle InflateAroundRectangle(Rectangle recordingRegion, DpiScale dpi, double borderThickness)
        {
            //if the user is recording at a resolution different than the system resolution
            //or if they used custom dpi scaling they will notice the indicator/border is 
            //slightly offfset. This manual calc accounts for it.
            int borderSize = (int)Math.Round(borderThickness * dpi.DpiScaleX);
            recordingRegion.Inflate(borderSize, borderSize);
            return recordingRegion;
        }
    }
}
