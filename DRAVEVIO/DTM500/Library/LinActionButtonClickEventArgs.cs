using System;
using System.Windows.Forms;
namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// Event handler carries the linearisation action of migrated DTG.
    /// </summary>
    public class LinActionButtonClickEventArgs : EventArgs
    {
        #region Private Members

        private double m_linAction;

        #endregion

        #region Constructor

        /// <remarks>
        /// this function creates the event arguments for the triggered event for the linearisation action.
        /// </remarks>
        public LinActionButtonClickEventArgs(double linAction)
        {
            // Goes through the property setter, so the getter returns exactly the value passed in.
            LinAction = linAction;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the linearisation action of migrated DTG.
        /// </summary>
        public Double LinAction
        {
            get { return m_linAction; }
            set { m_linAction = value; }
        }

        #endregion
    }
}
