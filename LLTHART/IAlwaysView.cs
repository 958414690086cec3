using System;
using System.Globalization;
using System.Runtime.InteropServices;
using DRAVEVIO.DTM500.Library;

namespace LLTHART
{
    /// <summary>
    /// Always view. Communication interface with the Always View.
    /// </summary>
    [ComVisible(false)]
    public interface IAlwaysView
    {
        /// <summary>
        /// Starts a sequence using the sequence queue. Unlike StartSequence, this one has no force
        /// flag and returns the start result as GeneralCodes.
        /// </summary>
        DRAVEVIO.DTM500.Library.GeneralCodes StartSequenceUsingQueue(string sequenceName);
        /// <summary>
        /// Tells the frame that the item list changed, if a change is pending.
        /// </summary>
        void CallFDTItemListChanged();
        /// <summary>
        /// Gets a Menu (dialog item) from the resources.
        /// </summary>
        /// <param name="menuIdentifier">
        /// [in] The identifier (name) of the menu given in the control file which is the same as in the resource file.
        /// </param>
        /// <returns>The IDlgMenu.</returns>
        DRAVEVIO.DTM500.Library.DTGMenu GetMenu(string menuIdentifier);
        /// <summary>
        /// Loads an icon from the resources.
        /// </summary>
        /// <param name="resourceId">[in] The identifier of the icon given in the
        /// resource file.</param>
        /// <returns>The icon.</returns>
        object LoadResIcon(string resourceId);
        /// <summary>
        /// Loads an image from the resources.
        /// </summary>
        /// <param name="resourceId"> [in] The identifier of the image given in the
        /// resource file.</param>
        /// <returns>The image.</returns>
        object LoadResImage(string resourceId);
        /// <summary>
        /// Loads a string from the resources.
        /// </summary>
        /// <param name="resourceName">[in] The identifier of the string given in the
        /// resource file.</param>
        /// <returns>The resource string.</returns>
        string LoadResString(string resourceName);
        /// <summary>
        /// Gets the country code.
        /// </summary>
        int GetCountryCode { get;}
        /// <summary>
        /// Gets a value indicating whether or not this instance is connected.
        /// </summary>
        bool IsConnected {get;}
        /// <summary>
        /// Determines whether communication is set.
        /// </summary>
        /// <returns>
        /// true if communication is set; otherwise, false.
        /// </returns>
        bool IsCommunicationSet();
        /// <summary>
        /// Gets or sets a value indicating whether calibration is active.
        /// </summary>
        bool IsCalibrationActive { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether simulation is active.
        /// </summary>
        bool IsSimulationActive { get; set; }
        /// <summary>
        /// Start SequenceStart sequence.
        /// </summary>
        /// <param name="sequenceName">
        /// [in] Sequence name (Identifier)
        /// </param>
        /// <param name="force">
        /// [in] True: Always start sequence, even if another sequence is active,
        ///            False: classical SequenceStart
        /// </param>
        /// <returns>
        /// ok                         :start successfull\n
        /// sequencestarted            :start successfull after a new connection to
        ///                 the device was established\n
        /// sequencebusy                :start failed, other sequence is active\n
        /// Nocommunication                :start failed, device is not connected\n
        /// 
        /// Nosequencemanager            :No Sequence Manager Available\n
        /// 
        /// genericerror :start failed, device returned an error\n
        /// fatalerror                     :start failed, fatal error\n
        /// notimplemented                :start failed, not implemented\n
        /// </returns>
        DRAVEVIO.DTM500.Library.GeneralCodes StartSequence(string sequenceName, bool force);
        /// <summary>
        /// Gets the get DTG dialogs.
        /// </summary>
        /// <value>The get DTG dialogs.</value>
        DRAVEVIO.DTM500.Library.IDlg GetDtgDlg { get; }

 
        /// <summary>
        /// This will be connected to the internal frame event called OnCultureChanged of the type <see cref="System.EventHandler"/>
        /// </summary>
        event System.EventHandler<CultureArgsEventArgs> OnCultureChanged;
        /// <summary>
        /// This will be connected to the internal Integrator event called OnDataRead of the type <see cref="System.EventHandler"/>
        /// </summary>
        event EventHandler<CustomEventArgs> OnDataRead;
        /// <summary>
        /// Gets or sets a value indicating whether communication is active.
        /// </summary>
        /// <value>
        /// <c>true</c> if communication is active; otherwise, <c>false</c>.
        /// </value>
        bool CommunicationActive { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is temp sensor visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is temp sensor visible; otherwise, <c>false</c>.
        /// </value>
        bool TempSensorVisible { get; set; }
        /// <summary>
        /// This will be connected to the internal Integrator event called OnAbortSequence of the type <see cref="System.EventHandler"/>
        /// </summary>
        event EventHandler<AbortSeqEventArgs> OnAbortSequence;
        /// <summary>
        /// This will be connected to the internal Integrator event called OnParameterizeUploadCompleted  of the type <see cref="System.EventHandler"/>
        /// </summary>
        event EventHandler<EventArgs> OnParameterizeUploadCompleted;
        /// <summary>
        /// This will be connected to the internal Integrator event called OnReadLinPoints of the type <see cref="System.EventHandler"/>
        /// </summary>
        event EventHandler<EventArgs> OnReadLinPoints;
        /// <summary>
        /// This will be connected to the internal frame event called OnDiagnosisReadSequenceComplete of the type <see cref="CustomEventArgs"/>
        /// </summary>
        event EventHandler<CustomEventArgs> OnDiagnosisReadSequenceComplete;

        /// <summary>
        /// This will be connected to the internal frame event called OnSimulationReadSequenceComplete of the type <see cref="CustomEventArgs"/>
        /// </summary>
        event EventHandler<CustomEventArgs> OnSimulationReadSequenceComplete;

        /// <summary>
        /// This will be connected to the internal frame event called OnServiceLevelUploadReadSequenceComplete of the type <see cref="CustomEventArgs"/>
        /// </summary>
        event EventHandler<CustomEventArgs> OnServiceLevelUploadReadSequenceComplete;

        /// <summary>
        /// device setup commit message handler
        /// </summary>
        event EventHandler<EventArgs> DeviceSetupCommit;
        /// <summary>
        /// This will be connected to the internal Integrator event called OnLinClassificationChanged of the type <see cref="LinClassificationEventArgs"/>
        /// </summary>
        event EventHandler<LinClassificationEventArgs> OnLinClassificationChanged;
    
        /// <summary>
        /// Gets the User level.
        /// </summary>
        /// <value>
        /// <c>true</c> User level of the device.
        /// </value>
        SV4USER UserLevel { get; }
        /// <summary>
        /// Gets a value indicating whether [get FDT lock status].
        /// </summary>
        bool GetFdtLockStatus { get; }
        /// <summary>
        /// FDT lock status message handler
        /// </summary>
        event EventHandler<CustomEventArgs> FdtLockStatus ;

        /// <summary>
        /// Gets the current frame culture.
        /// </summary>
        /// <value>
        /// The current frame culture.
        /// </value>
        CultureInfo CurrentFrameCulture {get;}
        /// <summary>
        /// Gets the response codes reader.
        /// </summary>
        /// <value>
        /// The response codes reader.
        /// </value>
        ResponseCodesReader ResCodeReader { get; }
        /// <summary>
        /// Gets or sets a value indicating whether the parameterize download is finished.
        /// </summary>
        /// <value>
        /// <c>true</c> if the parameterize download is finished; otherwise, <c>false</c>.
        /// </value>
        bool ParameterizeDownloadFinish { get; set;}
        /// <summary>
        /// Device write complete message handler
        /// </summary>
        event EventHandler<CustomEventArgs> SeqComplete;
        /// <summary>
        /// Gets or sets a value indicating whether simulation is not allowed.
        /// </summary>
        bool SimNotAllowed { get; set; }
        /// <summary>
        /// Provides access to the Item Manager
        /// </summary>
        IAppletItemManager GetIAppletItemManager { get; }
        /// <summary>
        /// Gets or sets a value indicating whether changes are discarded.
        /// </summary>
        bool DiscardChanges { get; set; }
        /// <summary>
        /// Manufacture Device Type property
        /// </summary>
        int DEVICE_MFR_TYPE { get; set; }
        /// <summary>
        /// self test message handler
        /// </summary>
        event EventHandler<CustomEventArgs> OnSelfTestSequenceComplete;
        /// <summary>
        /// This will be connected to the internal frame event called OnCalibrationReadSequence of the type <see cref="CustomEventArgs"/>
        /// </summary>
        event EventHandler<CustomEventArgs> OnCalibrationReadSequenceComplete;
        /// <summary>
        /// This will be connected to the internal frame event called OnValuesUpdatedAfterUnitIsChanged of the type <see cref="UnitsChangeEventArgs"/>
        /// </summary>
        event EventHandler<UnitsChangeEventArgs> OnValuesUpdatedAfterUnitIsChanged;
        /// <summary>
        /// Gets or sets the classification type.
        /// </summary>
        int ClassificationType { get; set; }
        /// <summary>
        /// This will be connected to the internal Integrator event called OnClassificationChanged of the type <see cref="System.EventHandler"/>
        /// </summary>
        event EventHandler<EventArgs> OnClassificationChanged;
        /// <summary>
        /// This will be connected to the internal Integrator event called OnLinPointsRead of the type <see cref="System.EventHandler"/>
        /// </summary>
        event EventHandler<EventArgs> OnLinPointsRead;
        /// <summary>
        /// Gets or sets the type of the access.
        /// </summary>
        /// <value>
        /// The type of the access.
        /// </value>
        int AccessType { get; set; }
        /// <summary>
        /// This will be connected to the internal Integrator event called OnHartAccessLevelChanged of the type <see cref="System.EventHandler"/>
        /// </summary>
        event EventHandler<EventArgs> OnHartAccessLevelChanged;
        /// <summary>
        /// Gets or sets a value indicating whether [mapper pv update].
        /// </summary>
        /// <value>
        /// <c>true</c> if [mapper pv update]; otherwise, <c>false</c>.
        /// </value>
        bool MapperPvUpdate { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [mapper pv level unit update].
        /// </summary>
        /// <value>
        /// <c>true</c> if [mapper pv level unit update]; otherwise, <c>false</c>.
        /// </value>
        bool MapperPvLevelUnitUpdate { get; set; }
        /// <summary>
        /// Gets or sets the level value.
        /// </summary>
        /// <value>
        /// The level value.
        /// </value>
        float LevelValue { get; set; }
        /// <summary>
        /// Gets or sets the name of the object temperature.
        /// </summary>
        /// <value>
        /// The name of the object temperature.
        /// </value>
        string ObjectNameTemperature { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [temperature visible].
        /// </summary>
        /// <value>
        /// <c>true</c> if [temperature visible]; otherwise, <c>false</c>.
        /// </value>
        bool TemperatureVisible { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is read seq active.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is read seq active; otherwise, <c>false</c>.
        /// </value>
        bool IsReadSeqActive { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is firmware _01_00_03_ plus.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is firmware _01_00_03_ plus; otherwise, <c>false</c>.
        /// </value>
        bool IsFirmware_01_00_03_Plus { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is data import.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is data import; otherwise, <c>false</c>.
        /// </value>
        bool IsDataImport { get; set; }

    }
    /// <summary>
    /// Sensor type for HART devices
    /// </summary>
    public enum LinClassification
    {
        /// <summary>
        /// The classification values are HART-style codes (69 level, 68 volume) rather than
        /// ordinals, so stored values should be cast directly.
        /// </summary>
        Level=69,
        Volume=68
    }
}
