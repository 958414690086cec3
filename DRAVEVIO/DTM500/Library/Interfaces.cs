using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.DTM500.Library
{
    /// <summary>
    /// Called once when an upload or download that the applet runs has ended.
    /// </summary>
    public delegate void UploadDownloadCompletionCallBack(bool success);

    /// <summary>
    /// A view registered at the applet item manager. The manager calls NotifyChanged for every
    /// change of an item the view registered.
    /// </summary>
    public interface IView
    {
        ViewResult Destroy();
        ViewResult Hide();
        ViewResult NotifyChanged(int lAppletItemHandle, bool bShadowValue, int lStateInfo, int lUserlong);
        ViewResult SetAppletItemManagRef(int lViewHandle, IAppletItemManager clsAppletItemManager);
        ViewResult Show();
    }

    /// <summary>
    /// Resource access of a view, used by the controls it hosts.
    /// </summary>
    public interface IResource
    {
        Icon GetIconFromResource(string resourceId);
        Image GetImageFromResource(string resourceId);
        string GetTextFromResource(string resourceId);
        bool IsLaunchedfromMDI { set; }
        void PerformAuditTrailVariableEvent(string parameterName, string changedFrom, string changedTo);
        void UpdateParameterDataState(string objectName, DataState parameterState);
        void IsLaunchedFromEasySetUp();
        void NextClickedinEasySetup(ref int nextControlIndex, ref bool isLastControl, ref bool isError);
    }

    /// <summary>
    /// Register and unregister contract of the DTG controls.
    /// </summary>
    public interface IRegUnregister
    {
        bool CommitParameterChange();
        DataState ControlDataChanged();
        bool DiscardParameterChange();
        bool RefreshResourceString();
        GeneralCodes Register(IAppletItemManager clsAppletItemManager, IResource Parent);
        GeneralCodes UnRegister();
    }

    /// <summary>
    /// What the frame asks of the view that runs for the whole device session.
    /// </summary>
    public interface IDTMStartAlwaysCallback
    {
        bool CompareOnlineDiagnosisDataset(ref DatasetComparisonStatusFlag status, ref StatusInformation[] statusInfo);
        bool FetchDatasetforDiagnosisComparison(ref DatasetItem[] Dataset);
        bool FetchDatasetforSingleDataAccess(ref DatasetItem[] Dataset, SingleDataAccessType Type);
        bool GetOnlineDeviceStatus(ref DeviceStatusFlag Status, ref StatusInformation[] StatusInfo);
        bool Initialize(IFDTManagerCallback fDTManagerCallback);
        bool VerifyDataset();
        bool VerifyDatasetandUpdateforSingleDataAccess(ref DatasetItem[] Dataset, ref StatusInformation[] StatusInfo, SingleDataAccessType Type);
    }

    /// <summary>
    /// Upload and download that the applet runs on behalf of the frame.
    /// </summary>
    public interface IUploadDownloadHandlingByDriver
    {
        UploadDownloadCompletionCallBack _callback { get; set; }
        GeneralCodes Do(OnlineParameterizeRequest fdtRequest, UploadDownloadCompletionCallBack callBack, IFrameProgress progress);
        IDictionary<OnlineParameterizeRequest, OnlineParameterizeResponsibilities> GetUploadDownloadResponsibilities { get; }
    }

    /// <summary>
    /// The item store of the frame: named items with a handle, a current and a device-side
    /// (shadow) value, and the views registered on them.
    /// </summary>
    public interface IAppletItemManager
    {
        GeneralCodes fncRegisterView(IView view);
        GeneralCodes fncUnRegisterView(IView view);
        GeneralCodes fncRegisterViewAtAppletItem(string itemName, bool shadow, int viewHandle, ref int itemHandle, int userData, short flags);
        int fncUnRegisterViewAtAppletItem(int viewHandle, int itemHandle, bool shadow);
        GeneralCodes GetItemHandle(string itemName, out int itemHandle);
        GeneralCodes GetUIntValue(int itemHandle, ref int value);
        GeneralCodes GetUInt(int itemHandle, ref int value, bool shadow);
        GeneralCodes GetFloat(int itemHandle, ref float value, bool shadow);
        GeneralCodes GetFloatValue(int itemHandle, ref float value);
        GeneralCodes fncGetAsString(int itemHandle, ref string value, bool shadow);
        GeneralCodes fncGetAsStringOldValue(int itemHandle, ref string value);
        GeneralCodes fncGetBooleanValue(int itemHandle, ref bool value);
        GeneralCodes fncGetHartDate(int itemHandle, ref int[] value, bool shadow);
        GeneralCodes fncPutValueAsString(int itemHandle, string value);
        GeneralCodes fncPutBooleanValue(int itemHandle, bool value);
        GeneralCodes fncPutFloatValue(int itemHandle, float value);
        GeneralCodes fncPutUIntValue(int itemHandle, double value);
        GeneralCodes fncPutStringValue(int itemHandle, string value);
        GeneralCodes fncSaveParameterToDataBase(int itemHandle);
        GeneralCodes fncReadPage(IView view);
        GeneralCodes fncWritePage(IView view);
        ISequence GetISequenceInstance { get; }
        IDDManager DDManagInst { get; }
    }

    /// <summary>
    /// Edits the record list of a sequence at run time.
    /// </summary>
    public interface ISequence
    {
        void RemoveRecordsOfSequence(string sequenceName, List<string> records);
        void AddRecordsToSequence(string sequenceName, List<string> records, SequenceType type);
        void GetAllRecordsOfSequence(string sequenceName, out List<string> records);
    }

    /// <summary>
    /// The device description driver.
    /// </summary>
    public interface IDDManager
    {
        void GetObserveObjects(out List<ObserveObjects> observeObjects);
    }

    /// <summary>
    /// The HART device as the framework reaches it: executes one command on the named items. A
    /// read fills the values, a write takes them. The answer is [command, response code, status].
    /// </summary>
    public interface IHartDevice
    {
        int[] Execute(int command, bool write, IDictionary<string, object> values);
    }

    /// <summary>
    /// The frame's side of the always-running view.
    /// </summary>
    public interface IFDTManagerCallback
    {
        void OnItemListChanged(ItemListtype listType);
        bool NormalSequenceRequest(string requestId, string sequenceName);
        void ReleaseStartAlwaysViewRef();
    }

    public interface IDlg
    {
        IAppletItemManager AppletItemMngRef { set; }
        string GetInstallationRoot { get; }
        DialogResult DTGMessageBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, int options, string caption, string helpFile, int helpId);
        void CleanUp();
    }

    public interface IResourceServer
    {
        void SetCulture(string cultureName);
        void SetCulture(int lcid);
        object GetIconFromFile(string resourceId, string resourceNameSpace);
        object GetImageFromFile(string resourceId, string resourceNameSpace);
        string GetStringFromFile(string resourceId, string resourceNameSpace);
        string GetString(string resourceId);
    }

    /// <summary>
    /// Progress display of the frame.
    /// </summary>
    public interface IFrameProgress
    {
    }
}

namespace DTGInterfaces
{
}
