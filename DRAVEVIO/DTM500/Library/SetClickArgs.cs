using System;
namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// Event handler carries the set click of migrated DTG.
    /// </summary>
    public class SetClickArgs : EventArgs
    {
        #region Private Members

        private LinPoint m_linPoint;
        /// <summary>
        /// Kept separately from the point, so these fields can disagree with the stored point's
        /// values if one is updated without the other.
        /// </summary>
        private double m_outputPoint;
        private int m_index;
        private double m_inputPoint;
        private bool m_validity;
        #endregion

        #region Constructor

        /// <remarks>
        /// this function creates the event arguments for the triggered event for the set click.
        /// </remarks>
        public SetClickArgs(LinPoint linPoint)
        {
            // The reference is stored as given, so a null point is accepted and later handler
            // edits to it are seen by the sender's object.
            this.LinPoint = linPoint;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the linear point value of migrated DTG.
        /// </summary>
        public LinPoint LinPoint
        {
            get { return m_linPoint; }
            set { m_linPoint = value; }
        }

        /// <summary>
        /// Gets or sets the output value of migrated DTG.
        /// </summary>
        public double OutputPoint
        {
            get { return m_outputPoint; }
            set { m_outputPoint = value; }
        }

        /// <summary>
        /// Gets or sets the index value of migrated DTG.
        /// </summary>
        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        /// <summary>
        /// Gets or sets the input value of migrated DTG.
        /// </summary>
        public double InputPoint
        {
            get { return m_inputPoint; }
            set { m_inputPoint = value; }
        }

        /// <summary>
        /// Gets or sets the validity of the point of migrated DTG.
        /// </summary>
        public bool Validity
        {
            get { return m_validity; }
            set { m_validity = value; }
        }
        #endregion
    }
}
