/*
 * Keeps a single cached picture of one reader's settings and exposes it to the UI. The settings
 * are the EM output format, the selected Mifare slot, radio use, line ending, function mode,
 * firmware version, and the stored Mifare slot configurations. Each change follows the same path:
 * build a packet, send it through MultiReadInfo or SendMifareConfiguration, read the affected
 * values back from the device into the fields, then raise OnStateChanged. The cached fields
 * therefore reflect what the device reported, not what was requested. The NameId lists supply the
 * choices, three-letter ids and byte values that SetConfigCommon later sorts by ConfigType.
 */
using Ralsaza.RegistreraConfig.Communication;
using Ralsaza.RegistreraConfig.Communication.Exceptions;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Protocol.A6;
using Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Views.Forms.A6;
using Ralsaza.RegistreraConfig.Views.Panels;
using Ralsaza.RegistreraConfig.Views.Panels.Version.A6;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Version.A6
{
 internal class RegistreraConfiguratorA6 : RegistreraConfiguratorBase, IRegistreraConfigurator
 {
  /// <summary>
  /// Shared instance created by GetInstance. GetCurrentMifareConfigurationName also hands it to the
  /// name creator.
  /// </summary>
  private static RegistreraConfiguratorA6 _instance;

  #region private members
  private CombiMode _combiModePanel;
  private CopyEmMode _copyEmModePanel;
  private CopyMfMode _copyMfModePanel;

  /// <summary>
  /// Keyed by slot. First, Second and Third are filled only after a fully successful MultiReadInfo.
  /// SendMifareConfiguration stores any slot it writes, including Copy.
  /// </summary>
  private readonly Dictionary<MifareConfigurationNumber, MifareConfiguration> _currentMifareConfigurations = new Dictionary<MifareConfigurationNumber, MifareConfiguration>();
  /// <summary>
  /// These defaults hold only until the first successful read of common info overwrites them.
  /// </summary>
  private EmConfiguration _emConfiguration = EmConfiguration.NotInUse;
  private LineEndingMode _lineEndingMode = LineEndingMode.FollowCapsLock;
  private MifareConfigurationNumber _mifareConfigurationNumber = MifareConfigurationNumber.NotInUse;
  private RadioConfiguration _radioEnabled = RadioConfiguration.NotInUse;
  private RegistreraFunctionMode _registreraFunctionMode = Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.CombiMode1;
  private StandardMode _standardModePanel;
  #endregion

  public RegistreraConfiguratorA6()
  {
   ReadAllInfo();
  }

  #region public members

  public CopyMfDataBase ActualCopyConfiguration { get; set; }

  public bool ConfigCardCreationInProgress => _configCardCreationInProgress;

  /// <summary>
  /// While the radio is in use this reports NotInUse, whatever EM value is cached. The cached value
  /// is kept and returns once the radio is off.
  /// </summary>
  public EmConfiguration CurrentEmConfiguration
  {
   get
   {
    if (_radioEnabled == RadioConfiguration.InUse)
    {
     return EmConfiguration.NotInUse;
    }
    else
     return _emConfiguration;
   }
  }

  public LineEndingMode CurrentLineEndingMode => _lineEndingMode;

  /// <summary>
  /// Masked by radio use in the same way as CurrentEmConfiguration.
  /// </summary>
  public MifareConfigurationNumber CurrentMifareConfiguration
  {
   get
   {
    if (_radioEnabled == RadioConfiguration.InUse)
    {
     return MifareConfigurationNumber.NotInUse;
    }
    else
     return _mifareConfigurationNumber;
   }
  }

  public string GetCurrentEmConfigurationId => CurrentEmConfiguration.GetId();
  public string GetCurrentLineEndingConfigurationId => CurrentLineEndingMode.GetId();
  public string GetCurrentMifareConfigurationId => CurrentMifareConfiguration.GetId();

  public string GetCurrentMifareConfigurationName
  {
   get
   {
    MifareConfigurationNameCreator nameCreator = new MifareConfigurationNameCreator();
    return nameCreator.GetNameById(_instance, CurrentMifareConfiguration.GetId());
   }
  }

  public string GetCurrentRadioConfigurationId => RadioCurrentlyEnabled.GetId();
  /// <summary>
  /// Both modify flags share one rule: EM and Mifare choices may only be edited while the radio is
  /// not in use.
  /// </summary>
  public bool ModifyEmConfigurationAllowed => _radioEnabled == RadioConfiguration.NotInUse;
  public bool ModifyMifareConfigurationAllowed => _radioEnabled == RadioConfiguration.NotInUse;

  public RadioConfiguration RadioCurrentlyEnabled => _radioEnabled;

  public string RegistreraFunctionMode => _registreraFunctionMode.GetId();

  /// <summary>
  /// A first call constructs the instance, and the constructor already reads everything. Reload is
  /// therefore honoured only on later calls. For example, GetInstance(true) on a fresh process
  /// performs one read, not two.
  /// </summary>
  public static RegistreraConfiguratorA6 GetInstance(bool reload)
  {
   bool justCreated = false;
   if (_instance == null)
   {
    justCreated = true;
    _instance = new RegistreraConfiguratorA6();
   }
   if (reload && !justCreated)
   {
    _instance.ReadAllInfo();
   }
   return _instance;
  }

  /// <summary>
  /// Uses a communicator created for this call. Both progress flags are cleared on success and on
  /// failure.
  /// </summary>
  public void CreateConfigCard()
  {
   var communicator = new RegistreraCommunicator();
   _communicationInProgress = true;
   _configCardCreationInProgress = true;
   Status = StatusMessages.CreatesCard;
   // Lets the form repaint the new status before the blocking card write starts.
   Application.DoEvents();
   try
   {
    //Write new and full conf from reg to card
    Configuration2Card conf2cardPack = new Configuration2Card();
    communicator.Communicate(conf2cardPack);
   }
   catch (Exception ex)
   {
    _communicationInProgress = false;
    _configCardCreationInProgress = false;

    // A timeout is reported as no card being present. Other errors show their own message.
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
  /// Fixed list of nine EM formats. ConfigType lets SetConfigCommon(IList) route the chosen
  /// ConfigValue to the EM field.
  /// </summary>
  public IList<NameId> GetEmConfiguration()
  {
   var retList = new List<NameId>
   {
    new NameId
    {
     Name = ConfigurationNames.NotInUse,
     Id = "NOT",
     ConfigValue = (byte)EmConfiguration.NotInUse,
     ConfigType = typeof(EmConfiguration)
    },
    new NameId
    {
     Name = ConfigurationNames.Em_Ralsaza,
     Id = "APT",
     ConfigValue = (byte)EmConfiguration.Ralsaza,
     ConfigType = typeof(EmConfiguration)
    },
    new NameId
    {
     Name = ConfigurationNames.Em_Dec,
     Id = "DEC",
     ConfigValue = (byte)EmConfiguration.FullIdDec,
     ConfigType = typeof(EmConfiguration)
    },
    new NameId
    {
     Name = ConfigurationNames.Em_Bewator8,
     Id = "B08",
     ConfigValue = (byte)EmConfiguration.Bewator8,
     ConfigType = typeof(EmConfiguration)
    },
    new NameId
    {
     Name = ConfigurationNames.Em_Bewator13,
     Id = "B13",
     ConfigValue = (byte)EmConfiguration.Bewator13,
     ConfigType = typeof(EmConfiguration)
    },
    new NameId
    {
     Name = ConfigurationNames.Em_Bewator16,
     Id = "B16",
     ConfigValue = (byte)EmConfiguration.Bewator16,
     ConfigType = typeof(EmConfiguration)
    },
    new NameId
    {
     Name = ConfigurationNames.Em_Rco,
     Id = "RCO",
     ConfigValue = (byte)EmConfiguration.Rco,
     ConfigType = typeof(EmConfiguration)
    },
    new NameId
    {
     Name = ConfigurationNames.Em_Assa,
     Id = "ASA",
     ConfigValue = (byte)EmConfiguration.Assa,
     ConfigType = typeof(EmConfiguration)
    },
    new NameId
    {
     Name = ConfigurationNames.Em_Hex,
     Id = "HEX",
     ConfigValue = (byte)EmConfiguration.FullIdHex,
     ConfigType = typeof(EmConfiguration)
    },
   };
   return retList;
  }

  /// <summary>
  /// Pairs each settings enum's attribute Id with its current three-letter id, in a fixed order:
  /// EM, Mifare, radio, line ending. An enum type without an EnumAttribute is skipped, so the list
  /// can hold fewer than four entries.
  /// </summary>
  public IList<(string Name, string Id)> GetEnumIdList()
  {
   var retList = new List<(string name, string id)>();
   var attr = typeof(EmConfiguration).GetCustomAttribute(typeof(EnumAttribute)) as EnumAttribute;
   if (attr != null)
   {
    retList.Add((attr.Id, GetCurrentEmConfigurationId));
   }
   attr = typeof(MifareConfigurationNumber).GetCustomAttribute(typeof(EnumAttribute)) as EnumAttribute;
   if (attr != null)
   {
    retList.Add((attr.Id, GetCurrentMifareConfigurationId));
   }
   attr = typeof(RadioConfiguration).GetCustomAttribute(typeof(EnumAttribute)) as EnumAttribute;
   if (attr != null)
   {
    retList.Add((attr.Id, GetCurrentRadioConfigurationId));
   }
   attr = typeof(LineEndingMode).GetCustomAttribute(typeof(EnumAttribute)) as EnumAttribute;
   if (attr != null)
   {
    retList.Add((attr.Id, GetCurrentLineEndingConfigurationId));
   }
   return retList;
  }

  /// <summary>
  /// Each panel is created on first request and then reused, so its state survives switching modes.
  /// A byte matching none of the four modes yields null.
  /// </summary>
  public IFunctionPanel GetFunctionModePanel(byte configValue)
  {
   switch ((RegistreraFunctionMode)configValue)
   {
    // NotInUse maps to the standard panel, matching the "STD" entry in GetFunctionModes.
    case Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.NotInUse:
     if (_standardModePanel == null)
     {
      _standardModePanel = new StandardMode();
     }
     return _standardModePanel;

    case Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.CombiMode1:
     if (_combiModePanel == null)
     {
      _combiModePanel = new CombiMode();
     }
     return _combiModePanel;

    case Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.CopyEm:
     if (_copyEmModePanel == null)
     {
      _copyEmModePanel = new CopyEmMode();
     }
     return _copyEmModePanel;

    case Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.CopyMifare:
     if (_copyMfModePanel == null)
     {
      _copyMfModePanel = new CopyMfMode();
     }
     return _copyMfModePanel;

    default:
     return null;
   }
  }

  public IList<NameId> GetFunctionModes()
  {
   var retList = new List<NameId>
   {
    new NameId
    {
     Name = ConfigurationNames.Mode_Standard,
     Id = "STD",
     ConfigValue = (byte)Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.NotInUse,
     ConfigType = typeof(RegistreraFunctionMode)
    },

    new NameId
    {
     Name = ConfigurationNames.Mode_Combi,
     Id = "CMB",
     ConfigValue = (byte)Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.CombiMode1,
     ConfigType = typeof(RegistreraFunctionMode)
    },
    new NameId
    {
     Name = ConfigurationNames.Mode_CopyEM,
     Id = "CEM",
     ConfigValue = (byte)Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.CopyEm,
     ConfigType = typeof(RegistreraFunctionMode)
    },
    new NameId
    {
     Name = ConfigurationNames.Mode_CopyMF,
     Id = "CMF",
     ConfigValue = (byte)Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.CopyMifare,
     ConfigType = typeof(RegistreraFunctionMode)
    }
   };
   return retList;
  }

  public IList<NameId> GetLineEndingConfiguration()
  {
   var retList = new List<NameId>
   {
    new NameId
    {
     Name = ConfigurationNames.FollowCaps,
     Id = "CAP",
     ConfigValue = (byte)LineEndingMode.FollowCapsLock,
     ConfigType = typeof(LineEndingMode)
    },
    new NameId
    {
     Name = ConfigurationNames.Always,
     Id = "ALW",
     ConfigValue = (byte)LineEndingMode.Always,
     ConfigType = typeof(LineEndingMode)
    },
    new NameId
    {
     Name = ConfigurationNames.Never,
     Id = "NEV",
     ConfigValue = (byte)LineEndingMode.Never,
     ConfigType = typeof(LineEndingMode)
    }
   };
   return retList;
  }

  /// <summary>
  /// Returns null when the slot has not been cached yet.
  /// </summary>
  public MifareConfiguration GetMifareConfiguration(MifareConfigurationNumber configuration)
  {
   _currentMifareConfigurations.TryGetValue(configuration, out var config);
   return config;
  }

  /// <summary>
  /// The indexer throws KeyNotFoundException if a slot was never read, for instance after the
  /// initial read failed. A cached entry's own name is preferred over the resource label.
  /// </summary>
  public IList<NameId> GetMifareConfiguration()
  {
   var mifConf1 = _currentMifareConfigurations[MifareConfigurationNumber.First];
   var mifConf2 = _currentMifareConfigurations[MifareConfigurationNumber.Second];
   var mifConf3 = _currentMifareConfigurations[MifareConfigurationNumber.Third];
   return new List<NameId>
   {
    new NameId
    {
     Name = ConfigurationNames.NotInUse,
     Id = "NOT",
     ConfigValue = (byte)MifareConfigurationNumber.NotInUse,
     ConfigType = typeof(MifareConfigurationNumber)
    },
    new NameId
    {
     Name = mifConf1 != null ? mifConf1.Name : ConfigurationNames.Mf_First,
     Id = "FIR",
     ConfigValue = (byte)MifareConfigurationNumber.First,
     ConfigType = typeof(MifareConfigurationNumber)
    },
    new NameId
    {
     Name = mifConf2 != null ? mifConf2.Name : ConfigurationNames.Mf_Second,
     Id = "SEC",
     ConfigValue = (byte)MifareConfigurationNumber.Second,
     ConfigType = typeof(MifareConfigurationNumber)
    },
    new NameId
    {
     Name = mifConf3 != null ? mifConf3.Name : ConfigurationNames.Mf_Third,
     Id = "THI",
     ConfigValue = (byte)MifareConfigurationNumber.Third,
     ConfigType = typeof(MifareConfigurationNumber)
    }
   };
  }

  /// <summary>
  /// Reads the Copy slot from the device on every call rather than from the cache. Communication
  /// errors reach the caller. The last three constructor arguments are fixed at zero.
  /// </summary>
  public CopyMfDataBase GetMifareCopyConfiguration()
  {
   ReadMifareConfigurationResponsePacket response = ReadMifareConfiguration(MifareConfigurationNumber.Copy);
   return new CopyMfDataBase(response.Key, response.KeyType, response.Sector, response.Block, 0, 0, 0);
  }

  public IList<NameId> GetRadioConfiguration()
  {
   var retList = new List<NameId>
   {
    new NameId
    {
     Name = ConfigurationNames.NotInUse,
     Id = "NOT",
     ConfigValue = (byte)RadioConfiguration.NotInUse,
     ConfigType = typeof(RadioConfiguration)
    },
    new NameId
    {
     Name = ConfigurationNames.InUse,
     Id = "USE",
     ConfigValue = (byte)RadioConfiguration.InUse,
     ConfigType = typeof(RadioConfiguration)
    }
   };
   return retList;
  }

  public void ReadAllInfo()
  {
   // No packet is sent first. Common info and all three Mifare slots are read, and they replace
   // the cache together.
   MultiReadInfo(
    GeneralStrings.UnknownErrorReadingConfig,
    GeneralStrings.LoadActualConfig,
    true, true, true, true,
    null);
   // A failed copy read is shown in the status, as MultiReadInfo shows a missing device, so
   // construction still completes.
   try
   {
    ActualCopyConfiguration = GetMifareCopyConfiguration();
   }
   catch (Exception ex)
   {
    Status = ex.Message;
   }
  }

  public void ResetRegistrera()
  {
   // The reset packet is sent first. The same full read then refreshes the cache from the device's
   // post-reset state.
   MultiReadInfo(ErrorMessages.Reset, StatusMessages.ResetRegistrera, true, true, true, true, new ResetRegistreraPacket());
  }

  /// <summary>
  /// Builds one SetInfoPacket carrying all five values. Null entries are ignored. If two entries
  /// share a ConfigType, the later one wins. Types that are absent keep their cached value.
  /// Example: a list holding only the "B08" EM entry sends Bewator8 together with the current
  /// Mifare, radio, line-ending and function-mode values.
  /// </summary>
  public void SetConfigCommon(IList<NameId> configuration)
  {
   // Set default values
   byte? emConfiguration = null, mifareConfigurationNumber = null, radioEnabled = null, lineEndingMode = null, registreraFunctionMode = null;

   foreach (var config in configuration)
   {
    if (config == null)
    {
     continue;
    }
    if (config.ConfigType == typeof(RegistreraFunctionMode)) { registreraFunctionMode = config.ConfigValue; }
    if (config.ConfigType == typeof(EmConfiguration)) { emConfiguration = config.ConfigValue; }
    if (config.ConfigType == typeof(MifareConfigurationNumber)) { mifareConfigurationNumber = config.ConfigValue; }
    if (config.ConfigType == typeof(RadioConfiguration)) { radioEnabled = config.ConfigValue; }
    if (config.ConfigType == typeof(LineEndingMode)) { lineEndingMode = config.ConfigValue; }
   }
   // Fills every value still null from the cache, so the .Value reads below cannot fail.
   SetParams(ref emConfiguration, ref mifareConfigurationNumber, ref radioEnabled, ref lineEndingMode, ref registreraFunctionMode);

   //Write new config to registra
   SetConfigCommon(new SetInfoPacket(emConfiguration.Value, mifareConfigurationNumber.Value, radioEnabled.Value, lineEndingMode.Value, registreraFunctionMode.Value));
  }

  /// <summary>
  /// Changes only the cached field, with no device write. An id matching no enum value leaves the
  /// field unchanged.
  /// </summary>
  public void SetCurrentEmConfigurationId(string value)
  {
   foreach (EmConfiguration type in Enum.GetValues(typeof(EmConfiguration)))
   {
    if (type.GetId() == value)
    {
     _emConfiguration = type;
     break;
    }
   }
  }

  public void SetCurrentMifareConfigurationId(string value)
  {
   foreach (MifareConfigurationNumber type in Enum.GetValues(typeof(MifareConfigurationNumber)))
   {
    if (type.GetId() == value)
    {
     _mifareConfigurationNumber = type;
     break;
    }
   }
  }

  /// <summary>
  /// Each single-setting setter sends its own packet, then re-reads only the common info.
  /// </summary>
  public void SetEmConfiguration(EmConfiguration requestedConfiguration)
  {
   SetConfigCommon(new SetEmConfigurationPacket((byte)requestedConfiguration));
  }

  public void SetFunctionMode(RegistreraFunctionMode mode)
  {
   SetConfigCommon(new SetFunctionModePacket((byte) mode));
  }

  public void SetLineEndingMode(LineEndingMode mode)
  {
   SetConfigCommon(new SetLineEndingModePacket((byte) mode));
  }

  public void SetMifareConfiguration(MifareConfigurationNumber requestedConfiguration)
  {
   SetConfigCommon(new SetMifareConfigurationPacket((byte)requestedConfiguration));
  }

  public void SetMifareCopyConfiguration(CopyMfDataBase data)
  {
   // Copy data is always sent as a sector configuration with OutputLength 0.
   MifareConfiguration conf = new MifareConfiguration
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
   // On success the cached EM or Mifare selection is updated and the copy configuration is read
   // back again. On failure nothing cached changes and the error goes on to the caller.
   SendMifareConfiguration(MifareConfigurationNumber.Copy, conf, delegate
   {
    // EmMfConfig is read as an EM format for the two EM-change modes and as a Mifare slot number
    // for the two Mifare-change modes. Any other mode leaves both cached fields alone.
    if (conf.ConfigurationMode == (byte)ConfigurationMode.ConfigAndFunctionModeAndEmChange || conf.ConfigurationMode == (byte)ConfigurationMode.FunctionModeAndEmChange)
    {
     _emConfiguration = (EmConfiguration)conf.EmMfConfig;
    }
    if (conf.ConfigurationMode == (byte)ConfigurationMode.ConfigAndFunctionModeAndMfChange || conf.ConfigurationMode == (byte)ConfigurationMode.FunctionModeAndMfChange)
    {
     _mifareConfigurationNumber = (MifareConfigurationNumber)conf.EmMfConfig;
    }

    // Runs inside SendMifareConfiguration's try. A failed read-back therefore also reaches the
    // error delegate and is thrown to the caller.
    ActualCopyConfiguration = GetMifareCopyConfiguration();
   }, delegate(Exception ex)
   {
    throw ex;
   });
  }

  public void SetRadioConfiguration(RadioConfiguration requestedConfiguration)
  {
   SetConfigCommon(new SetRadioConfigurationPacket((byte) requestedConfiguration));
  }

  /// <summary>
  /// Maps the one-based slot numbers 1 to 3 onto Mifare slots. Any other number throws before a
  /// dialog is created. The dialog is modal and blocks until closed.
  /// </summary>
  public void ShowMifareConfigDialog(int number)
  {
   MifareConfigurationNumber mifareConfigurationNumber;
   switch (number)
   {
    case 1:
     mifareConfigurationNumber = MifareConfigurationNumber.First;
     break;

    case 2:
     mifareConfigurationNumber = MifareConfigurationNumber.Second;
     break;

    case 3:
     mifareConfigurationNumber = MifareConfigurationNumber.Third;
     break;

    default:
     throw new NotSupportedException("This MifareSlot isn't supported");
   }
   var dialog = new MifareConfig(this, mifareConfigurationNumber);
   dialog.ShowDialog();
  }

  #endregion public members

  #region private members

  /// <summary>
  /// Writes one slot, reads that slot back into the cache, then adjusts the cached function mode.
  /// The completion callback runs only after all of these succeed. Any exception from them, or from
  /// the callback itself, goes to onErrorFunction.
  /// </summary>
  internal void SendMifareConfiguration(MifareConfigurationNumber configurationNumber, MifareConfiguration mifareConfiguration, Worker.EntryFunction onCompleteFunction, Worker.ErrorHandler onErrorFunction)
  {
   try
   {
    //Write new config to registra
    Configuration2RegPacket conf2regPack = new Configuration2RegPacket(configurationNumber, mifareConfiguration);
    communicator.Communicate(conf2regPack);
    _currentMifareConfigurations[configurationNumber] = ReadMifareConfiguration(configurationNumber);
    // Every change value other than NoChange and ChangeToCopyEm is treated as a switch to
    // CopyMifare.
    if (mifareConfiguration.FunctionModeChange != (byte)FunctionModeChange.NoChange)
    {
     if (mifareConfiguration.FunctionModeChange == (byte)FunctionModeChange.ChangeToCopyEm)
     {
      _registreraFunctionMode = Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.CopyEm;
     }
     else
      _registreraFunctionMode = Ralsaza.RegistreraConfig.Version.A6.RegistreraFunctionMode.CopyMifare;
    }

    onCompleteFunction();
   }
   catch (Exception ex)
   {
    onErrorFunction(ex);
   }
   // Reached after completion or after a handled error. It is not reached when onErrorFunction
   // rethrows, as the copy setter's does.
   OnStateChanged();
  }

  /// <summary>
  /// The optional packet is sent first, then common info and the selected slots are read in that
  /// order. Fields are assigned only after every step succeeds. If the third slot read fails, for
  /// example, nothing cached changes, including the common info already read.
  /// </summary>
  protected void MultiReadInfo(string errorMessageTitle, string statusMessage, bool readCommon, bool readMifareFirst, bool readMifareSecond, bool readMifareThird, PacketBase packet)
  {
   ReadInfoResponsePacket generalPacket = null;
   ReadMifareConfigurationResponsePacket mifarePacket1 = null;
   ReadMifareConfigurationResponsePacket mifarePacket2 = null;
   ReadMifareConfigurationResponsePacket mifarePacket3 = null;
   _communicationInProgress = true;
   Status = statusMessage;

   try
   {
    //If there is a packet waiting execute it
    if (packet != null)
    {
     communicator.Communicate(packet);
    }

    if (readCommon)
    {
     generalPacket = ReadCommonInfoFromRegistrera();
    }
    if (readMifareFirst)
    {
     mifarePacket1 = ReadMifareConfiguration(MifareConfigurationNumber.First);
    }
    if (readMifareSecond)
    {
     mifarePacket2 = ReadMifareConfiguration(MifareConfigurationNumber.Second);
    }
    if (readMifareThird)
    {
     mifarePacket3 = ReadMifareConfiguration(MifareConfigurationNumber.Third);
    }
   }
   catch (Exception ex)
   {
    _communicationInProgress = false;
    // A missing device is shown only in the status line. Other errors raise an error message
    // titled by the caller.
    if (!(ex is DeviceNotFoundException))
    {
     ShowErrorMessage(errorMessageTitle, ex.Message);
    }
    else
     Status = ex.Message;
    OnStateChanged();
    return;
   }

   if (readCommon)
   {
    // Raw bytes from the response are cast to the enums with no range check.
    _emConfiguration = (EmConfiguration)generalPacket.EmConfiguration;
    _mifareConfigurationNumber = (MifareConfigurationNumber)generalPacket.MifareConfiguration;
    _radioEnabled = (RadioConfiguration)generalPacket.RadioActive;
    _lineEndingMode = (LineEndingMode)generalPacket.LineEndingMode;
    _firmwareVersion = generalPacket.FirmwareVersion;
    _registreraFunctionMode = generalPacket.RegistreraFunctionMode;
   }
   if (readMifareFirst)
   {
    _currentMifareConfigurations[MifareConfigurationNumber.First] = mifarePacket1;
   }

   if (readMifareSecond)
   {
    _currentMifareConfigurations[MifareConfigurationNumber.Second] = mifarePacket2;
   }

   if (readMifareThird)
   {
    _currentMifareConfigurations[MifareConfigurationNumber.Third] = mifarePacket3;
   }

   _communicationInProgress = false;
   Status = StatusMessages.Done;
   OnStateChanged();
  }

  /// <summary>
  /// Sends a read request and parses the returned bytes into a response packet.
  /// </summary>
  private ReadInfoResponsePacket ReadCommonInfoFromRegistrera()
  {
   var reqPacket = new ReadInfoRequestPacket();
   var data = communicator.Communicate(reqPacket);
   return new ReadInfoResponsePacket(data);
  }

  /// <summary>
  /// The slot number is sent as its byte value. The parsed response is what gets stored in the
  /// cache as a MifareConfiguration.
  /// </summary>
  private ReadMifareConfigurationResponsePacket ReadMifareConfiguration(MifareConfigurationNumber mifareConfiguration)
  {
   var reqPacket = new ReadMifareConfigurationRequestPacket((byte)mifareConfiguration);
   var data = communicator.Communicate(reqPacket);
   return new ReadMifareConfigurationResponsePacket(data);
  }

  /// <summary>
  /// After a setting change only common info is re-read, so cached Mifare slot contents are left as
  /// they were.
  /// </summary>
  private void SetConfigCommon(PacketBase packet)
  {
   MultiReadInfo(
    ErrorMessages.UnknownErrorChangingConfig,
    StatusMessages.ChangingConfig,
    true, false, false, false,
    packet);
  }

  /// <summary>
  /// Leaves any value the caller supplied untouched and replaces each null with the matching cached
  /// field.
  /// </summary>
  private void SetParams(ref byte? em, ref byte? mifare, ref byte? radio, ref byte? lineend, ref byte? functionmode)
  {
   if (!functionmode.HasValue)
   {
    functionmode = (byte)_registreraFunctionMode;
   }
   if (!em.HasValue)
   {
    em = (byte)_emConfiguration;
   }
   if (!mifare.HasValue)
   {
    mifare = (byte)_mifareConfigurationNumber;
   }
   if (!radio.HasValue)
   {
    radio = (byte)_radioEnabled;
   }
   if (!lineend.HasValue)
   {
    lineend = (byte)_lineEndingMode;
   }
  }

  #endregion private members
 }
}
