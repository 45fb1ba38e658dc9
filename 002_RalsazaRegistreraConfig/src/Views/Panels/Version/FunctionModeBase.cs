/*
 * Serves as the base user control for function-mode panels that present configuration choices as
 * radio buttons inside tagged group boxes. Show stores the configurator, docks the panel into its
 * parent and loads the enum-to-id list; descendants then fill group boxes through PopulateGb and
 * override ReloadTexts. Lookups walk group boxes recursively by their Tag, matched ignoring case,
 * and find radio buttons by the Id of the NameId in their Tag. SetColorOnActiveConfiguration and
 * GetActiveMifareConfiguration throw if called before Show has loaded the list, and
 * EnableDisableBasedOnDoormanDF ties the Mifare selection to a main-form menu item and persisted
 * settings.
 */
using Ralsaza.RegistreraConfig.Properties;
using Ralsaza.RegistreraConfig.Version.A6;
using Ralsaza.RegistreraConfig.Version.Interface;
using Ralsaza.RegistreraConfig.Views.Forms.B1;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Views.Panels.Version
{
    public class FunctionModeBase : UserControl, IFunctionPanel
    {
        protected const int BETWEEN = 6;
        protected const int RBHEIGHT = 17;
        protected const int TOP = 19;

        /// <summary>
        /// Set by descendants after their first fill so that later Show calls skip building the
        /// groups again.
        /// </summary>
        protected bool _IsPopulated = false;
        /// <summary>
        /// Pairs of group-box tag and radio-button id naming the active configuration; null until
        /// Show calls InitializeEnumToIdList.
        /// </summary>
        protected IList<(string, string)> _EnumToIdList;
        protected IRegistreraConfigurator _registreraConfigurator;

        /// <summary>
        /// Overwritten with the configurator's version, or an empty string, each time
        /// GetRadioButtonsInGroupBoxWithId runs.
        /// </summary>
        public string registreraVersion;

        private IContainer components = null;

        public FunctionModeBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks and colors red the buttons that the enum-to-id list marks as active.
        /// </summary>
        public virtual void CheckDefaultRadioButton(bool doInitCheck = true)
        {
            SetColorOnActiveConfiguration(Color.Red);
        }

        /// <summary>
        /// Returns null when the group is not found or none of its listed buttons is checked; a
        /// "DOORMAN DE" button hidden for the listed versions is never returned.
        /// </summary>
        public Control GetCheckedRadioButtonInGroupBox(string groupBoxId)
        {
            GroupBox groupBox = GetGroupBox(groupBoxId);

            foreach (RadioButton rb in GetRadioButtonsInGroupBoxWithId(groupBox))
            {
                if (rb.Checked)
                {
                    return rb;
                }
            }
            return null;
        }

        /// <summary>
        /// Tags are collected depth first, so a nested group's tag precedes its parent's, and each
        /// tag appears once.
        /// </summary>
        public IList<string> GetListOfGroupBoxId()
        {
            List<string> strings = new List<string>();
            GetListOfGroupBox(Controls, ref strings);
            return strings;
        }

        /// <summary>
        /// Nested group boxes are searched before this box's own buttons, and those buttons count
        /// only when this box's Tag equals gbId exactly, with case mattering, unlike GetGroupBox.
        /// </summary>
        public NameId GetSelected(string gbId, GroupBox gb)
        {
            RadioButton rb = null;
            foreach (var c in gb.Controls)
            {
                var gBox = c as GroupBox;
                if (gBox != null)
                {
                    var nid = GetSelected(gbId, gBox);
                    if (nid != null)
                    {
                        return nid;
                    }
                }
                if (gb.Tag != null && gb.Tag.ToString() == gbId)
                {
                    rb = c as RadioButton;
                    if (rb != null && rb.Checked && rb.Tag != null)
                    {
                        return (NameId)rb.Tag;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches top-level group boxes recursively, then loose radio buttons on the panel
        /// itself. Any hit found inside a group box is also written to
        /// MifareConfig.CurrentMainMifareSetting, whatever gbId is, so querying "Radio" sets that
        /// value to the selected radio id.
        /// </summary>
        public NameId GetSelected(string gbId)
        {
            foreach (var c in Controls)
            {
                var gb = c as GroupBox;
                NameId nid;

                if (gb != null)
                {
                    nid = GetSelected(gbId, gb);
                    if (nid != null)
                    {
                        MifareConfig.CurrentMainMifareSetting = nid.Id;
                        return nid;
                    }
                }

                RadioButton rb = c as RadioButton;
                if (rb != null && rb.Checked && rb.Tag != null)
                {
                    return (NameId)rb.Tag;
                }
            }
            return null;
        }

        public virtual void InitializeEnumToIdList()
        {
            _EnumToIdList = _registreraConfigurator.GetEnumIdList();
        }

        public virtual void NextItemInGb1()
        {
        }

        public virtual void NextItemInGb2()
        {
        }

        public virtual void NextItemInGb3()
        {
        }

        public virtual void NextItemInGb4()
        {
        }

        /// <summary>
        /// The base throws NotSupportedException, so each descendant that is asked to reload its
        /// texts has to override this.
        /// </summary>
        public virtual void ReloadTexts(bool doInitCheck = false)
        {
            throw new NotSupportedException("Implement me in descendant.");
        }

        /// <summary>
        /// InitializeEnumToIdList runs last, so overrides that call the base first can rely on both
        /// _EnumToIdList and _registreraConfigurator.
        /// </summary>
        public virtual void Show(Control parent, IRegistreraConfigurator registrator, bool changeTo = false)
        {
            _registreraConfigurator = registrator;
            Parent = parent;
            Dock = DockStyle.Fill;
            Visible = true;
            InitializeEnumToIdList();
        }

        protected void CheckDefaultFor(GroupBox gb, string id, string checkedOverrideId = "")
        {
            RadioButton rb = GetRadioButtonWithIdInGroupBox(gb, string.IsNullOrEmpty(checkedOverrideId) ? id : checkedOverrideId);
        }

        protected virtual void ClearGb(GroupBox gb)
        {
            gb.Controls.Clear();
        }

        /// <summary>
        /// Returns the first button whose NameId.Id equals id ignoring case, or null; buttons
        /// without a Tag are skipped.
        /// </summary>
        protected RadioButton GetRadioButtonWithIdInGroupBox(GroupBox gb, string id)
        {
            foreach (var c in gb.Controls)
            {
                var rb = c as RadioButton;
                if (rb != null && rb.Tag != null)
                {
                    var nid = (NameId)rb.Tag;
                    if (nid.Id.Equals(id, StringComparison.CurrentCultureIgnoreCase)) return rb;
                }
            }
            return null;
        }

        protected NameId GetSelectedNameId(RadioButton rb)
        {
            if (rb != null && rb.Checked && rb.Tag != null)
            {
                return (NameId)rb.Tag;
            }
            return null;
        }

        /// <summary>
        /// These overloads turn an optional enum into its id via GetId; a null enum becomes a null
        /// default, which PopulateGb matches only against a null NameId or a null Id.
        /// </summary>
        protected void PopulateGb(IList<NameId> list, GroupBox gb, MifareConfigurationNumber? defaultCheck)
        {
            PopulateGb(list, gb, defaultCheck.HasValue ? defaultCheck.Value.GetId() : null);
        }

        protected void PopulateGb(IList<NameId> list, GroupBox gb, EmConfiguration? defaultCheck)
        {
            PopulateGb(list, gb, defaultCheck.HasValue ? defaultCheck.Value.GetId() : null);
        }

        protected void PopulateGbB1(IList<NameId> list, GroupBox gb, Ralsaza.RegistreraConfig.Version.B1.MifareConfigurationNumber? defaultCheck)
        {
            PopulateGb(list, gb, defaultCheck.HasValue ? defaultCheck.Value.GetId() : null);
        }

        protected void PopulateGbB1(IList<NameId> list, GroupBox gb, Ralsaza.RegistreraConfig.Version.B1.EmConfiguration? defaultCheck)
        {
            PopulateGb(list, gb, defaultCheck.HasValue ? defaultCheck.Value.GetId() : null);
        }

        /// <summary>
        /// Refreshes the main form's menus, then decides whether
        /// createMifarekonfigurationskortToolStripMenuItem is enabled and stores the result in
        /// DoormanDFChecked.
        /// </summary>
        public void EnableDisableBasedOnDoormanDF()
        {
            Program.MainForm.EnableDisableMenus();

            NameId selectedNameId = GetSelected("Mifare");
            string activeMifareConfiguration = GetActiveMifareConfiguration();
            var btnToSwitch = Program.MainForm.createMifarekonfigurationskortToolStripMenuItem;

            // DoormanDFChecked is recomputed only when the selected Mifare entry's Name equals the
            // active configuration string; otherwise the stored flag decides the item's state and
            // is saved back unchanged.
            if (selectedNameId != null && selectedNameId.Name == activeMifareConfiguration)
            {
                // The item is disabled for id "NOT", for "FIR", "SEC" or "THI" when their matching
                // setting is true, and for "FOR" when DoormanDFFORTHNotChecked is false; for
                // example, id "SEC" with DoormanDFSECONDChecked false leaves it enabled.
                if (selectedNameId != null && (selectedNameId.Id == "NOT" ||
                    (Settings.Default.DoormanDFFIRSTChecked && selectedNameId.Id == "FIR") ||
                    (Settings.Default.DoormanDFSECONDChecked && selectedNameId.Id == "SEC") ||
                    (Settings.Default.DoormanDFTHIRDChecked && selectedNameId.Id == "THI") ||
                    (!Settings.Default.DoormanDFFORTHNotChecked && selectedNameId.Id == "FOR")))
                {
                    btnToSwitch.Enabled = false;
                    Settings.Default.DoormanDFChecked = true;
                    Settings.Default.Save();
                }
                else
                {
                    btnToSwitch.Enabled = true;
                    Settings.Default.DoormanDFChecked = false;
                    Settings.Default.Save();
                }
            }

            else if (Settings.Default.DoormanDFChecked)
            {
                btnToSwitch.Enabled = false;
                Settings.Default.DoormanDFChecked = true;
                Settings.Default.Save();
            }

            else if (!Settings.Default.DoormanDFChecked)
            {
                btnToSwitch.Enabled = true;
                Settings.Default.DoormanDFChecked = false;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Looks only in the group tagged "Mifare", once per known group id. Each pair whose first
        /// item matches that tag replaces rbResult with the button for its second item, and
        /// activeMifare takes the Tag text of the latest non-null result. With no group ids or no
        /// match, the result stays an empty string.
        /// </summary>
        public string GetActiveMifareConfiguration()
        {
            IList<string> groupBoxIdList = GetListOfGroupBoxId();
            string activeMifare = "";

            if (_EnumToIdList == null)
            {
                throw new NotSupportedException("_EnumToIdList is null");
            }

            foreach (string gid in groupBoxIdList)
            {
                RadioButton rbResult = null;
                GroupBox groupBox = GetGroupBox("Mifare");

                if (_EnumToIdList != null)
                {
                    foreach ((string, string) pair in _EnumToIdList) // Tag on groupbox : tag on radiobutton
                    {
                        string sourceGroupBoxName = pair.Item1;
                        string targetRadioButtonName = pair.Item2;

                        if (((string)groupBox.Tag).Equals(sourceGroupBoxName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            rbResult = GetRadioButtonWithIdInGroupBox(groupBox, targetRadioButtonName);
                        }

                        if (rbResult != null)
                        {
                            activeMifare = rbResult.Tag.ToString();
                        }
                    }
                }
            }
            return activeMifare;
        }

        protected void PopulateGb(IList<NameId> list, GroupBox gb, string defaultCheck)
        {
            int i = -1;
            foreach (NameId nid in list)
            {
                i++;
                // The i-th button, counting from zero, sits at x = BETWEEN and y = TOP + i *
                // (RBHEIGHT + BETWEEN); the third one is at y = 19 + 2 * 23 = 65.
                RadioButton rb = new RadioButton()
                {
                    Parent = gb,
                    Tag = nid,
                    Text = nid.Name,
                    Location = new Point(BETWEEN, TOP + (i * RBHEIGHT) + (i * BETWEEN)),
                    Size = new Size(255, 24),
                };
                rb.CheckedChanged += Rb_CheckedChanged;
                // The handler is already attached, so checking the default here raises
                // CheckedChanged and reports the selection through Rb_CheckedChanged unless
                // InternalChangeState.DontReactToChanges is set.
                if (nid?.Id == defaultCheck)
                {
                    rb.Checked = true;
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires for the button turning off as well as the one turning on; the one
        /// turning off passes null to InternalChangeState.Changed.
        /// </summary>
        protected virtual void Rb_CheckedChanged(object sender, EventArgs e)
        {
            if (!InternalChangeState.DontReactToChanges)
            {
                InternalChangeState.Changed(GetSelectedNameId(sender as RadioButton));
            }
        }

        protected virtual void ReloadTexts(GroupBox gb, IList<NameId> config, bool doInitCheck)
        {
            ClearGb(gb);
        }

        /// <summary>
        /// For every tagged group, resets all listed buttons to the default text color. It then
        /// checks and colors the button named by the first pair whose group tag matches, ignoring
        /// case, and whose id is found. Groups with no such pair keep their current selection but
        /// lose any color.
        /// </summary>
        protected void SetColorOnActiveConfiguration(Color color)
        {
            IList<string> groupBoxIdList = GetListOfGroupBoxId();

            if (_EnumToIdList == null)
            {
                throw new NotSupportedException("_EnumToIdList is null");
            }

            foreach (string gid in groupBoxIdList)
            {
                RadioButton rbResult = null;
                GroupBox groupBox = GetGroupBox(gid);
                foreach (RadioButton rb in GetRadioButtonsInGroupBoxWithId(groupBox))
                {
                    rb.ForeColor = SystemColors.ControlText; // OK to clear each previous marked one
                }

                if (_EnumToIdList != null)
                {
                    foreach ((string, string) pair in _EnumToIdList) // Tag on groupbox : tag on radiobutton
                    {
                        string sourceGroupBoxName = pair.Item1;
                        string targetRadioButtonName = pair.Item2;

                        if (((string)groupBox.Tag).Equals(sourceGroupBoxName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            rbResult = GetRadioButtonWithIdInGroupBox(groupBox, targetRadioButtonName);
                        }

                        if (rbResult != null)
                        {
                            rbResult.Checked = true;
                            rbResult.ForeColor = color;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A match nested deeper wins over the outer box, and only group boxes are descended into.
        /// </summary>
        private GroupBox GetGroupBox(string id)
        {
            foreach (var c in Controls)
            {
                var gb = c as GroupBox;
                if (gb != null)
                {
                    var nestedGb = GetGroupBox(id, gb.Controls);
                    if (nestedGb != null) return nestedGb;
                    if (gb.Tag != null && gb.Tag.ToString().Equals(id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return gb;
                    }
                }
            }
            return null;
        }

        private GroupBox GetGroupBox(string id, Control.ControlCollection controls)
        {
            foreach (var c in controls)
            {
                var gb = c as GroupBox;
                if (gb != null)
                {
                    var nestedGb = GetGroupBox(id, gb.Controls);
                    if (nestedGb != null) return nestedGb;
                    if (gb.Tag != null && gb.Tag.ToString().Equals(id, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return gb;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Duplicates are detected by the tag's string form, so a tag shared by two group boxes is
        /// listed once.
        /// </summary>
        private void GetListOfGroupBox(Control.ControlCollection controls, ref List<string> strings)
        {
            foreach (var c in controls)
            {
                var gb = c as GroupBox;
                if (gb != null && gb.Controls.Count > 0)
                {
                    GetListOfGroupBox(gb.Controls, ref strings);
                }
                if (gb != null && gb.Tag != null && !strings.Contains(gb.Tag.ToString()))
                {
                    strings.Add(gb.Tag as string);
                }
            }
        }

        /// <summary>
        /// Only buttons that carry a Tag are returned, and a null group gives an empty list.
        /// </summary>
        private IList<RadioButton> GetRadioButtonsInGroupBoxWithId(GroupBox gb)
        {
            var radioButtons = new List<RadioButton>();
            var versionsToHideRadioButton = new List<string>() { "A1", "A2", "A3", "A4", "A5", "A6", "A7", "B0" };
            registreraVersion = _registreraConfigurator != null ? _registreraConfigurator.RegistreraVersion : string.Empty;

            if (gb != null)
            {
                foreach (var c in gb.Controls)
                {
                    var rb = c as RadioButton;
                    if (rb != null && rb.Tag != null)
                    {
                        // A button is added once, unless it is hidden for a listed version.
                        if (!versionsToHideRadioButton.Contains(registreraVersion) || rb.Text != "DOORMAN DE")
                        {
                            radioButtons.Add(rb);
                        }
                    }
                }
            }
            return radioButtons;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // FunctionModeBase
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "FunctionModeBase";
            Size = new Size(619, 311);
            ResumeLayout(false);
        }
    }
}
