// Stand-in for the Honeywell scan engine SDK (HSM.Embedded.Decoding, HSM.Embedded.Hardware.Sound):
// only the members the program calls. A DecodeComponent is attached to the scan engine while a
// DecodeEvent handler is on it; each scan (a line on standard input, see ScanInput) raises DecodeEvent
// with ResultCode 0 (every success name of the SDK variants) and the barcode text in Message.
using System;
using System.ComponentModel;
using HSM.Embedded.Hardware.Sound;

namespace HSM.Embedded.Decoding
{
    public class DecodeComponent : Component
    {
        public delegate void DecodeEventHandler(object sender, DecodeAssembly.DecodeEventArgs e);

        DecodeEventHandler decodeEvent;

        public event DecodeEventHandler DecodeEvent
        {
            add
            {
                decodeEvent += value;
                ScanEngine.ScanInput.Bagla(this, barkod => Okundu(barkod));
            }
            remove
            {
                decodeEvent -= value;
                if (decodeEvent == null)
                    ScanEngine.ScanInput.Coz(this);
            }
        }

        void Okundu(string barkod)
        {
            DecodeEventHandler handler = decodeEvent;
            if (handler != null)
                handler(this, new DecodeAssembly.DecodeEventArgs(barkod));
        }

        /// <summary>
        /// This stub plays nothing, unlike the SDK, which sounds the given tone on the terminal.
        /// </summary>
        public void Play(SoundTypes ses)
        {
        }

        protected override void Dispose(bool disposing)
        {
            ScanEngine.ScanInput.Coz(this);
            decodeEvent = null;
            base.Dispose(disposing);
        }
    }
}

namespace HSM.Embedded.Decoding.DecodeAssembly
{
    public class DecodeEventArgs : EventArgs
    {
        public DecodeEventArgs(string message)
        {
            Message = message;
            ResultCode = ResultCodes.Success;
        }

        public ResultCodes ResultCode { get; private set; }
        public string Message { get; private set; }
        public DecodeException DecodeException { get; private set; }
        public Exception Exception { get; private set; }
    }

    public class DecodeException : Exception
    {
        public DecodeException(ResultCodes resultCode, string message) : base(message)
        {
            ResultCode = resultCode;
        }

        public ResultCodes ResultCode { get; private set; }
    }

    // The names the SDK variants give their results; every name of a success is 0.
    public enum ResultCodes
    {
        Success = 0, SUCCESS = 0, Successful = 0, SuccessfulRead = 0, DecodeSuccess = 0, DecodeSucccess = 0,
        DECODE_ERROR_SUCCESS = 0, DPR_SUCCESS = 0, NoError = 0, Normal = 0,
        ScanTimeout = 1, ScanTimeOut, ScanTimedOut, ScanTimeoutExceeded, ScanTimeOutExceeded, ScanningTimeOut,
        SCAN_TIMEOUT, SCAN_TIMEOUT_EXCEEDED, SCANNER_TIMEOUT_EXCEEDED, TIMEOUT, ERR_TIMEOUT, DecodeTimeout,
        DecodeNoDataTimeout, DecodeScanOrCommTimeout, DC_RESULT_SCAN_TIMEOUT, DECODE_ERROR_SCAN_TIMEOUT,
        DECODE_RESULT_TIMEOUT, DPR_E_READTIMEOUTEXPIRED, E_SCAN_TIMEOUTEXCEEDED, S60ScanTimeExceeded,
        ScanConfigTimeoutTimeIndeterminate,
        ScanCancel, ScanCanceled, ScannerCanceled, ScanAborted, UserCancelled, CANCELLED_BY_USER, SessionCancelled,
        DecodeUserAborted, DECOD_CANCEL, DC_RESULT_SCAN_CANCELED, DECODE_RESULT_CANCELED, DPR_E_READCANCELLED,
        ERR_ABORTED, THREADED_READ_CANCELLED, S60ScanDaemonOperationCanceled, StoppedByApplication,
        ScanWaitOverrunException, DECODE_ERROR_SCAN_PENDING, E_DLL_PROCESSINGINPROGRESS, ScanDisabled,
        ScannerWasNotEnabledWithStartScan, ScanDecodeError, ScanHardwareError, NoBarcodeDetected, NoDataReceived,
        InvalidOperation, StopErrorNotFound, UNDEFINED
    }
}

namespace HSM.Embedded.Hardware.Sound
{
    public enum SoundTypes
    {
        None, Success, SuccessfulRead, GoodRead, SoundTypeGoodScan, Beep, Information, System, Disable,
        Error, ERROR, failure, Failure, FailureBeep, BadDecode, DECODE_ERROR, SOUND_ERROR, SoundBad,
        ScanFailure, SYSTEM_EXCLAMATION
    }
}
