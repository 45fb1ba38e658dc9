/*
 * The common surface of the configurators that RegistreraConfiguratorFactory hands out for A3, A6
 * and B1 firmware. State is read as strings (current configuration Ids, function mode, version and
 * status) and as flags for device contact and ongoing communication. The choices for each setting
 * come back as NameId lists. Methods read all info, reset the device, set configuration values and
 * create a config card, while the two events report status text and state changes.
 */
using Ralsaza.RegistreraConfig.Views.Panels;
using System;
using System.Collections.Generic;

namespace Ralsaza.RegistreraConfig.Version.Interface
{
    public interface IRegistreraConfigurator
    {
        event EventHandler ChangeStatusText;
        event EventHandler StateChanged;

        CopyMfDataBase ActualCopyConfiguration { get; set; }
        bool CommunicationInProgress { get; }
        bool ContactWithOldDevice { get; }
        bool ContactWithRegistrera { get; }
        string GetCurrentEmConfigurationId { get; }
        string GetCurrentLineEndingConfigurationId { get; }
        string GetCurrentMifareConfigurationId { get; }
        string GetCurrentMifareConfigurationName { get; }
        string GetCurrentRadioConfigurationId { get; }
        string RegistreraFunctionMode { get; }
        string RegistreraVersion { get; }
        string Status { get; }

        void CreateConfigCard();
        IList<NameId> GetEmConfiguration();
        /// <summary>
        /// Unlike the other list getters, this returns name and Id tuples rather than NameId
        /// objects.
        /// </summary>
        IList<(string Name, string Id)> GetEnumIdList();
        IFunctionPanel GetFunctionModePanel(byte configValue);
        IList<NameId> GetFunctionModes();
        IList<NameId> GetLineEndingConfiguration();
        IList<NameId> GetMifareConfiguration();
        CopyMfDataBase GetMifareCopyConfiguration();
        IList<NameId> GetRadioConfiguration();
        bool IsEventHandlerRegistered();
        void ReadAllInfo();
        void ResetRegistrera();
        void SetConfigCommon(IList<NameId> configuration);
        void SetCurrentEmConfigurationId(string value);
        void SetCurrentMifareConfigurationId(string value);
        void SetMifareCopyConfiguration(CopyMfDataBase data);
        void ShowMifareConfigDialog(int number);
    }
}
