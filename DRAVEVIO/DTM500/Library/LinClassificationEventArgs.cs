using System;

namespace DRAVEVIO.DTM500.Library
{
	/// <summary>
	/// Implementation class for the LinClassificationChanged event.
	/// </summary>
	public class LinClassificationEventArgs: System.EventArgs
    {
        /// <summary>
        /// Holds 0 when the default constructor is used, and 0 is not a member of
        /// OutputLinClassification.
        /// </summary>
        private int LinClassification;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public LinClassificationEventArgs()
		{
		}

        /// <summary>
        /// Change (from null) or update the current linearization classification
        /// </summary>
        /// <param name="currLinClassification">Current linearization output classification</param>
        public LinClassificationEventArgs(int currLinClassification)
        {
            // Stored as a plain int, with no check that it is an OutputLinClassification value.
            CurrentLinClassification = currLinClassification;
        }
        
        /// <summary>
        /// LIN ouput classification
        /// </summary>
        public int CurrentLinClassification
        {
            get { return LinClassification; }
            set { LinClassification = value; }
        }
    }
}
