using System;
using DRAVEVIO.DTM500.Library;

namespace LLTHART
{
    /// <summary>
    /// This class is used for Abort sequence events and responsecode
    /// </summary>
    public class AbortSeqEventArgs : EventArgs
    {
        /// <summary>
        /// This variable is used for storing the Response code
        /// </summary>
        private int _responseCode;
        /// <summary>
        /// These two stay null when one of the shorter constructors is used.
        /// </summary>
        private string _seqName;
        private string recordName;
        /// <summary>
        /// This function is used for creating AbortSeqEventArgs object
        /// and assigning Reponse Code
        /// </summary>
        public AbortSeqEventArgs(int respCode)
        {
            // Only the response code is set; SequenceName and RecordName return null.
            _responseCode = respCode;
        }

        public AbortSeqEventArgs(string seqName, string recName, int respCode)
        {
            _seqName = seqName;
            recordName = recName;
            _responseCode = respCode;
        }

        /// <summary>
        /// This function is used for creating AbortSeqEventArgs object
        /// </summary>
        public AbortSeqEventArgs()
        {
        }

        /// <summary>
        /// This property is used for retriving the response value
        /// </summary>
        public int ResponseCode
        {
            get { return _responseCode; }
        }

        public string SequenceName
        {
            get { return _seqName; }
        }

        public string RecordName
        {
            get { return recordName; }
        }
    }

    /// <summary>
    /// This class will update the device manager view country culture according to the device
    /// </summary>
    public class FrameCultureArgsEventArgs : EventArgs
    {
        /// <summary>
        /// This member variable used to assing the country culture for setting in Device Manager view
        /// </summary>
        private int _intCountrycode;
        /// <summary>
        /// set and Get CountryCode
        /// </summary>
        public int Countrycode { get => _intCountrycode; set => _intCountrycode = value; }

        /// <summary>
        /// This function is used for creating FrameCultureArgsEventArgs object
        /// and assigning Country Code
        /// </summary>
        public FrameCultureArgsEventArgs(int countryCode)
        {
            // The code is stored as given; no range or culture check happens here.
            _intCountrycode = countryCode;
        }
    }

    /// <summary>
    /// This class will store the UserLevel
    /// </summary>
    public class UserLevelArgsEventArgs : EventArgs
    {
        /// <summary>
        /// This member variable is used for storing the user level
        /// </summary>
        private SV4USER _objUserLevel;
        /// <summary>
        /// set and Get UserLevel
        /// </summary>
        public SV4USER UserLevel
        {
            // Settable after construction, so handlers that share one instance see each other's
            // changes.
            get => _objUserLevel;
            set => _objUserLevel = value;
        }

        /// <summary>
        /// This function is used for creating UserLevelArgsEventArgs object
        /// and assigning User Level
        /// </summary>
        public UserLevelArgsEventArgs(SV4USER userLevel)
        {
            _objUserLevel = userLevel;
        }
    }

    /// <summary>
    /// This class is used for culture events and country code
    /// </summary>
    public class CultureArgsEventArgs : EventArgs
    {
        /// <summary>
        /// This variable is used for storing the Country code
        /// </summary>
        private readonly int _intCountrycode;

        /// <summary>
        /// This function is used for creating CultureArgsEventArgs object
        /// and assigning Country Code
        /// </summary>
        public CultureArgsEventArgs(int countryCode)
        {
            _intCountrycode = countryCode;
        }

        /// <summary>
        /// This function is used for creating CultureArgsEventArgs object
        /// </summary>
        public CultureArgsEventArgs()
        {
        }

        /// <summary>
        /// This is a method rather than a property, unlike Countrycode in
        /// FrameCultureArgsEventArgs.
        /// </summary>
        public int CountryCode()
        {
            return _intCountrycode;
        }
    }

    /// <summary>
    /// This classe holds the recent value given by the user
    /// </summary>
    public class CustomEventArgs : EventArgs
    {
        /// <summary>
        /// holds the value
        /// </summary>
        private int _intValue;

        /// <summary>
        /// Set by the string constructors; the int constructor leaves it null.
        /// </summary>
        private string _strObject;

        /// <summary>
        /// Holds the gui name
        /// </summary>
        private string _strGui;

        private string _strSequenceName;
        /// <summary>
        /// Gets or sets the gui name
        /// </summary>
        public string GUI
        {
            get { return _strGui; }
            set { _strGui = value; }
        }

        public string Object
        {
            get { return _strObject; }
            set { _strObject = value; }
        }
        /// <summary>
        /// Gets or sets the int value
        /// </summary>
        public int GetValue
        {
            get { return _intValue; }
            set { _intValue = value; }
        }

        /// <summary>
        /// Constructor is used to assign the values
        /// </summary>
        /// <param name="value"></param>
        public CustomEventArgs(int value)
        {
            // Only the value is set; GUI, Object and GetSequenceName stay null until assigned.
            _intValue = value;
        }

        public CustomEventArgs(string value)
        {
            _strObject = value;
        }

        public CustomEventArgs(string value, string strGui)
        {
            _strObject = value;
            _strGui = strGui;
        }

        /// <summary>
        /// Constructor is used to assign the values
        /// </summary>
        public CustomEventArgs()
        {
        }

        /// <summary>
        /// No constructor sets this, so it is null unless assigned after construction.
        /// </summary>
        public string GetSequenceName
        {
            get { return _strSequenceName; }
            set { _strSequenceName = value; }
        }
    }

    /// <summary>
    /// This class is used for Units Change
    /// </summary>
    public class UnitsChangeEventArgs : EventArgs
    {
        /// <summary>
        /// This variable is used for storing the object name
        /// </summary>
        private string _strAffectedObjectName;

        /// <summary>
        /// This function is used for creating UnitsChangeEventArgs object
        /// and assigning Affected Object Name
        /// </summary>
        public UnitsChangeEventArgs(string affectedObjectName)
        {
            // Goes through the property, which holds no extra logic, so the value is stored
            // unchanged, null included.
            AffectedObjectName = affectedObjectName;
        }

        /// <summary>
        /// This function is used for creating UnitsChangeEventArgs object
        /// </summary>
        public UnitsChangeEventArgs()
        {
        }

        /// <summary>
        /// This property is used for retriving the affected object name
        /// </summary>
        public string AffectedObjectName
        {
            get => _strAffectedObjectName;
            set => _strAffectedObjectName = value;
        }
    }

    /// <summary>
    /// Carries the new linearization classification as a raw int; the parameterless constructor
    /// leaves it at 0.
    /// </summary>
    public class LinClassificationEventArgs : EventArgs
    {
        private int _intCurrLinClassification;

        public LinClassificationEventArgs(int currLinClassification)
        {
            CurrentLinClassification = currLinClassification;
        }

        public LinClassificationEventArgs()
        {
        }

        public int CurrentLinClassification
        {
            get => _intCurrLinClassification;
            set => _intCurrLinClassification = value;
        }
    }
}
