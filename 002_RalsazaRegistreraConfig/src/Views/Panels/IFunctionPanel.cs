/*
 * Contract for a panel whose group boxes are listed by string id and can each report a selection.
 */
using Ralsaza.RegistreraConfig.Version.Interface;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Views.Panels
{
    public interface IFunctionPanel
    {
        IList<string> GetListOfGroupBoxId();

        /// <summary>
        /// Takes a group box id, such as one returned by GetListOfGroupBoxId.
        /// </summary>
        NameId GetSelected(string gbId);

        void NextItemInGb1();

        void NextItemInGb2();

        void NextItemInGb3();

        void NextItemInGb4();

        void ReloadTexts(bool doInitCheck = false);

        /// <summary>
        /// changeTo defaults to false when callers omit it.
        /// </summary>
        void Show(Control parent, IRegistreraConfigurator registrator, bool changeTo = false);
    }
}
