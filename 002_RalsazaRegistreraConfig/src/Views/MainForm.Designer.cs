using Ralsaza.RegistreraConfig.Version.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace Ralsaza.RegistreraConfig.Views
{
    public partial class MainForm
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        // Required method for Designer support - do not modify
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.konfigureraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeMifarekonfigureringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.twoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.threeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createMifarekonfigurationskortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetRegistreraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EnglishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SwedishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutProgrammetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlFunctionMode = new System.Windows.Forms.Panel();
            this.cboFunctionMode = new System.Windows.Forms.ComboBox();
            this.lblFunctionMode = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.pnlDock = new System.Windows.Forms.Panel();
            this.pnlConfigCard = new System.Windows.Forms.Panel();
            this.lblConfigCardConfigName = new System.Windows.Forms.Label();
            this.lblCreateConfigCard = new System.Windows.Forms.Label();
            this.lblConfigCard = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.pnlFunctionMode.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlConfigCard.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.konfigureraToolStripMenuItem,
            this.helpMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(750, 28);
            this.menuStrip1.TabIndex = 8;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // konfigureraToolStripMenuItem
            // 
            this.konfigureraToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeMifarekonfigureringToolStripMenuItem,
            this.createMifarekonfigurationskortToolStripMenuItem,
            this.resetRegistreraToolStripMenuItem});
            this.konfigureraToolStripMenuItem.Name = "konfigureraToolStripMenuItem";
            this.konfigureraToolStripMenuItem.Size = new System.Drawing.Size(72, 24);
            this.konfigureraToolStripMenuItem.Text = "Verktyg";
            // 
            // changeMifarekonfigureringToolStripMenuItem
            // 
            this.changeMifarekonfigureringToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oneToolStripMenuItem,
            this.twoToolStripMenuItem,
            this.threeToolStripMenuItem,
            this.fourToolStripMenuItem});
            this.changeMifarekonfigureringToolStripMenuItem.Name = "changeMifarekonfigureringToolStripMenuItem";
            this.changeMifarekonfigureringToolStripMenuItem.Size = new System.Drawing.Size(298, 26);
            this.changeMifarekonfigureringToolStripMenuItem.Text = "Ändra Mifare-konfigurering";
            // 
            // oneToolStripMenuItem
            // 
            this.oneToolStripMenuItem.Name = "oneToolStripMenuItem";
            this.oneToolStripMenuItem.Size = new System.Drawing.Size(224, 26);
            this.oneToolStripMenuItem.Text = "One...";
            this.oneToolStripMenuItem.Click+= new System.EventHandler(this.EttToolStripMenuItem_Click);
            // 
            // twoToolStripMenuItem
            // 
            this.twoToolStripMenuItem.Name = "twoToolStripMenuItem";
            this.twoToolStripMenuItem.Size = new System.Drawing.Size(224, 26);
            this.twoToolStripMenuItem.Text = "Two...";
            this.twoToolStripMenuItem.Click+= new System.EventHandler(this.TwoToolStripMenuItem_Click);
            // 
            // threeToolStripMenuItem
            // 
            this.threeToolStripMenuItem.Name = "threeToolStripMenuItem";
            this.threeToolStripMenuItem.Size = new System.Drawing.Size(224, 26);
            this.threeToolStripMenuItem.Text = "Three...";
            this.threeToolStripMenuItem.Click+= new System.EventHandler(this.ThreeToolStripMenuItem_Click);

            this.fourToolStripMenuItem.Name = "fourToolStripMenuItem";
            this.fourToolStripMenuItem.Size = new System.Drawing.Size(224, 26);
            this.fourToolStripMenuItem.Text = "Four...";
            this.fourToolStripMenuItem.Click+= new System.EventHandler(this.FourToolStripMenuItem_Click);
            // 
            // createMifarekonfigurationskortToolStripMenuItem
            // 
            this.createMifarekonfigurationskortToolStripMenuItem.Name = "createMifarekonfigurationskortToolStripMenuItem";
            this.createMifarekonfigurationskortToolStripMenuItem.Size = new System.Drawing.Size(298, 26);
            this.createMifarekonfigurationskortToolStripMenuItem.Text = "Skapa Mifare-konfigurtionskort";
            this.createMifarekonfigurationskortToolStripMenuItem.Click += new System.EventHandler(this.CreateConfigCardToolStripMenuItem_Click);
            // 
            // resetRegistreraToolStripMenuItem
            // 
            this.resetRegistreraToolStripMenuItem.Name = "resetRegistreraToolStripMenuItem";
            this.resetRegistreraToolStripMenuItem.Size = new System.Drawing.Size(298, 26);
            this.resetRegistreraToolStripMenuItem.Text = "Nollställ registrera...";
            this.resetRegistreraToolStripMenuItem.Click += new System.EventHandler(this.ResetRegistreraToolStripMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentMenuItem,
            this.LanguageToolStripMenuItem,
            this.aboutProgrammetToolStripMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(59, 24);
            this.helpMenuItem.Text = "Hjälp";
            // 
            // LanguageToolStripMenuItem
            // 
            this.LanguageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EnglishToolStripMenuItem,
            this.SwedishToolStripMenuItem});
            this.LanguageToolStripMenuItem.Name = "LanguageToolStripMenuItem";
            this.LanguageToolStripMenuItem.Size = new System.Drawing.Size(213, 26);
            this.LanguageToolStripMenuItem.Text = "Språk...";
            // 
            // EnglishToolStripMenuItem
            // 
            this.EnglishToolStripMenuItem.Name = "EnglishToolStripMenuItem";
            this.EnglishToolStripMenuItem.Size = new System.Drawing.Size(150, 26);
            this.EnglishToolStripMenuItem.Text = "Engelska";
            this.EnglishToolStripMenuItem.Click += new System.EventHandler(this.EnglishToolStripMenuItem_Click);
            // 
            // SwedishToolStripMenuItem
            // 
            this.SwedishToolStripMenuItem.Name = "SwedishToolStripMenuItem";
            this.SwedishToolStripMenuItem.Size = new System.Drawing.Size(150, 26);
            this.SwedishToolStripMenuItem.Text = "Svenska";
            this.SwedishToolStripMenuItem.Click += new System.EventHandler(this.SwedishToolStripMenuItem_Click);
            // 
            // aboutProgrammetToolStripMenuItem
            // 
            this.aboutProgrammetToolStripMenuItem.Name = "aboutProgrammetToolStripMenuItem";
            this.aboutProgrammetToolStripMenuItem.Size = new System.Drawing.Size(213, 26);
            this.aboutProgrammetToolStripMenuItem.Text = "Om programmet...";
            this.aboutProgrammetToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // helpContentMenuItem
            // 
            this.helpContentMenuItem.Name = "helpContentMenuItem";
            this.helpContentMenuItem.Size = new System.Drawing.Size(173, 22);
            this.helpContentMenuItem.Text = "Help content";
            this.helpContentMenuItem.Click += new System.EventHandler(this.HelpContentMenuItem_Click);
            // 
            // pnlFunctionMode
            // 
            this.pnlFunctionMode.Controls.Add(this.cboFunctionMode);
            this.pnlFunctionMode.Controls.Add(this.lblFunctionMode);
            this.pnlFunctionMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFunctionMode.Location = new System.Drawing.Point(0, 28);
            this.pnlFunctionMode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlFunctionMode.Name = "pnlFunctionMode";
            this.pnlFunctionMode.Size = new System.Drawing.Size(750, 41);
            this.pnlFunctionMode.TabIndex = 10;
            // 
            // cboFunctionMode
            // 
            this.cboFunctionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFunctionMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboFunctionMode.FormattingEnabled = true;
            this.cboFunctionMode.Location = new System.Drawing.Point(113, 9);
            this.cboFunctionMode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cboFunctionMode.Name = "cboFunctionMode";
            this.cboFunctionMode.Size = new System.Drawing.Size(223, 24);
            this.cboFunctionMode.TabIndex = 1;
            this.cboFunctionMode.SelectedIndexChanged += new System.EventHandler(this.CboFunctionMode_SelectedIndexChanged);
            // 
            // lblFunctionMode
            // 
            this.lblFunctionMode.AutoSize = true;
            this.lblFunctionMode.Location = new System.Drawing.Point(11, 12);
            this.lblFunctionMode.Name = "lblFunctionMode";
            this.lblFunctionMode.Size = new System.Drawing.Size(91, 16);
            this.lblFunctionMode.TabIndex = 0;
            this.lblFunctionMode.Text = "Funktionsläge";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Controls.Add(this.btnConfigure);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 367);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(750, 40);
            this.panel1.TabIndex = 14;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(4, 6);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(544, 28);
            this.lblStatus.TabIndex = 14;
            this.lblStatus.Text = "Status";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnConfigure
            // 
            this.btnConfigure.Enabled = false;
            this.btnConfigure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfigure.Location = new System.Drawing.Point(675, 2);
            this.btnConfigure.Margin = new System.Windows.Forms.Padding(4);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(69, 33);
            this.btnConfigure.TabIndex = 13;
            this.btnConfigure.Text = "Sänd";
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.BtnConfigure_Click);
            // 
            // pnlDock
            // 
            this.pnlDock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDock.Location = new System.Drawing.Point(0, 69);
            this.pnlDock.Margin = new System.Windows.Forms.Padding(4);
            this.pnlDock.Name = "pnlDock";
            this.pnlDock.Size = new System.Drawing.Size(750, 298);
            this.pnlDock.TabIndex = 15;
            // 
            // pnlConfigCard
            // 
            this.pnlConfigCard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlConfigCard.Controls.Add(this.lblConfigCardConfigName);
            this.pnlConfigCard.Controls.Add(this.lblCreateConfigCard);
            this.pnlConfigCard.Controls.Add(this.lblConfigCard);
            this.pnlConfigCard.Location = new System.Drawing.Point(185, 142);
            this.pnlConfigCard.Margin = new System.Windows.Forms.Padding(4);
            this.pnlConfigCard.Name = "pnlConfigCard";
            this.pnlConfigCard.Size = new System.Drawing.Size(266, 123);
            this.pnlConfigCard.TabIndex = 17;
            this.pnlConfigCard.Visible = false;
            // 
            // lblConfigCardConfigName
            // 
            this.lblConfigCardConfigName.Location = new System.Drawing.Point(4, 47);
            this.lblConfigCardConfigName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblConfigCardConfigName.Name = "lblConfigCardConfigName";
            this.lblConfigCardConfigName.Size = new System.Drawing.Size(256, 28);
            this.lblConfigCardConfigName.TabIndex = 17;
            this.lblConfigCardConfigName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCreateConfigCard
            // 
            this.lblCreateConfigCard.Location = new System.Drawing.Point(4, 21);
            this.lblCreateConfigCard.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCreateConfigCard.Name = "lblCreateConfigCard";
            this.lblCreateConfigCard.Size = new System.Drawing.Size(256, 28);
            this.lblCreateConfigCard.TabIndex = 16;
            this.lblCreateConfigCard.Text = "Create configurationscard";
            this.lblCreateConfigCard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblConfigCard
            // 
            this.lblConfigCard.Location = new System.Drawing.Point(4, 80);
            this.lblConfigCard.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblConfigCard.Name = "lblConfigCard";
            this.lblConfigCard.Size = new System.Drawing.Size(256, 28);
            this.lblConfigCard.TabIndex = 15;
            this.lblConfigCard.Text = "Set card on device";
            this.lblConfigCard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 407);
            this.Controls.Add(this.pnlConfigCard);
            this.Controls.Add(this.pnlDock);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlFunctionMode);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "AlmeLio konfigurering";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlFunctionMode.ResumeLayout(false);
            this.pnlFunctionMode.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pnlConfigCard.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
      }

        #endregion

        System.Windows.Forms.Timer _FindDeviceTimer;
        private bool _oldDeviceFound = false;
    public bool _oldVersion;
    IRegistreraConfigurator _registreraConfigurator;
    IRegistreraConfigurator _registreraConfiguratorB1;
    Panels.Version.FunctionModeBase _functionModebase;
    public string _version;

    private MenuStrip menuStrip1;
    private ToolStripMenuItem konfigureraToolStripMenuItem;
    private ToolStripMenuItem changeMifarekonfigureringToolStripMenuItem;
    internal ToolStripMenuItem oneToolStripMenuItem;
    internal ToolStripMenuItem twoToolStripMenuItem;
    internal ToolStripMenuItem threeToolStripMenuItem;
    private ToolStripMenuItem resetRegistreraToolStripMenuItem;
        private ToolStripMenuItem aboutProgrammetToolStripMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem helpContentMenuItem;
        private Panel pnlFunctionMode;
    private ComboBox cboFunctionMode;
    private Label lblFunctionMode;
    private Panel panel1;
    private Label lblStatus;
    private Button btnConfigure;
    private Panel pnlDock;
    public Panel pnlConfigCard;
    private Label lblConfigCard;
    private ToolStripMenuItem LanguageToolStripMenuItem;
    private ToolStripMenuItem EnglishToolStripMenuItem;
    private ToolStripMenuItem SwedishToolStripMenuItem;
    private Label lblConfigCardConfigName;
    private Label lblCreateConfigCard;
    public  ToolStripMenuItem createMifarekonfigurationskortToolStripMenuItem;
    public ToolStripMenuItem fourToolStripMenuItem;
    Panels.Version.B1.CopyMfMode _copyMfMode;
  }
}
