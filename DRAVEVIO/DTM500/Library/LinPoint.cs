using System;
namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// LinPoint class
    /// </summary>
    public class LinPoint
    {
        private bool _validPt;
        private double _inPoint;
        private double _outPoint;
        private int _index;
        private int _mode;

        #region Public Properties


        /// <summary>
        /// Gets or sets the validPt.
        /// </summary>
        /// <value>
        /// The validPt.
        /// </value>
        public bool ValidPt
        {
            get
            {
                return _validPt;
            }
            set
            {
                _validPt = value;
            }
        }

        /// <summary>
        /// Gets or sets the InPoint.
        /// </summary>
        /// <value>
        /// The InPoint.
        /// </value>
        public double InPoint
        {
            get
            {
                return _inPoint;
            }
            set
            {
                _inPoint = value;
            }
        }

        /// <summary>
        /// Gets or sets the OutPoint.
        /// </summary>
        /// <value>
        /// The OutPoint.
        /// </value>
        public double OutPoint
        {
            get
            {
                return _outPoint;
            }
            set
            {
                _outPoint = value;
            }
        }

        /// <summary>
        /// Gets or sets the Index.
        /// </summary>
        /// <value>
        /// The Index.
        /// </value>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                // Any int is accepted, including negatives; no range against the curve length is
                // checked here.
                _index = value;
            }
        }

        /// <summary>
        /// Gets or sets the Mode.
        /// </summary>
        /// <value>
        /// The Mode.
        /// </value>
        public int Mode
        {
            get
            {
                return _mode;
            }

            set
            {
                // Any int is accepted; no set of allowed modes is enforced in this class.
                _mode = value;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// All fields keep their defaults: false, 0.0, 0.0, 0 and 0, so a new point reads as
        /// invalid until ValidPt is set.
        /// </summary>
        public LinPoint()
        {

        }
        #endregion
    }
}
