/*
 * Keeps a local copy of an A3 reader's settings (EM format, chosen Mifare slot, radio state, line
 * ending) and of three Mifare configuration slots, and changes them by sending packets through the
 * shared communicator. Most changes go through MultiReadInfo: it optionally sends one packet,
 * re-reads the requested information, and only then overwrites the cached fields. As a result, the
 * cache holds what the device reports rather than what was requested. The UI gets option lists as
 * NameId entries, and SetConfigCommon maps their ConfigType and ConfigValue back to the matching
 * setter. While radio is in use, the EM and Mifare choices are reported as NotInUse and may not be
 * modified.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Ralsaza.RegistreraConfig.Communication;
using Ralsaza.RegistreraConfig.Communication.Exceptions;
using Ralsaza.RegistreraConfig.Protocol;
using Ralsaza.RegistreraConfig.Protocol.A3;
using Ralsaza.RegistreraConfig.Protocol.Exceptions.NakExceptions;
using Ralsaza.RegistreraConfig.Resources;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Views.Forms.A3;
using Ralsaza.RegistreraConfig.Views.Panels;
using Ralsaza.RegistreraConfig.Views.Panels.Version.A3;

namespace Ralsaza.RegistreraConfig.Version.A3
{
  /// <summary>
  /// Status, communicator, ShowErrorMessage and OnStateChanged come from
  /// RegistreraConfiguratorBase. Communicate returns the reply directly, so each exchange runs on
  /// the calling thread.
  /// </summary>
  internal class RegistreraConfiguratorA3 : RegistreraConfiguratorBase, IRegistreraConfigurator
  {
    /// <summary>
    /// Shared instance assigned by GetInstance. GetCurrentMifareConfigurationName passes this
    /// field, not this, to the name creator.
    /// </summary>
    private static         RegistreraConfiguratorA3                                             _instance;
    private                StandardMode                                                         _standardModePanel;
    /// <summary>
    /// Slot contents keyed by slot number. They are written only after a successful read in
    /// MultiReadInfo or SendMifareConfiguration, so a key is absent until its slot has been read.
    /// </summary>
    private readonly       Dictionary<MifareConfigurationNumber, MifareConfiguration>           _currentMifareConfigurations = new Dictionary<MifareConfigurationNumber, MifareConfiguration>();
    /// <summary>
    /// Fixed at NotInUse, which GetFunctionModes lists as the standard mode; nothing here changes
    /// it.
    /// </summary>
    private readonly       RegistreraFunctionMode                                               _registreraFunctionMode                 = Ralsaza.RegistreraConfig.Version.A3.RegistreraFunctionMode.NotInUse;
    /// <summary>
    /// These fields start at the defaults shown and are overwritten by MultiReadInfo after a fully
    /// successful read; the SetCurrent...Id methods also set the EM and Mifare ones locally.
    /// </summary>
    private                EmConfiguration                                                      _emConfiguration                        = EmConfiguration.NotInUse;
    private                LineEndingMode                                                       _lineEndingMode                         = LineEndingMode.FollowCapsLock;
    private                MifareConfigurationNumber                                            _mifareConfigurationNumber              = MifareConfigurationNumber.NotInUse;
    /// <summary>
    /// Radio state gates the EM and Mifare getters below and both Modify...Allowed flags.
    /// </summary>
    private                RadioConfiguration                                                   _radioEnabled                           = RadioConfiguration.NotInUse;

    public RegistreraConfiguratorA3()
    {
      // Reads the common info once, only to learn the firmware version. An exception here is not
      // caught and leaves the constructor, so GetInstance then does not replace _instance.
      ReadInfoResponsePacket infoPacket = this.ReadCommonInfoFromRegistrera();
      _firmwareVersion = infoPacket.FirmwareVersion;
      // Only firmware 3 gets a full read, which reads the common info a second time plus three
      // slots. For other versions the settings keep their field defaults and the slot cache stays
      // empty.
      if (_firmwareVersion == 3)
      {
        this.ReadAllInfo();
      }
    }

    /// <summary>
    /// True only while CreateConfigCard's exchange is running.
    /// </summary>
    public bool ConfigCardCreationInProgress => _configCardCreationInProgress;

    public CopyMfDataBase ActualCopyConfiguration { get; set; }

    public EmConfiguration CurrentEmConfiguration
    {
      get
      {
        // The EM choice is hidden, not cleared. If radio is InUse and the stored value is
        // Bewator8, this returns NotInUse while _emConfiguration still holds Bewator8, which shows
        // again once radio is NotInUse.
        if (_radioEnabled == RadioConfiguration.InUse)
        {
          return EmConfiguration.NotInUse;
        }

        return _emConfiguration;
      }
    }

    public LineEndingMode CurrentLineEndingMode => _lineEndingMode;

    public MifareConfigurationNumber CurrentMifareConfiguration
    {
      get
      {
        // Same masking as CurrentEmConfiguration: the stored slot number stays in the field while
        // radio is in use.
        if (_radioEnabled == RadioConfiguration.InUse)
        {
          return MifareConfigurationNumber.NotInUse;
        }

        return _mifareConfigurationNumber;
      }
    }

    /// <summary>
    /// The Id getters read the masked properties, so they report NotInUse's id while radio is in
    /// use.
    /// </summary>
    public string GetCurrentEmConfigurationId => this.CurrentEmConfiguration.GetId();

    public string GetCurrentLineEndingConfigurationId => this.CurrentLineEndingMode.GetId();

    public string GetCurrentMifareConfigurationId => this.CurrentMifareConfiguration.GetId();

    public string GetCurrentMifareConfigurationName
    {
      get
      {
        // A new name creator is made on each read and receives the shared _instance rather than
        // this.
        var creator = new MifareConfigurationNameCreator();
        return creator.GetNameById(_instance, this.CurrentMifareConfiguration.GetId());
      }
    }

    public string GetCurrentRadioConfigurationId => this.RadioCurrentlyEnabled.GetId();

    /// <summary>
    /// Both flags require radio to be exactly NotInUse, matching the masking in the getters above.
    /// </summary>
    public bool ModifyEmConfigurationAllowed => _radioEnabled == RadioConfiguration.NotInUse;

    public bool ModifyMifareConfigurationAllowed => _radioEnabled == RadioConfiguration.NotInUse;

    public RadioConfiguration RadioCurrentlyEnabled => _radioEnabled;

    public string RegistreraFunctionMode => _registreraFunctionMode.GetId();

    public static IRegistreraConfigurator GetInstance(bool forceNew = false)
    {
      // The non-short-circuit | on two bools gives the same result as ||. With forceNew true, a
      // new instance is always built and reads from the device again; otherwise the stored
      // instance is reused.
      if (_instance == null | forceNew)
      {
        _instance = new RegistreraConfiguratorA3();
      }

      return _instance;
    }

    public void CreateConfigCard()
    {
      // Uses its own RegistreraCommunicator rather than the shared communicator field.
      var comm = new RegistreraCommunicator();
      _communicationInProgress = true;
      _configCardCreationInProgress = true;
      Status = StatusMessages.CreatesCard;
      // DoEvents lets the form repaint the new status before the blocking exchange starts.
      Application.DoEvents();
      try
      {
        var packet = new Configuration2Card();
        // The reply is not inspected; success means only that no exception was thrown.
        comm.Communicate(packet);
      }
      catch (Exception e)
      {
        _communicationInProgress = false;
        _configCardCreationInProgress = false;
        // A timeout is reported as no card found, and any other error shows its own message. In
        // both cases the status does not become ConfigCardCreated and OnStateChanged is not
        // raised.
        if (e is TimeoutResponseException)
        {
          Status = ErrorMessages.NoCardFound;
          this.ShowErrorMessage(ErrorMessages.ConfigCardCreation, ErrorMessages.NoCardFound);
          Status = ErrorMessages.NoCardFound;
        }
        else
        {
          this.ShowErrorMessage(ErrorMessages.ConfigCardCreation, e.Message);
        }

        return;
      }

      _communicationInProgress = false;
      _configCardCreationInProgress = false;
      Status = StatusMessages.ConfigCardCreated;
    }

    public IList<NameId> GetEmConfiguration()
    {
      // Eight options in a fixed order, NotInUse first. ConfigValue is the enum's byte value,
      // which SetConfigCommon casts back to EmConfiguration because ConfigType says so.
      var listOfConfiguration = new List<NameId>
                                {
                                  new NameId { Name        = ConfigurationNames.NotInUse
                                             , Id          = EmConfiguration.NotInUse.GetId()
                                             , ConfigValue = (byte)EmConfiguration.NotInUse
                                             , ConfigType  = typeof(EmConfiguration)
                                             }
                                , new NameId { Name        = ConfigurationNames.Em_Ralsaza
                                             , Id          = EmConfiguration.Ralsaza.GetId()
                                             , ConfigValue = (byte)EmConfiguration.Ralsaza
                                             , ConfigType  = typeof(EmConfiguration)
                                             }
                                , new NameId { Name        = ConfigurationNames.Em_Bewator8
                                             , Id          = EmConfiguration.Bewator8.GetId()
                                             , ConfigValue = (byte)EmConfiguration.Bewator8
                                             , ConfigType  = typeof(EmConfiguration)
                                             }
                                , new NameId { Name        = ConfigurationNames.Em_Bewator13
                                             , Id          = EmConfiguration.Bewator13.GetId()
                                             , ConfigValue = (byte)EmConfiguration.Bewator13
                                             , ConfigType  = typeof(EmConfiguration)
                                             }
                                , new NameId { Name        = ConfigurationNames.Em_Bewator16
                                             , Id          = EmConfiguration.Bewator16.GetId()
                                             , ConfigValue = (byte)EmConfiguration.Bewator16
                                             , ConfigType  = typeof(EmConfiguration)
                                             }
                                , new NameId { Name        = ConfigurationNames.Em_Rco
                                             , Id          = EmConfiguration.Rco.GetId()
                                             , ConfigValue = (byte)EmConfiguration.Rco
                                             , ConfigType  = typeof(EmConfiguration)
                                             }
                                , new NameId { Name        = ConfigurationNames.Em_Assa
                                             , Id          = EmConfiguration.Assa.GetId()
                                             , ConfigValue = (byte)EmConfiguration.Assa
                                             , ConfigType  = typeof(EmConfiguration)
                                             }
                                , new NameId { Name        = ConfigurationNames.Em_OldHex
                                             , Id          = EmConfiguration.Hexadecimalt.GetId()
                                             , ConfigValue = (byte)EmConfiguration.Hexadecimalt
                                             , ConfigType  = typeof(EmConfiguration)
                                             }
                                };

      return listOfConfiguration;
    }

    public IList<(string, string)> GetEnumIdList()
    {
      // Pairs each enum type's EnumAttribute Id with the id of its current value, in the order EM,
      // Mifare, radio, line ending. A type without the attribute is left out, so the list can hold
      // fewer than four pairs.
      var list     = new List<(string id, string curr)>();
      var emConfig = typeof(EmConfiguration).GetCustomAttribute<EnumAttribute>();
      if (emConfig != null)
      {
        list.Add((emConfig.Id, this.GetCurrentEmConfigurationId));
      }

      var mifareConfig = typeof(MifareConfigurationNumber).GetCustomAttribute<EnumAttribute>();
      if (mifareConfig != null)
      {
        list.Add((mifareConfig.Id, this.GetCurrentMifareConfigurationId));
      }

      var radioConfig = typeof(RadioConfiguration).GetCustomAttribute<EnumAttribute>();
      if (radioConfig != null)
      {
        list.Add((radioConfig.Id, this.GetCurrentRadioConfigurationId));
      }

      var lineEndConfig = typeof(LineEndingMode).GetCustomAttribute<EnumAttribute>();
      if (lineEndConfig != null)
      {
        list.Add((lineEndConfig.Id, this.GetCurrentLineEndingConfigurationId));
      }

      return list;
    }

    public IFunctionPanel GetFunctionModePanel(byte configValue)
    {
      // Only the standard mode (NotInUse) has a panel; any other byte yields null.
      var mode   = (RegistreraFunctionMode)configValue;
      if (mode != Ralsaza.RegistreraConfig.Version.A3.RegistreraFunctionMode.NotInUse)
      {
        return null;
      }

      // Created on first request and reused afterwards, so every caller gets the same panel
      // object.
      if (_standardModePanel == null)
      {
        _standardModePanel = new StandardMode();
      }

      return _standardModePanel;
    }

    public IList<NameId> GetFunctionModes()
    {
      // A single option: the standard mode, carried by the NotInUse value.
      var listOfConfiguration = new List<NameId>
                                {
                                  new NameId { Name        = ConfigurationNames.Mode_Standard
                                             , Id          = Ralsaza.RegistreraConfig.Version.A3.RegistreraFunctionMode.NotInUse.GetId()
                                             , ConfigValue = (byte)Ralsaza.RegistreraConfig.Version.A3.RegistreraFunctionMode.NotInUse
                                             , ConfigType  = typeof(RegistreraFunctionMode)
                                             }
                                };


      return listOfConfiguration;
    }

    public IList<NameId> GetLineEndingConfiguration()
    {
      // Three options, with FollowCapsLock first; it is also the field default before any read.
      var listOfConfiguration = new List<NameId>
                                {
                                  new NameId { Name        = ConfigurationNames.FollowCaps
                                             , Id          = LineEndingMode.FollowCapsLock.GetId()
                                             , ConfigValue = (byte)LineEndingMode.FollowCapsLock
                                             , ConfigType  = typeof(LineEndingMode)
                                             }
                                , new NameId { Name        = ConfigurationNames.Always
                                             , Id          = LineEndingMode.Always.GetId()
                                             , ConfigValue = (byte)LineEndingMode.Always
                                             , ConfigType  = typeof(LineEndingMode)
                                             }
                                , new NameId { Name        = ConfigurationNames.Never
                                             , Id          = LineEndingMode.Never.GetId()
                                             , ConfigValue = (byte)LineEndingMode.Never
                                             , ConfigType  = typeof(LineEndingMode)
                                             }
                                };

      return listOfConfiguration;
    }

    public MifareConfiguration GetMifareConfiguration(MifareConfigurationNumber configuration)
    {
      // Returns null for a slot that has not been read.
      _currentMifareConfigurations.TryGetValue(configuration, out var mifareConfiguration);
      return mifareConfiguration;
    }

    public IList<NameId> GetMifareConfiguration()
    {
      // A slot that ReadAllInfo has not read, for example when the firmware version was not 3 or
      // the first read failed, is null and gets its default name.
      MifareConfiguration conf1 = this.GetMifareConfiguration(MifareConfigurationNumber.First);
      MifareConfiguration conf2 = this.GetMifareConfiguration(MifareConfigurationNumber.Second);
      MifareConfiguration conf3 = this.GetMifareConfiguration(MifareConfigurationNumber.Third);
      // Id and ConfigValue identify the slot, while Name comes from the cached slot contents.
      var listOfConfiguration = new List<NameId>
                                {
                                  new NameId { Name        = ConfigurationNames.NotInUse
                                             , Id          = MifareConfigurationNumber.NotInUse.GetId()
                                             , ConfigValue = (byte)MifareConfigurationNumber.NotInUse
                                             , ConfigType  = typeof(MifareConfigurationNumber)
                                             }
                                , new NameId { Name        = conf1?.Name ?? ConfigurationNames.Mf_First
                                             , Id          = MifareConfigurationNumber.First.GetId()
                                             , ConfigValue = (byte)MifareConfigurationNumber.First
                                             , ConfigType  = typeof(MifareConfigurationNumber)
                                             }
                                , new NameId { Name        = conf2?.Name ?? ConfigurationNames.Mf_Second
                                             , Id          = MifareConfigurationNumber.Second.GetId()
                                             , ConfigValue = (byte)MifareConfigurationNumber.Second
                                             , ConfigType  = typeof(MifareConfigurationNumber)
                                             }
                                , new NameId { Name        = conf3?.Name ?? ConfigurationNames.Mf_Third
                                             , Id          = MifareConfigurationNumber.Third.GetId()
                                             , ConfigValue = (byte)MifareConfigurationNumber.Third
                                             , ConfigType  = typeof(MifareConfigurationNumber)
                                             }
                                };

      return listOfConfiguration;
    }

    public CopyMfDataBase GetMifareCopyConfiguration()
    {
      // Copy configuration is not supported here; this method and SetMifareCopyConfiguration
      // always throw.
      throw new NotSupportedException();
    }

    public IList<NameId> GetRadioConfiguration()
    {
      // Two options. Once the device reports InUse after a change, the EM and Mifare choices are
      // masked.
      var listOfConfiguration =
        new List<NameId>
        {
          new NameId
          {
            Name        = ConfigurationNames.NotInUse, Id = RadioConfiguration.NotInUse.GetId(),
            ConfigValue = (byte)RadioConfiguration.NotInUse, ConfigType = typeof(RadioConfiguration)
          },
          new NameId
          {
            Name        = ConfigurationNames.InUse, Id = RadioConfiguration.InUse.GetId(),
            ConfigValue = (byte)RadioConfiguration.InUse, ConfigType = typeof(RadioConfiguration)
          }
        };

      return listOfConfiguration;
    }

    public void ReadAllInfo()
    {
      // No packet is sent first. On success, every cached setting and all three slots are replaced
      // together.
      this.MultiReadInfo(GeneralStrings.UnknownErrorReadingConfig
                       , GeneralStrings.LoadActualConfig
                       , readCommon: true
                       , readMifareFirst: true
                       , readMifareSecond: true
                       , readMifareThird: true
                       , readMifareForth: true
                       , null);
    }

    public void ResetRegistrera()
    {
      // The reset packet is sent first and everything is re-read, so the cache shows the state
      // after the reset. If the reset exchange fails, no read is attempted.
      this.MultiReadInfo(ErrorMessages.Reset
                       , StatusMessages.ResetRegistrera
                       , readCommon: true
                       , readMifareFirst: true
                       , readMifareSecond: true
                       , readMifareThird: true
                       , readMifareForth: true
                       , new ResetRegistreraPacket());
    }

    public void SetConfigCommon(IList<NameId> configuration)
    {
      // Each matching item runs its own MultiReadInfo round trip (send plus common read, then
      // OnStateChanged), so four items mean four exchanges. A failing item shows its error and the
      // loop goes on with the next. Items of any other ConfigType are ignored.
      foreach (NameId item in configuration)
      {
        if (item.ConfigType == typeof(EmConfiguration))
        {
          this.SetEmConfiguration((EmConfiguration)item.ConfigValue);
        }

        if (item.ConfigType == typeof(MifareConfigurationNumber))
        {
          this.SetMifareConfiguration((MifareConfigurationNumber)item.ConfigValue);
        }

        if (item.ConfigType == typeof(RadioConfiguration))
        {
          this.SetRadioConfiguration((RadioConfiguration)item.ConfigValue);
        }

        if (item.ConfigType == typeof(LineEndingMode))
        {
          this.SetLineEndingMode((LineEndingMode)item.ConfigValue);
        }
      }
    }

    public void SetCurrentEmConfigurationId(string value)
    {
      // Sets only the local field, with no device exchange. The first enum value whose id matches
      // wins, and an unmatched value leaves the field unchanged.
      foreach (EmConfiguration item in Enum.GetValues(typeof(EmConfiguration)))
      {
        if (item.GetId() == value)
        {
          _emConfiguration = item;
          break;
        }
      }
    }

    public void SetCurrentMifareConfigurationId(string value)
    {
      // Same lookup as the EM version: local only, with no change when no id matches.
      foreach (MifareConfigurationNumber item in Enum.GetValues(typeof(MifareConfigurationNumber)))
      {
        if (item.GetId() == value)
        {
          _mifareConfigurationNumber = item;
          break;
        }
      }
    }

    public void SetEmConfiguration(EmConfiguration requestedConfiguration)
    {
      // The field is not set from requestedConfiguration; it changes only when the following
      // common read reports the new value.
      this.SetConfigCommon(new SetEmConfigurationPacket(requestedConfiguration));
    }

    public void SetLineEndingMode(LineEndingMode mode)
    {
      this.SetConfigCommon(new SetLineEndingModePacket(mode));
    }

    public void SetMifareConfiguration(MifareConfigurationNumber requestedConfiguration)
    {
      this.SetConfigCommon(new SetMifareConfigurationPacket(requestedConfiguration));
    }

    public void SetMifareCopyConfiguration(CopyMfDataBase data)
    {
      throw new NotSupportedException();
    }

    public void SetRadioConfiguration(RadioConfiguration requestedConfiguration)
    {
      this.SetConfigCommon(new SetRadioConfigurationPacket(requestedConfiguration));
    }

    public void ShowMifareConfigDialog(int number)
    {
      MifareConfigurationNumber configurationNumber;
      // Maps the 1-based slot number to a slot; any other number throws before a dialog opens.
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
        default:
          throw new NotSupportedException($"This MifareSlot isn't supported");
      }

      // ShowDialog is modal, so this call returns only after the dialog closes.
      var dialog = new MifareConfig(this, configurationNumber);
      dialog.ShowDialog();
    }

    internal void SendMifareConfiguration(MifareConfigurationNumber configurationNumber, MifareConfiguration mifareConfiguration, Worker.EntryFunction onCompleteFunction, Worker.ErrorHandler onErrorFunction)
    {
      try
      {
        // Sends the slot contents, then reads the slot back so the cache holds what the device
        // stored. The cache changes only if both exchanges succeed.
        var packet = new Configuration2RegPacket(configurationNumber, mifareConfiguration);
        communicator.Communicate(packet);
        _currentMifareConfigurations[configurationNumber] = this.ReadMifareConfiguration(configurationNumber);
        // onCompleteFunction runs inside the try, so an exception it throws is also passed to
        // onErrorFunction.
        onCompleteFunction();
      }
      catch (Exception exception)
      {
        // On this path OnStateChanged is not raised.
        onErrorFunction(exception);
        return;
      }

      this.OnStateChanged();
    }

    protected void MultiReadInfo(string errorMessageTitle, string statusMessage, bool readCommon, bool readMifareFirst, bool readMifareSecond, bool readMifareThird, bool readMifareForth, PacketBase packet)
    {
      // Results are collected in locals and copied to fields only after every requested exchange
      // succeeds. A failure part way therefore leaves all cached settings and slots as they were.
      ReadInfoResponsePacket              infoPacket = null;
      ReadMifareConfigurationResponsePacket mifare1  = null;
      ReadMifareConfigurationResponsePacket mifare2  = null;
      ReadMifareConfigurationResponsePacket mifare3  = null;

      _communicationInProgress = true;
      Status                   = statusMessage;

      try
      {
        // The optional packet goes first so the reads see its effect. The order is packet, common
        // info, then slots one to three, and the first failure stops the rest.
        if (packet != null)
        {
          communicator.Communicate(packet);
        }

        if (readCommon)
        {
          infoPacket = this.ReadCommonInfoFromRegistrera();
        }

        if (readMifareFirst)
        {
          mifare1 = this.ReadMifareConfiguration(MifareConfigurationNumber.First);
        }

        if (readMifareSecond)
        {
          mifare2 = this.ReadMifareConfiguration(MifareConfigurationNumber.Second);
        }

        if (readMifareThird)
        {
          mifare3 = this.ReadMifareConfiguration(MifareConfigurationNumber.Third);
        }
      }
      catch (Exception e)
      {
        _communicationInProgress = false;
        // A missing device only updates the status text, while any other failure opens an error
        // dialog with the caller's title. Status is not set to Done, but OnStateChanged is still
        // raised with the busy flag already cleared.
        if (e is DeviceNotFoundException)
        {
          Status = e.Message;
        }
        else
        {
          this.ShowErrorMessage(errorMessageTitle, e.Message);
        }

        this.OnStateChanged();
        return;
      }

      if (readCommon)
      {
        // Device bytes are cast straight to the enums, and the firmware version is refreshed as
        // well.
        _emConfiguration         = (EmConfiguration)infoPacket.EmConfiguration;
        _mifareConfigurationNumber = (MifareConfigurationNumber)infoPacket.MifareConfiguration;
        _radioEnabled            = (RadioConfiguration)infoPacket.RadioActive;
        _lineEndingMode          = (LineEndingMode)infoPacket.LineEndingMode;
        _firmwareVersion = infoPacket.FirmwareVersion;
      }

      if (readMifareFirst)
      {
        _currentMifareConfigurations[MifareConfigurationNumber.First] = mifare1;
      }

      if (readMifareSecond)
      {
        _currentMifareConfigurations[MifareConfigurationNumber.Second] = mifare2;
      }

      if (readMifareThird)
      {
        _currentMifareConfigurations[MifareConfigurationNumber.Third] = mifare3;
      }

      // The busy flag is cleared before OnStateChanged, so handlers see the finished state.
      _communicationInProgress = false;
      Status                   = StatusMessages.Done;
      this.OnStateChanged();
    }

    private ReadInfoResponsePacket ReadCommonInfoFromRegistrera()
    {
      var infoPacket = new ReadInfoRequestPacket();
      // The reply bytes returned by Communicate are parsed by the response packet's constructor.
      var resArray   = communicator.Communicate(infoPacket);
      return new ReadInfoResponsePacket(resArray);
    }

    private ReadMifareConfigurationResponsePacket ReadMifareConfiguration(MifareConfigurationNumber mifareConfiguration)
    {
      // Same request and parse pattern as the common info read, for one slot.
      var infoPacket         = new ReadMifareConfigurationRequestPacket(mifareConfiguration);
      var resArray           = communicator.Communicate(infoPacket);
      return new ReadMifareConfigurationResponsePacket(resArray);
    }

    private void SetConfigCommon(PacketBase packet)
    {
      // Sends one setting packet and re-reads only the common info; cached slot contents stay as
      // they were.
      this.MultiReadInfo(ErrorMessages.UnknownErrorChangingConfig
                       , StatusMessages.ChangingConfig
                       , readCommon: true
                       , readMifareFirst: false
                       , readMifareSecond: false
                       , readMifareThird: false
                       , readMifareForth: false
                       , packet);
    }
  }
}
