/*
 * Holds one X/Y value pair with per-axis issue flags, tooltip text and a status flag, as internal
 * fields that code in the same assembly reads and sets directly.
 */
using System;

namespace DRAVEVIO.DTM500.Library
{
    public class GridDataPoint
    {
        #region Variables
        internal double    DblValueX       = 0.0;
        internal double    DblValueY       = 0.0;
        internal bool      BlnXValueIssue  = false;
        internal bool      BlnYValueIssue  = false;
        internal string    StrTooltipX     = System.String.Empty;
        internal string    StrTooltipY     = System.String.Empty;
        internal bool      PointStatus     = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Sets only the coordinates; the flags and tooltips keep their false or empty defaults.
        /// </summary>
        public GridDataPoint(double xValue, double yValue)
        {
            DblValueX = xValue;
            DblValueY = yValue;
        }
        #endregion
    }
}
