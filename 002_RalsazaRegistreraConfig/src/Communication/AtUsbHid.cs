/*
 * Wraps the native AtUsbHid.dll functions for one USB HID device, chosen by vendor and product id.
 * The constructor opens the device. Only when that succeeds does it read the output and input
 * report lengths, which cap WriteData and size every ReadData buffer. None of the imports takes a
 * device handle, so the open device lives in the DLL's own state, and Dispose closes whatever it
 * holds. With debug logging on, each transfer is printed to the console as hex bytes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Ralsaza.RegistreraConfig.Communication.Exceptions;

namespace Ralsaza.RegistreraConfig.Communication
{
    /// <summary>
    /// Library for access to USB-HID units using the AtUsbHid driver
    /// </summary>
    internal sealed class AtUsbHid : IDisposable
    {
        /// <summary>
        /// These are last-error values that findHidDevice may leave behind. Each maps to its own
        /// exception, and any other code is wrapped in a Win32Exception.
        /// </summary>
        private const Int32 DeviceNotFoundError = unchecked((Int32)0xE0000001);
        private const Int32 NoCapabilityError = unchecked((Int32)0xE0000002);

        private readonly Int32 _inputBufferSize;
        private readonly Int32 _outputBufferSize;

        private readonly Boolean _debugLog;

        public AtUsbHid(UInt32 vendorId, UInt32 productId, Boolean debugLog)
        {
            _debugLog = debugLog;
            if (!findHidDevice(vendorId, productId))
            {
                // This must be read straight after the failed call; SetLastError = true is what
                // makes it meaningful, and another native call in between could overwrite it.
                var errorCode = Marshal.GetLastWin32Error();
                switch (errorCode)
                {
                    case DeviceNotFoundError:
                        throw new DeviceNotFoundException();
                    case NoCapabilityError:
                        throw new NoCapabilityException();
                    default:
                        var e = new Win32Exception(errorCode);
                        throw new Win32Exception(ExceptionStrings.UnknownErrorLookingForDevice + e.Message, e);
                }
            }
            // These are queried only after a successful find. They fix the largest allowed write
            // and the size of every read.
            _outputBufferSize = getOutputReportLength();
            _inputBufferSize = getInputReportLength();
        }

        public void Dispose()
        {
            closeDevice();
            GC.SuppressFinalize(this);
        }

        //send data to the USB-HID device.
        public void WriteData(Byte[] buf)
        {
            // A buffer shorter than the output report is accepted; a longer one is rejected before
            // any native call.
            if (buf.Length > _outputBufferSize)
            {
                throw new BufferException(ExceptionStrings.BufferExceeded);
            }
            // Passing buf[0] by reference hands the DLL the array's address and no length.
            if (writeData(ref buf[0]) == false)
            {
                throw new BufferException(ExceptionStrings.ErrorWritingData);
            }
            Log("Data written: " + Array2String(buf));
        }

        //read data from the USB-HID device.
        public Byte[] ReadData()
        {
            // Every read asks for a full input report. A failed read returns an empty array rather
            // than throwing, so callers poll on the returned length.
            var buffer = new Byte[_inputBufferSize];

            if (readData(ref buffer[0]) == false) //input/output from dll
            {
                return new Byte[0];
            }

            Log("Data read:    " + Array2String(buffer));


            return buffer;
        }

        #region Dll Member Representations
        /// <summary>
        /// USB-HID Access DLL - Open a communication channel to a given HID device.
        /// </summary>
        [DllImport("AtUsbHid.dll", SetLastError = true)]
        static extern Boolean findHidDevice(UInt32 vendorId, UInt32 productId);

        [DllImport("AtUsbHid.dll", SetLastError = true)]
        static extern void closeDevice();

        [DllImport("AtUsbHid.dll", SetLastError = true)]
        static extern Boolean writeData(ref Byte buf);

        [DllImport("AtUsbHid.dll", SetLastError = true)]
        static extern Boolean readData(ref Byte buf);

        [DllImport("AtUsbHid.dll", SetLastError = true)]
        static extern Int32 getOutputReportLength();

        [DllImport("AtUsbHid.dll", SetLastError = true)]
        static extern Int32 getInputReportLength();
        #endregion

        private void Log(String message)
        {

            if (_debugLog)
            {
                Console.WriteLine(DateTime.Now.ToString() + " " + message);
            }
        }

        /// <summary>
        /// Formats bytes as two-digit uppercase hex in braces, so 0x01 and 0xAB give {01 AB} and an
        /// empty array gives {}.
        /// </summary>
        private static String Array2String(Byte[] array)
        {
            StringBuilder sb = new StringBuilder();

            foreach (Byte b in array)
            {
                sb.Append(" " + b.ToString("X2"));
            }

            // Strips the space that Append puts before the first byte; an empty builder skips
            // this.
            if (sb.Length > 1)
                return "{" + sb.ToString().Substring(1) + "}";
            return "{" + sb.ToString() + "}";
        }
    }
}
