/*
 * Holds a cached copy of a B1 reader's settings and moves them to and from the device as request
 * and response packets. Reads go through MultiReadInfo. It can send a command packet first, then
 * reads the common info and up to four Mifare slots into locals, and copies them into the fields
 * only when every requested read succeeded. SetConfigCommon and the single-setting setters send
 * one packet and then re-read the common info, so after success the cached fields hold what the
 * device reports. Getters turn the cached enums into NameId lists and string ids for the views,
 * hiding the EM and Mifare settings while radio is in use. One shared instance lives in a static
 * field and is handed out by GetInstance.
 */
using Ralsaza.RegistreraConfig.Communication;
using Ralsaza.RegistreraConfig.Communication.Exceptions;
using Ralsaza.RegistreraConfig.Views.Forms.B1;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Protocol.B1;
using Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Views.Panels;
using Ralsaza.RegistreraConfig.Views.Panels.Version.B1;
using Ralsaza.RegistreraConfig.Version.Interface;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Version.B1
{
    /// <summary>
    /// The communication flags, Status, the communicator field, ShowErrorMessage and OnStateChanged
    /// used below are inherited. Every device exchange here goes through that communicator except
    /// card creation.
    /// </summary>
    internal class RegistreraConfiguratorB1 : RegistreraConfiguratorBase, IRegistreraConfigurator
    {
        /// <summary>
        /// Set on the first GetInstance call. GetCurrentMifareConfigurationName passes this field,
        /// not the current object, to the name creator.
        /// </summary>
        private static RegistreraConfiguratorB1 _instance;

        /// <summary>
        /// The panel fields start null and are filled on first request in GetFunctionModePanel, so
        /// each mode keeps one panel object for the life of this configurator.
        /// </summary>
        private Views.Panels.Version.B1.CombiMode _combiModePanel;

        private Views.Panels.Version.B1.CopyEmMode _copyEmModePanel;
        private Views.Panels.Version.B1.CopyMfMode _copyMfModePanel;
        private Views.Panels.Version.B1.StandardMode _standardModePanel;

        /// <summary>
        /// Slot settings keyed by slot number. MultiReadInfo stores First to Forth after a
        /// successful read, and SendMifareConfiguration stores whichever slot it wrote, including
        /// Copy, by reading it back.
        /// </summary>
        private readonly Dictionary<MifareConfigurationNumber, MifareConfiguration>
            _currentMifareConfigurations = new();

        /// <summary>
        /// These defaults stay in place until the first successful common read. SetParams also
        /// sends them as fill-in values if no read has succeeded yet.
        /// </summary>
        private EmConfiguration _emConfiguration = EmConfiguration.NotInUse;
        private LineEndingMode _lineEndingMode = LineEndingMode.FollowCapsLock;
        private MifareConfigurationNumber _mifareConfigurationNumber = MifareConfigurationNumber.NotInUse;
        private RadioConfiguration _radioEnabled = RadioConfiguration.NotInUse;
        private RegistreraFunctionMode _registreraFunctionMode = Version.B1.RegistreraFunctionMode.CombiMode1;

        /// <summary>
        /// Reads from the device at once, so creating an instance blocks on communication. If the
        /// read fails, the instance ends up with the default field values.
        /// </summary>
        public RegistreraConfiguratorB1()
        {
            ReadAllInfo();
        }

        /// <summary>
        /// Set from the device's Copy slot by ReadAllInfo and after a successful
        /// SetMifareCopyConfiguration. It stays null if the first copy read fails.
        /// </summary>
        public CopyMfDataBase ActualCopyConfiguration { get; set; }

        public bool ConfigCardCreationInProgress => _configCardCreationInProgress;

        /// <summary>
        /// While radio is InUse the EM value is reported as NotInUse, but the stored value is kept
        /// and SetParams still sends the stored one.
        /// </summary>
        public EmConfiguration CurrentEmConfiguration
        {
            get { return _radioEnabled == RadioConfiguration.InUse ? EmConfiguration.NotInUse : _emConfiguration; }
        }

        public LineEndingMode CurrentLineEndingMode => _lineEndingMode;

        /// <summary>
        /// Masked by the radio setting the same way as CurrentEmConfiguration; the stored slot
        /// number is not changed.
        /// </summary>
        public MifareConfigurationNumber CurrentMifareConfiguration
        {
            get
            {
                return _radioEnabled == RadioConfiguration.InUse
                    ? MifareConfigurationNumber.NotInUse
                    : _mifareConfigurationNumber;
            }
        }

        public string GetCurrentEmConfigurationId => CurrentEmConfiguration.GetId();
        public string GetCurrentLineEndingConfigurationId => CurrentLineEndingMode.GetId();
        public string GetCurrentMifareConfigurationId => CurrentMifareConfiguration.GetId();

        /// <summary>
        /// Builds a new name creator on each read and passes it the shared _instance together with
        /// the masked Mifare id.
        /// </summary>
        public string GetCurrentMifareConfigurationName
        {
            get
            {
                var mifareNameCreator = new MifareConfigurationNameCreator();
                return mifareNameCreator.GetNameById(_instance, CurrentMifareConfiguration.GetId());
            }
        }

        public string GetCurrentRadioConfigurationId => RadioCurrentlyEnabled.GetId();

        /// <summary>
        /// Both depend only on the cached radio value and are true only when it is NotInUse.
        /// </summary>
        public bool ModifyEmConfigurationAllowed => _radioEnabled == RadioConfiguration.NotInUse;
        public bool ModifyMifareConfigurationAllowed => _radioEnabled == RadioConfiguration.NotInUse;

        public RadioConfiguration RadioCurrentlyEnabled => _radioEnabled;

        /// <summary>
        /// Inside this class the simple name RegistreraFunctionMode, used in an expression,
        /// resolves to this string property, so enum members are written with the Version.B1
        /// prefix. In type positions such as casts, parameters and typeof it still names the enum.
        /// </summary>
        public string RegistreraFunctionMode => _registreraFunctionMode.GetId();


        /// <summary>
        /// The constructor already reads the device, so reload triggers a second ReadAllInfo only
        /// for an instance that existed before the call. Example: the first GetInstance(true) reads
        /// once, a later GetInstance(true) reads again, and GetInstance(false) never reads after
        /// creation.
        /// </summary>
        public static RegistreraConfiguratorB1 GetInstance(bool reload)
        {
            var isNew = false;
            if (_instance == null)
            {
                isNew = true;
                _instance = new RegistreraConfiguratorB1();
            }

            if (reload && !isNew)
            {
                _instance.ReadAllInfo();
            }

            return _instance;
        }

        /// <summary>
        /// Uses its own new RegistreraCommunicator instead of the inherited one, and sets both
        /// progress flags before the blocking exchange. Application.DoEvents lets pending window
        /// messages, such as the status repaint, run before the call blocks. Both flags are cleared
        /// on success and on any failure. A timeout is reported as no card found, and any other
        /// error is reported with its own message; neither path raises OnStateChanged.
        /// </summary>
        public void CreateConfigCard()
        {
            var communicator = new RegistreraCommunicator();
            _communicationInProgress = true;
            _configCardCreationInProgress = true;
            Status = StatusMessages.CreatesCard;
            Application.DoEvents();

            try
            {
                var packet = new Configuration2Card();
                communicator.Communicate(packet);
            }
            catch (Exception ex)
            {
                _communicationInProgress = false;
                _configCardCreationInProgress = false;
                if (ex is TimeoutResponseException)
                {
                    Status = ErrorMessages.NoCardFound;
                    ShowErrorMessage(ErrorMessages.ConfigCardCreation, ErrorMessages.NoCardFound);
                    Status = ErrorMessages.NoCardFound;
                }
                else
                {
                    ShowErrorMessage(ErrorMessages.ConfigCardCreation, ex.Message);
                }

                return;
            }

            _communicationInProgress = false;
            _configCardCreationInProgress = false;
            Status = StatusMessages.ConfigCardCreated;
        }

        /// <summary>
        /// Builds a new list on each call. Each entry's ConfigType lets SetConfigCommon route the
        /// chosen ConfigValue back to the EM setting; Id is a fixed three-letter code.
        /// </summary>
        public IList<NameId> GetEmConfiguration()
        {
            return new List<NameId>
            {
                new()
                {
                    Name = ConfigurationNames.NotInUse,
                    Id = "NOT",
                    ConfigValue = (byte) EmConfiguration.NotInUse,
                    ConfigType = typeof(EmConfiguration)
                },
                new()
                {
                    Name = ConfigurationNames.Em_Ralsaza,
                    Id = "APT",
                    ConfigValue = (byte) EmConfiguration.Ralsaza,
                    ConfigType = typeof(EmConfiguration)
                },
                new()
                {
                    Name = ConfigurationNames.Em_Dec,
                    Id = "DEC",
                    ConfigValue = (byte) EmConfiguration.FullIdDec,
                    ConfigType = typeof(EmConfiguration)
                },
                new()
                {
                    Name = ConfigurationNames.Em_Bewator8,
                    Id = "B08",
                    ConfigValue = (byte) EmConfiguration.Bewator8,
                    ConfigType = typeof(EmConfiguration)
                },
                new()
                {
                    Name = ConfigurationNames.Em_Bewator13,
                    Id = "B13",
                    ConfigValue = (byte) EmConfiguration.Bewator13,
                    ConfigType = typeof(EmConfiguration)
                },
                new()
                {
                    Name = ConfigurationNames.Em_Bewator16,
                    Id = "B16",
                    ConfigValue = (byte) EmConfiguration.Bewator16,
                    ConfigType = typeof(EmConfiguration)
                },
                new()
                {
                    Name = ConfigurationNames.Em_Rco,
                    Id = "RCO",
                    ConfigValue = (byte) EmConfiguration.Rco,
                    ConfigType = typeof(EmConfiguration)
                },
                new()
                {
                    Name = ConfigurationNames.Em_Assa,
                    Id = "ASA",
                    ConfigValue = (byte) EmConfiguration.Assa,
                    ConfigType = typeof(EmConfiguration)
                },
                new()
                {
                    Name = ConfigurationNames.Em_Hex,
                    Id = "HEX",
                    ConfigValue = (byte) EmConfiguration.FullIdHex,
                    ConfigType = typeof(EmConfiguration)
                }
            };
        }

        /// <summary>
        /// Pairs each enum's attribute id with the current value's id, in the fixed order EM,
        /// Mifare, radio, line ending. An enum type without EnumAttribute is skipped, so the list
        /// has zero to four entries. The EM and Mifare ids come from the masked Current properties,
        /// so with radio InUse both report NotInUse's id. The function mode is not included.
        /// </summary>
        public IList<(string, string)> GetEnumIdList()
        {
            var enumList = new List<(string, string)>();
            var enumAttribute = typeof(EmConfiguration).GetCustomAttribute<EnumAttribute>();
            if (enumAttribute != null)
            {
                enumList.Add((enumAttribute.Id, GetCurrentEmConfigurationId));
            }

            enumAttribute = typeof(MifareConfigurationNumber).GetCustomAttribute<EnumAttribute>();
            if (enumAttribute != null)
            {
                enumList.Add((enumAttribute.Id, GetCurrentMifareConfigurationId));
            }

            enumAttribute = typeof(RadioConfiguration).GetCustomAttribute<EnumAttribute>();
            if (enumAttribute != null)
            {
                enumList.Add((enumAttribute.Id, GetCurrentRadioConfigurationId));
            }

            enumAttribute = typeof(LineEndingMode).GetCustomAttribute<EnumAttribute>();
            if (enumAttribute != null)
            {
                enumList.Add((enumAttribute.Id, GetCurrentLineEndingConfigurationId));
            }

            return enumList;
        }

        /// <summary>
        /// The byte is cast without a range check, and a value that matches none of the four cases
        /// returns null. NotInUse is the standard mode and gets the StandardMode panel, matching
        /// the STD entry in GetFunctionModes.
        /// </summary>
        public IFunctionPanel GetFunctionModePanel(byte configValue)
        {
            switch ((RegistreraFunctionMode)configValue)
            {
                case Version.B1.RegistreraFunctionMode.NotInUse:
                    if (_standardModePanel == null)
                    {
                        _standardModePanel = new Views.Panels.Version.B1.StandardMode();
                    }

                    return _standardModePanel;

                case Version.B1.RegistreraFunctionMode.CombiMode1:
                    if (_combiModePanel == null)
                    {
                        _combiModePanel = new Views.Panels.Version.B1.CombiMode();
                    }

                    return _combiModePanel;

                case Version.B1.RegistreraFunctionMode.CopyEm:
                    if (_copyEmModePanel == null)
                    {
                        _copyEmModePanel = new Views.Panels.Version.B1.CopyEmMode();
                    }

                    return _copyEmModePanel;

                case Version.B1.RegistreraFunctionMode.CopyMifare:
                    if (_copyMfModePanel == null)
                    {
                        _copyMfModePanel = new Views.Panels.Version.B1.CopyMfMode();
                    }

                    return _copyMfModePanel;

                default:
                    return null;
            }
        }

        /// <summary>
        /// ConfigType is the function-mode enum, so SetConfigCommon takes the chosen ConfigValue as
        /// the function mode. The Standard entry carries NotInUse as its value.
        /// </summary>
        public IList<NameId> GetFunctionModes()
        {
            return new List<NameId>
            {
                new()
                {
                    Name = ConfigurationNames.Mode_Standard,
                    Id = "STD",
                    ConfigValue = (byte) Version.B1.RegistreraFunctionMode.NotInUse,
                    ConfigType = typeof(RegistreraFunctionMode)
                },
                new()
                {
                    Name = ConfigurationNames.Mode_Combi,
                    Id = "CMB",
                    ConfigValue = (byte) Version.B1.RegistreraFunctionMode.CombiMode1,
                    ConfigType = typeof(RegistreraFunctionMode)
                },
                new()
                {
                    Name = ConfigurationNames.Mode_CopyEM,
                    Id = "CEM",
                    ConfigValue = (byte) Version.B1.RegistreraFunctionMode.CopyEm,
                    ConfigType = typeof(RegistreraFunctionMode)
                },
                new()
                {
                    Name = ConfigurationNames.Mode_CopyMF,
                    Id = "CMF",
                    ConfigValue = (byte) Version.B1.RegistreraFunctionMode.CopyMifare,
                    ConfigType = typeof(RegistreraFunctionMode)
                }
            };
        }

        /// <summary>
        /// Each entry's ConfigType routes its value to the line-ending setting in SetConfigCommon.
        /// </summary>
        public IList<NameId> GetLineEndingConfiguration()
        {
            return new List<NameId>
            {
                new()
                {
                    Name = ConfigurationNames.FollowCaps,
                    Id = "CAP",
                    ConfigValue = (byte) LineEndingMode.FollowCapsLock,
                    ConfigType = typeof(LineEndingMode)
                },
                new()
                {
                    Name = ConfigurationNames.Always,
                    Id = "ALW",
                    ConfigValue = (byte) LineEndingMode.Always,
                    ConfigType = typeof(LineEndingMode)
                },
                new()
                {
                    Name = ConfigurationNames.Never,
                    Id = "NEV",
                    ConfigValue = (byte) LineEndingMode.Never,
                    ConfigType = typeof(LineEndingMode)
                }
            };
        }

        /// <summary>
        /// TryGetValue leaves the out value null when the slot was never stored, so this returns
        /// null rather than throwing.
        /// </summary>
        public MifareConfiguration GetMifareConfiguration(MifareConfigurationNumber configuration)
        {
            _currentMifareConfigurations.TryGetValue(configuration, out var mifareConfiguration);
            return mifareConfiguration;
        }

        /// <summary>
        /// Unlike the single-slot overload, the indexer throws KeyNotFoundException if any of the
        /// four slots has not been stored yet, for example after a failed initial read. A slot that
        /// is stored but null falls back to the default resource name. The NotInUse entry always
        /// comes first.
        /// </summary>
        public IList<NameId> GetMifareConfiguration()
        {
            var mifareConfigurationFirst = _currentMifareConfigurations[MifareConfigurationNumber.First];
            var mifareConfigurationSecond = _currentMifareConfigurations[MifareConfigurationNumber.Second];
            var mifareConfigurationThird = _currentMifareConfigurations[MifareConfigurationNumber.Third];
            var mifareConfigurationForth = _currentMifareConfigurations[MifareConfigurationNumber.Forth];
            return new List<NameId>
            {
                new()
                {
                    Name = ConfigurationNames.NotInUse,
                    Id = "NOT",
                    ConfigValue = (byte) MifareConfigurationNumber.NotInUse,
                    ConfigType = typeof(MifareConfigurationNumber)
                },
                new()
                {
                    Name = mifareConfigurationFirst != null
                        ? mifareConfigurationFirst.Name
                        : ConfigurationNames.Mf_First,
                    Id = "FIR",
                    ConfigValue = (byte) MifareConfigurationNumber.First,
                    ConfigType = typeof(MifareConfigurationNumber)
                },
                new()
                {
                    Name = mifareConfigurationSecond != null
                        ? mifareConfigurationSecond.Name
                        : ConfigurationNames.Mf_Second,
                    Id = "SEC",
                    ConfigValue = (byte) MifareConfigurationNumber.Second,
                    ConfigType = typeof(MifareConfigurationNumber)
                },
                new()
                {
                    Name = mifareConfigurationThird != null
                        ? mifareConfigurationThird.Name
                        : ConfigurationNames.Mf_Third,
                    Id = "THI",
                    ConfigValue = (byte) MifareConfigurationNumber.Third,
                    ConfigType = typeof(MifareConfigurationNumber)
                },
                new()
                {
                    Name = mifareConfigurationForth != null
                        ? mifareConfigurationForth.Name
                        : ConfigurationNames.Mf_Forth,
                    Id = "FOR",
                    ConfigValue = (byte) MifareConfigurationNumber.Forth,
                    ConfigType = typeof(MifareConfigurationNumber)
                }
            };
        }

        /// <summary>
        /// Reads the Copy slot from the device on every call instead of using the cache, and
        /// communication errors propagate. Only key, key type, sector and block are carried over;
        /// the remaining three arguments are zero.
        /// </summary>
        public CopyMfDataBase GetMifareCopyConfiguration()
        {
            var cc = ReadMifareConfiguration(MifareConfigurationNumber.Copy);
            return new CopyMfDataBase(cc.Key, cc.KeyType, cc.Sector, cc.Block, 0, 0, 0);
        }

        public IList<NameId> GetRadioConfiguration()
        {
            return new List<NameId>
            {
                new()
                {
                    Name = ConfigurationNames.NotInUse,
                    Id = "NOT",
                    ConfigValue = (byte) RadioConfiguration.NotInUse,
                    ConfigType = typeof(RadioConfiguration)
                },
                new()
                {
                    Name = ConfigurationNames.InUse,
                    Id = "USE",
                    ConfigValue = (byte) RadioConfiguration.InUse,
                    ConfigType = typeof(RadioConfiguration)
                }
            };
        }

        /// <summary>
        /// Reads the common info and all four slots, then the copy slot. A failed copy-slot read is
        /// shown in the status, as MultiReadInfo shows a missing device, so construction still
        /// completes.
        /// </summary>
        public void ReadAllInfo()
        {
            // No command packet is passed and all five flags are set, so this call only refreshes
            // the common info and the four numbered slots.
            MultiReadInfo(GeneralStrings.UnknownErrorReadingConfig,
                GeneralStrings.LoadActualConfig, true, true, true, true,
                true, null);

            try
            {
                ActualCopyConfiguration = GetMifareCopyConfiguration();
            }
            catch (Exception ex)
            {
                Status = ex.Message;
            }
        }

        /// <summary>
        /// The reset packet is sent before the reads. If sending it fails, nothing is read and the
        /// cached state stays as it was.
        /// </summary>
        public void ResetRegistrera()
        {
            MultiReadInfo(ErrorMessages.Reset,
                StatusMessages.ResetRegistrera, true, true, true, true,
                true,
                new ResetRegistreraPacket());
        }

        /// <summary>
        /// Picks one value per type by ConfigType: a later entry of the same type overwrites an
        /// earlier one, and null entries and other types are ignored. Types absent from the list
        /// are filled from cached state by SetParams, so all five .Value calls succeed. Example: a
        /// list holding only radio InUse sends that radio value with the cached EM, Mifare, line
        /// ending and function mode, then re-reads the common info.
        /// </summary>
        public void SetConfigCommon(IList<NameId> configuration)
        {
            byte? em = null;
            byte? mifare = null;
            byte? radio = null;
            byte? lineend = null;
            byte? regmode = null;
            foreach (var config in configuration)
            {
                if (config == null)
                {
                    continue;
                }

                if (config.ConfigType == typeof(RegistreraFunctionMode)) regmode = config.ConfigValue;

                if (config.ConfigType == typeof(EmConfiguration)) em = config.ConfigValue;

                if (config.ConfigType == typeof(MifareConfigurationNumber)) mifare = config.ConfigValue;

                if (config.ConfigType == typeof(RadioConfiguration)) radio = config.ConfigValue;

                if (config.ConfigType == typeof(LineEndingMode)) lineend = config.ConfigValue;
            }

            SetParams(ref em, ref mifare, ref radio, ref lineend, ref regmode);
            SetConfigCommon(new SetInfoPacket(em.Value, mifare.Value, radio.Value, lineend.Value, regmode.Value));
        }

        /// <summary>
        /// Searches the enum values in order for a matching id; the first match wins, and an
        /// unknown id leaves the field unchanged. This only changes the cached value: nothing is
        /// sent to the device and no state change is raised.
        /// </summary>
        public void SetCurrentEmConfigurationId(string value)
        {
            foreach (var val in (EmConfiguration[])Enum.GetValues(typeof(EmConfiguration)))
            {
                if (val.GetId() == value)
                {
                    _emConfiguration = val;
                    break;
                }
            }
        }

        /// <summary>
        /// Same lookup for the Mifare slot number. It sets the stored value, which
        /// CurrentMifareConfiguration still hides while radio is InUse.
        /// </summary>
        public void SetCurrentMifareConfigurationId(string value)
        {
            foreach (var val in (MifareConfigurationNumber[])Enum.GetValues(typeof(MifareConfigurationNumber)))
            {
                if (val.GetId() == value)
                {
                    _mifareConfigurationNumber = val;
                    break;
                }
            }
        }

        /// <summary>
        /// Each single-setting setter sends its packet and then re-reads only the common info.
        /// Afterwards the cached value is whatever the device reports, and a failed send leaves the
        /// cache untouched.
        /// </summary>
        public void SetEmConfiguration(EmConfiguration requestedConfiguration)
        {
            SetConfigCommon(new SetEmConfigurationPacket((byte)requestedConfiguration));
        }


        public void SetFunctionMode(RegistreraFunctionMode mode)
        {
            SetConfigCommon(new SetFunctionModePacket((byte)mode));
        }

        public void SetLineEndingMode(LineEndingMode mode)
        {
            SetConfigCommon(new SetLineEndingModePacket((byte)mode));
        }

        public void SetMifareConfiguration(MifareConfigurationNumber requestedConfiguration)
        {
            SetConfigCommon(new SetMifareConfigurationPacket((byte)requestedConfiguration));
        }

        /// <summary>
        /// Writes the copy settings to the Copy slot as a sector configuration with output length
        /// zero. On success the handler below may update the cached EM or Mifare value locally,
        /// without a common re-read.
        /// </summary>
        public void SetMifareCopyConfiguration(CopyMfDataBase data)
        {
            var conf = new MifareConfiguration
            {
                CType = ConfigType.Sector,
                KeyType = (KeyType)data.KeyType,
                Sector = data.Sector,
                Block = data.Block,
                Key = new Key(data.Key),
                OutputLength = 0,
                ConfigurationMode = data.ConfigurationModeChange,
                EmMfConfig = data.EmMfConfig,
                FunctionModeChange = data.FunctionModeChange
            };
            // An error passed to the handler below goes on to the caller.
            SendMifareConfiguration(MifareConfigurationNumber.Copy, conf, delegate
            {
                // EmMfConfig is read as an EM format in the two EM-change modes and as a Mifare
                // slot number in the two Mifare-change modes. Any other mode leaves both cached
                // values alone.
                if (conf.ConfigurationMode == (byte)ConfigurationMode.ConfigAndFunctionModeAndEmChange || conf.ConfigurationMode == (byte)ConfigurationMode.FunctionModeAndEmChange)
                {
                    _emConfiguration = (EmConfiguration)conf.EmMfConfig;
                }

                if (conf.ConfigurationMode == (byte)ConfigurationMode.ConfigAndFunctionModeAndMfChange || conf.ConfigurationMode == (byte)ConfigurationMode.FunctionModeAndMfChange)
                {
                    _mifareConfigurationNumber = (MifareConfigurationNumber)conf.EmMfConfig;
                }

                // Refreshes ActualCopyConfiguration from the device. If this read throws,
                // SendMifareConfiguration catches it and hands it to the error handler below.
                ActualCopyConfiguration = GetMifareCopyConfiguration();
            }, delegate(Exception ex)
            {
                // Throwing here leaves SendMifareConfiguration from inside its catch block, so its
                // closing OnStateChanged does not run on the failure path.
                throw ex;
            });
        }

        public void SetRadioConfiguration(RadioConfiguration requestedConfiguration)
        {
            SetConfigCommon(new SetRadioConfigurationPacket((byte)requestedConfiguration));
        }

        /// <summary>
        /// Maps the one-based slot numbers 1 to 4 onto First to Forth, and any other number throws
        /// before a dialog is created. The dialog is modal and receives this configurator to work
        /// on.
        /// </summary>
        public void ShowMifareConfigDialog(int number)
        {
            MifareConfigurationNumber configurationNumber;
            switch (number)
            {
                case 1:
                    configurationNumber = MifareConfigurationNumber.First;
                    break;
                case 2:
                    configurationNumber = MifareConfigurationNumber.Second;
                    break;
                case 3:
                    configurationNumber = MifareConfigurationNumber.Third;
                    break;
                case 4:
                    configurationNumber = MifareConfigurationNumber.Forth;
                    break;
                default:
                    throw new NotSupportedException("This MifareSlot isn't supported");
            }

            var dialog = new MifareConfig(this, configurationNumber);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Writes one slot, then reads the same slot back, so the cache holds the device's version
        /// rather than the object passed in. Any exception, whether from the exchange or from
        /// onCompleteFunction itself, is passed to onErrorFunction. Unlike MultiReadInfo, this
        /// method does not set the communication-in-progress flag or Status.
        /// </summary>
        internal void SendMifareConfiguration(MifareConfigurationNumber configurationNumber,
            MifareConfiguration mifareConfiguration, Worker.EntryFunction onCompleteFunction,
            Worker.ErrorHandler onErrorFunction)
        {
            try
            {
                var packet = new Configuration2RegPacket(configurationNumber, mifareConfiguration);
                communicator.Communicate(packet);
                _currentMifareConfigurations[configurationNumber] = ReadMifareConfiguration(configurationNumber);
                // Any change request other than NoChange and ChangeToCopyEm is treated as a change
                // to copy-Mifare. The function mode is set locally from the request, not re-read
                // from the device.
                if (mifareConfiguration.FunctionModeChange != (byte)FunctionModeChange.NoChange)
                {
                    if (mifareConfiguration.FunctionModeChange == (byte)FunctionModeChange.ChangeToCopyEm)
                    {
                        _registreraFunctionMode = Version.B1.RegistreraFunctionMode.CopyEm;
                    }
                    else
                    {
                        _registreraFunctionMode = Version.B1.RegistreraFunctionMode.CopyMifare;
                    }
                }

                onCompleteFunction();
            }
            catch (Exception ex)
            {
                onErrorFunction(ex);
            }

            // Raised after success and after a handled error, as long as onErrorFunction returns
            // normally.
            OnStateChanged();
        }

        /// <summary>
        /// The optional packet is sent first, so the reads that follow see the device after that
        /// command. The exchanges run in this order: packet, common info, then slots First to
        /// Forth, each only if its flag is set. Results go into locals and are copied into the
        /// fields only after every requested read succeeded, so a failure anywhere leaves all
        /// cached state as it was.
        /// </summary>
        protected void MultiReadInfo(string errorMessageTitle, string statusMessage, bool readCommon,
            bool readMifareFirst, bool readMifareSecond, bool readMifareThird, bool readMifareForth,
            PacketBase packet)
        {
            ReadInfoResponsePacket common = null;
            ReadMifareConfigurationResponsePacket mifareConfigurationRespPacket0 = null;
            ReadMifareConfigurationResponsePacket mifareConfigurationRespPacket1 = null;
            ReadMifareConfigurationResponsePacket mifareConfigurationRespPacket2 = null;
            ReadMifareConfigurationResponsePacket mifareConfigurationRespPacket3 = null;

            _communicationInProgress = true;
            Status = statusMessage;
            try
            {
                if (packet != null)
                {
                    communicator.Communicate(packet);
                }

                if (readCommon)
                {
                    common = ReadCommonInfoFromRegistrera();
                }

                if (readMifareFirst)
                {
                    mifareConfigurationRespPacket0 = ReadMifareConfiguration(MifareConfigurationNumber.First);
                }

                if (readMifareSecond)
                {
                    mifareConfigurationRespPacket1 = ReadMifareConfiguration(MifareConfigurationNumber.Second);
                }

                if (readMifareThird)
                {
                    mifareConfigurationRespPacket2 = ReadMifareConfiguration(MifareConfigurationNumber.Third);
                }

                if (readMifareForth)
                {
                    mifareConfigurationRespPacket3 = ReadMifareConfiguration(MifareConfigurationNumber.Forth);
                }
            }
            catch (Exception ex)
            {
                // A missing device is shown only in Status, while any other error opens a dialog
                // titled with errorMessageTitle. OnStateChanged still fires on this path.
                _communicationInProgress = false;

                if (ex is DeviceNotFoundException)
                {
                    Status = ex.Message;
                }
                else
                {
                    ShowErrorMessage(errorMessageTitle, ex.Message);
                }

                OnStateChanged();
                return;
            }


            // common is non-null here whenever readCommon is set, because that read succeeded
            // above. The raw device values are cast to the enums without range checks.
            if (readCommon)
            {
                _emConfiguration = (EmConfiguration)common.EmConfiguration;
                _mifareConfigurationNumber = (MifareConfigurationNumber)common.MifareConfiguration;
                _radioEnabled = (RadioConfiguration)common.RadioActive;
                _lineEndingMode = (LineEndingMode)common.LineEndingMode;
                _firmwareVersion = common.FirmwareVersion;
                _registreraFunctionMode = common.RegistreraFunctionMode;
            }

            // Slots whose flag is false keep their previous cached value.
            if (readMifareFirst)
            {
                _currentMifareConfigurations[MifareConfigurationNumber.First] = mifareConfigurationRespPacket0;
            }

            if (readMifareSecond)
            {
                _currentMifareConfigurations[MifareConfigurationNumber.Second] = mifareConfigurationRespPacket1;
            }

            if (readMifareThird)
            {
                _currentMifareConfigurations[MifareConfigurationNumber.Third] = mifareConfigurationRespPacket2;
            }

            if (readMifareForth)
            {
                _currentMifareConfigurations[MifareConfigurationNumber.Forth] = mifareConfigurationRespPacket3;
            }

            // Reached only when every requested exchange succeeded; the flag is cleared before
            // listeners are notified.
            _communicationInProgress = false;
            Status = StatusMessages.Done;
            OnStateChanged();
        }

        /// <summary>
        /// Sends the info request and parses the raw reply; communication errors propagate to the
        /// caller.
        /// </summary>
        private ReadInfoResponsePacket ReadCommonInfoFromRegistrera()
        {
            var packet = new ReadInfoRequestPacket();
            var rawResponse = communicator.Communicate(packet);
            return new ReadInfoResponsePacket(rawResponse);
        }

        /// <summary>
        /// The slot number is sent as its byte value, so Copy is read the same way as First to
        /// Forth.
        /// </summary>
        private ReadMifareConfigurationResponsePacket ReadMifareConfiguration(
            MifareConfigurationNumber mifareConfiguration)
        {
            var packet = new ReadMifareConfigurationRequestPacket((byte)mifareConfiguration);
            var rawResponse = communicator.Communicate(packet);
            return new ReadMifareConfigurationResponsePacket(rawResponse);
        }

        /// <summary>
        /// Used by every setter: it sends the given packet, then refreshes the common info only and
        /// leaves the cached Mifare slots alone.
        /// </summary>
        private void SetConfigCommon(PacketBase packet)
        {
            MultiReadInfo(ErrorMessages.UnknownErrorChangingConfig,
                          StatusMessages.ChangingConfig, true, false, false, false, false, packet);
        }

        /// <summary>
        /// Fills each null argument from the matching cached field and leaves supplied values
        /// unchanged. It uses the stored EM and Mifare values, not the masked Current properties,
        /// so with radio InUse the device gets its stored values back rather than NotInUse.
        /// </summary>
        private void SetParams(ref byte? em, ref byte? mifare, ref byte? radio, ref byte? lineend,
            ref byte? functionmode)
        {
            if (functionmode == null)
                functionmode = (byte)_registreraFunctionMode;
            if (em == null)
                em = (byte)_emConfiguration;
            if (mifare == null)
                mifare = (byte)_mifareConfigurationNumber;
            if (radio == null)
                radio = (byte)_radioEnabled;
            if (lineend == null)
                lineend = (byte)_lineEndingMode;
        }
    }
}
