/*
 * Sends one packet to the Registrera device and returns the data from its reply. Each Communicate
 * call opens the device through AtUsbHid by fixed ids, writes the packet, raises
 * PacketSentSuccessfully, and polls until a reply of at least two bytes arrives. The first reply
 * byte is a status: anything but Ack becomes an exception. The second byte must echo the packet's
 * report type, and the bytes between that header and the trailing checksum are returned. If the
 * device is missing, a WMI scan for an older device decides which event fires before the exception
 * propagates.
 */
using System;
using System.Management;
using System.Threading;
using Ralsaza.RegistreraConfig.Communication.Exceptions;
using Ralsaza.RegistreraConfig.Exceptions;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions;


namespace Ralsaza.RegistreraConfig.Communication
{
    internal class RegistreraCommunicator
    {

        private const uint RegistreraProductId = 0x201B;
        private const uint RegistreraVendorId = 0x03EB;

        #region responses from registrera
        /// <summary>
        /// This is the first byte of every reply. Only Ack lets Communicate continue; each other
        /// listed value throws its own exception, and unlisted values throw UnknownNackException.
        /// </summary>
        private enum ResponseType : byte
        {
            Ack = 0x00,
            ChecksumError = 0x01,
            Timeout = 0x02,
            NoAccess = 0x03,
            InvalidReportType = 0x04,
            InvalidConfigurationData = 0x05,
            WrongNumberOfBytes = 0x06,
            WrongBootCode = 0x07,
            WrongInparameter = 0x08
        }
        #endregion
        /// <summary>
        /// The reply layout is a status byte, a report type byte, the data, then two checksum
        /// bytes; the header and checksum are cut off before the data is returned.
        /// </summary>
        private const Int32 ChecksumLength = 0x02;
        private const Int32 ResponseHeaderLength = 0x02;

        public event EventHandler DeviceNotFound;
        public event EventHandler OldDevice;
        /// <summary>
        /// Raised once the write succeeds and before any reply is read, so it does not mean the
        /// device accepted the packet.
        /// </summary>
        public event EventHandler PacketSentSuccessfully;


        public byte[] Communicate(Protocol.PacketBase packet)
        {
            try
            {
                // Opens a fresh device connection for each call, and disposal closes it whether
                // the call returns or throws.
                using (var registrera = new AtUsbHid(RegistreraVendorId, RegistreraProductId, Program.DebugLogging))
                {
                    registrera.WriteData(packet.CreateByteArray());

                    //notify that the packet has been written.
                    OnPacketSentSuccessfully();


                    //wait for completion
                    Thread.Sleep(10);
                    byte[] returnPacket = null;
                    // Polls at i = 0, 200, and so on up to 9800: up to 50 reads, each miss
                    // followed by a 200 ms pause, about ten seconds in all.
                    for (int i = 0; i < 10000; i = i + 200)
                    {
                        returnPacket = registrera.ReadData();
                        // A failed read gives an empty array, so any successful read of a report
                        // at least two bytes long ends the wait.
                        if (returnPacket.Length >= 2)
                        {
                            break;
                        }
                        Thread.Sleep(200);
                    }

                    if (returnPacket == null || returnPacket.Length <= 1)
                    {
                        throw new Communication.Exceptions.TimeoutException();
                    }
                    switch ((ResponseType)returnPacket[0])
                    {
                        case ResponseType.Ack:
                            break;
                        case ResponseType.ChecksumError:
                            throw new ChecksumErrorException();                            
                        case ResponseType.Timeout:
                            throw new TimeoutResponseException();                            
                        case ResponseType.NoAccess:
                            throw new NoAccessException();                            
                        case ResponseType.InvalidReportType:
                            throw new InvalidReportTypeException();                            
                        case ResponseType.InvalidConfigurationData:
                            throw new InvalidConfigurationDataException();                            
                        case ResponseType.WrongNumberOfBytes:
                            throw new WrongNumberOfBytesException();                            
                        case ResponseType.WrongBootCode:
                            throw new WrongBootCodeException();                            
                        case ResponseType.WrongInparameter:
                            throw new WrongInparameterException();                            
                        default:
                            throw new UnknownNackException();
                    }

                    if (packet.Type != returnPacket[1])
                    {
                        throw new Protocol.Exceptions.UnexpectedReportTypeException();
                    }

                    // For a 10-byte reply, 10 - 2 - 2 gives 6 data bytes, copied from indices 2
                    // through 7.
                    var packageLength = returnPacket.Length - ResponseHeaderLength - ChecksumLength;
                    var returnData = new Byte[packageLength];
                    for (Int32 i = 0; i < packageLength; i++)
                    {
                        returnData[i] = returnPacket[i + ResponseHeaderLength];
                    }
                    return returnData;
                }
            }
            catch (DeviceNotFoundException)
            {
                try
                {
                    CheckForUsbDevice();
                }
                catch (OldDeviceException)
                {
                    OnOldDevice();
                    // This bare throw rethrows the OldDeviceException, so callers get it in place
                    // of the DeviceNotFoundException.
                    throw;
                }
                // Reached only when the scan found no older device; the original exception is then
                // rethrown unchanged.
                OnDeviceNotFound();
                throw;
            }
        }

        protected virtual void OnDeviceNotFound()
        {
            DeviceNotFound?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnOldDevice()
        {
            OldDevice?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPacketSentSuccessfully()
        {
            PacketSentSuccessfully?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Throws OldDeviceException at the first USB controller-device entry whose text holds both
        /// fixed VID and PID markers, and returns quietly otherwise.
        /// </summary>
        private static void CheckForUsbDevice()
        {
            ManagementObjectCollection collection;
            using (var searcher = new ManagementObjectSearcher("Select * From Win32_USBControllerDevice"))
            {
                collection = searcher.Get();
            }

            using (collection)
            foreach (ManagementBaseObject device in collection)
            using (device)
            {
                string deviceString = device.ToString();
                if ((deviceString.IndexOf("VID_10C4") != -1) && (deviceString.IndexOf("PID_82C5") != -1))
                    throw new OldDeviceException();
            }
        }
    }
}
