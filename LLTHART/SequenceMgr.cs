using System;
using DRAVEVIO.DTM500.Library;

namespace LLTHART
{
    /// <summary>
    /// This class handles the states for read, write and linearize sequences.
    /// </summary>
    internal sealed class SequenceMgr
    {
        /// <summary>
        /// Represents the Sequence manager object
        /// </summary>
        private DTGSequenceManager _objSeqMgr;
        /// <summary>
        /// DTg sequence object.
        /// </summary>
        private DTGSequence _objParameterizeDownload;
        /// <summary>
        /// Denotes the current write sequence
        /// </summary>
        private DTGSequence _currWriteSequence;
        /// <summary>
        /// Denotes whether the write sequence is active or not.
        /// </summary>
        private bool _blnWriteActive;
        /// <summary>
        /// Denotes whether the read sequence is active or not.
        /// </summary>
        private bool _blnReadActive;
        /// <summary>
        /// Denotes whether the adjust sequence is active or not.
        /// </summary>
        private bool _blnAdjustActive;
        /// <summary>
        /// Denotes whether the adjust is complete or not.
        /// </summary>
        private bool _blnAdjustComplete;
        /// <summary>
        /// FDT manager call back used for Firmware download.
        /// </summary>
        public event EventHandler<CustomEventArgs> OnFdtManagerCallback;

        /// <summary>
        /// Set when the parameterize download passes through ActiveWrite, so that a Complete which
        /// follows an actual write can be told apart from one that did not write anything.
        /// </summary>
        private bool _activeWriteStateExecuted = false;
        /// <summary>
        /// Denotes the component name.
        /// </summary>
        private readonly string _strComponentName = "Start Always View - Sequence Manager";

        /// <summary>
        /// Both the handler traces and the write handler's catch block log through this shared
        /// debugger instance.
        /// </summary>
        private readonly DTGDebuggerHelper _objDebugger = DTGDebuggerHelper.GetInstance;
        /// <summary>
        /// Holds the read sequence resolved from Helper.CurrentSequenceName, so the second Complete
        /// after Adjust can still check its identifier once the name has been cleared.
        /// </summary>
        private DTGSequence _currentReadSeq;
        /// <summary>
        /// Constructor for SequenceMgr for LLT
        /// </summary>
        public SequenceMgr(DTGSequenceManager seqMgr)
        {
            // The sequence manager is held here and never null-checked afterwards, so the handlers
            // assume a non-null manager was passed in.
            _objSeqMgr = seqMgr;
        }

        /// <summary>
        /// This function handles the states for the write sequence.
        /// </summary>
        private void ObjDownloadSeqSequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            // Any exception is caught and logged, and the sequence is still pushed to Run so that
            // a failing step does not stall the download.
            try
            {
                // The state callback can arrive while no download sequence is held; in that case
                // it is ignored.
                if (null == _objParameterizeDownload)
                    return;

                switch (e.SeqState)
                {
                    // Ready is answered with Run here, so the common Run call below skips it.
                    case Sequence.Ready:
                        _objParameterizeDownload.DOAction(Sequence.Run);
                        break;
                    case Sequence.ActiveWrite:
                        _activeWriteStateExecuted = true;
                        break;
                    case Sequence.Complete:
                        // The upload is started only after a download that actually reached
                        // ActiveWrite, and the flag is cleared so that one download triggers
                        // exactly one upload.
                        if (_activeWriteStateExecuted)
                        {
                            _activeWriteStateExecuted = false;
                            // Passing force=true starts the upload even if another sequence is
                            // active, which refreshes the parameters after the write.
                            Helper.AlwaysView.StartSequence(Constants.SequenceParamUpload, true);
                        }
                        break;
                    default:
                        break;
                }

                // Every state except Complete and Ready advances the sequence, including states
                // the switch ignores.
                if (e.SeqState != Sequence.Complete && e.SeqState != Sequence.Ready)
                    _objParameterizeDownload.DOAction(Sequence.Run);
            }
            catch (Exception ex)
            {
                _objDebugger.DTGTraceMessage(_strComponentName, Severity.Error, "Exception:" + ex.Message);
                _objDebugger.DTGTraceMessage(_strComponentName, Severity.Error, "Stack Trace :" + ex.StackTrace);
                // This repeats the advance-on-non-Complete rule so that an exception thrown
                // mid-step still moves the sequence on; the null check covers a failure before the
                // field was set.
                if (e.SeqState != Sequence.Complete && null != _objParameterizeDownload)
                    _objParameterizeDownload.DOAction(Sequence.Run);
            }
        }

        /// <summary>
        /// This function handles the states for the read sequence.
        /// </summary>
        private void OnReadSequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            // A read produces two Complete events: the first runs Adjust, and the second, flagged
            // by _blnAdjustComplete, raises the callback for the parameter upload.
            switch (e.SeqState)
            {
                case Sequence.ActiveRead:
                    _blnReadActive = true;
                    break;

                case Sequence.Complete:
                    // _blnAdjustActive guards against re-entry in case Adjust raises another
                    // Complete while it is still running.
                    if (_blnReadActive && !_blnAdjustActive)
                    {
                        _blnReadActive = false;
                        _blnAdjustComplete = true;

                        _blnAdjustActive = true;
                        DebugTrace.LogError(_strComponentName, "Sequence state ready for:" + Helper.CurrentSequenceName);
                        // This lookup has to run before CurrentSequenceName is cleared below;
                        // afterwards the name is empty and the lookup would not find this
                        // sequence.
                        _currentReadSeq = _objSeqMgr.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                        if (null != _currentReadSeq)
                            _currentReadSeq.Adjust();

                        Helper.CurrentSequenceName = string.Empty;
                        _blnAdjustActive = false;
                    }
                    else if (_blnAdjustComplete)
                    {
                        _blnAdjustComplete = false;
                        // If the earlier lookup found nothing, the second Complete ends here
                        // without raising the callback.
                        if (null == _currentReadSeq)
                            return;

                        // Only the parameterize upload raises the FDT manager callback, and only
                        // when a subscriber exists.
                        if (_currentReadSeq.Identifier == Constants.SequenceParamUpload && null != OnFdtManagerCallback)
                        {
                            OnFdtManagerCallback(this, new CustomEventArgs());
                        }
                    }

                    break;
            }
            
            // On non-Complete states the sequence is looked up again by the current name, so a
            // name that has been cleared or changed stops it from advancing.
            if (e.SeqState != Sequence.Complete)
            {
                _currentReadSeq = _objSeqMgr.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                if (null != _currentReadSeq)
                    _currentReadSeq.DOAction(Sequence.Run);
            }
        }

        /// <summary>
        /// This function handles the states for the write sequence.
        /// </summary>
        private void OnWriteSequenceStateChanged(object sender, SequenceStateEventArgs e)
        {
            try
            {
                switch (e.SeqState)
                {
                    // Both ActiveWrite and ActiveRead count as activity, because a write sequence
                    // may also read back; a later Complete is acted on only if one of them was
                    // seen.
                    case Sequence.ActiveWrite:
                    case Sequence.ActiveRead:
                        _blnWriteActive = true;
                        break;

                    case Sequence.Complete:
                        // A Complete without any prior activity is ignored, and the current name
                        // is left untouched.
                        if (!_blnWriteActive)
                            return;

                        _blnWriteActive = false;
                        DebugTrace.LogError(_strComponentName, "Sequence state ready for:" + Helper.CurrentSequenceName);
                        // The lookup happens before the name is cleared, for the same reason as in
                        // the read handler.
                        _currWriteSequence = _objSeqMgr.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                        Helper.CurrentSequenceName = string.Empty;
                        if (null == _currWriteSequence)
                            return;

                        break;

                    default:
                        // This check always holds in the default branch, since Complete has its
                        // own case; non-active, non-Complete states advance the sequence.
                        if (e.SeqState != Sequence.Complete)
                        {
                            _currWriteSequence = _objSeqMgr.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                            if (null != _currWriteSequence)
                                _currWriteSequence.DOAction(Sequence.Run);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                //Log the error
                DTGDebuggerHelper.GetInstance.DTGDebugMessage("SequenceManager:OnWriteSequenceStateChanged:", Severity.Failure, ex.Message);
                // A failed step is still pushed to Run unless the sequence is already Complete.
                if (e.SeqState != Sequence.Complete)
                {
                    _currWriteSequence = _objSeqMgr.GetSequenceByIdentifier(Helper.CurrentSequenceName);
                    if (null != _currWriteSequence)
                        _currWriteSequence.DOAction(Sequence.Run);
                }
            }
        }
    }
}
