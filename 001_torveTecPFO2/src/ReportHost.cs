/*
 * Lays out the report window: File and Help menus wired to the host's click handlers, with Save
 * and Print Preview starting disabled, and a left dock panel that pins the settings page beside
 * the report grid and its bottom progress panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using App.Controls;
using App.Drawing;

namespace torveTec.PFO2
{
    /// <summary>
    /// Report window: the settings slide out on the left, the report grid and its results panel fill the rest.
    /// </summary>
    public partial class ReportHost
    {
        private LeftDockPanel reportSplitter;
        private App.Controls.TabPage settingsPage;
        private ListingControl reportList;

        /// <summary>
        /// Grid the current report fills and draws
        /// </summary>
        internal ListingControl ReportList
        {
            get { return reportList; }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new MenuStrip();
            this.fileMenuItem = new ToolStripMenuItem();
            this.openMenuItem = new ToolStripMenuItem();
            this.separator3 = new ToolStripSeparator();
            this.saveMenuItem = new ToolStripMenuItem();
            this.separator5 = new ToolStripSeparator();
            this.newWindowMenuItem = new ToolStripMenuItem();
            this.separator2 = new ToolStripSeparator();
            this.exitMenuItem = new ToolStripMenuItem();
            this.helpMenuItem = new ToolStripMenuItem();
            this.helpTopicMenuItem = new ToolStripMenuItem();
            this.imageList = new ImageList(this.components);
            this.reportSplitter = new LeftDockPanel();
            this.settingsPage = new App.Controls.TabPage();
            this.settingsControl = new RptSettingsCtrl();
            this.mainPanel = new Panel();
            this.reportList = new ListingControl();
            this.progressPanel = new ProgressPanel();
            this.menuStrip.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.fileMenuItem, this.helpMenuItem });
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.TabIndex = 0;
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.openMenuItem, this.separator3, this.saveMenuItem, this.separator5,
                this.newWindowMenuItem, this.separator2, this.exitMenuItem });
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "&File";
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Text = "&Open Report...";
            this.openMenuItem.Click += new EventHandler(this.OnOpenClick);
            this.saveMenuItem.Enabled = false;
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.Text = "&Save Report...";
            this.saveMenuItem.Click += new EventHandler(this.OnSaveClick);
            this.newWindowMenuItem.Enabled = false;
            this.newWindowMenuItem.Name = "newWindowMenuItem";
            this.newWindowMenuItem.Text = "Print Pre&view...";
            this.newWindowMenuItem.Click += new EventHandler(this.OnOpenAnotherClick);
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new EventHandler(this.OnExitClick);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.helpTopicMenuItem });
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Text = "&Help";
            this.helpTopicMenuItem.Name = "helpTopicMenuItem";
            this.helpTopicMenuItem.Text = "&Reports Help";
            this.helpTopicMenuItem.Click += new EventHandler(this.OnHelpClick);
            // 
            // reportSplitter
            // 
            this.reportSplitter.Content = this.mainPanel;
            this.reportSplitter.Controls.Add(this.mainPanel);
            this.reportSplitter.PinHandler.Add(this.settingsPage);
            this.reportSplitter.Dock = DockStyle.Fill;
            this.reportSplitter.MaxWidth = 400;
            this.reportSplitter.BarWidth = 295;
            this.reportSplitter.Vertical = true;
            this.reportSplitter.Name = "reportSplitter";
            this.reportSplitter.TabIndex = 1;
            // 
            // settingsPage
            // 
            this.settingsPage.Controls.Add(this.settingsControl);
            this.settingsPage.Name = "settingsPage";
            this.settingsPage.Caption = "Settings";
            this.settingsPage.Title = "Report Settings";
            this.settingsControl.Dock = DockStyle.Fill;
            this.settingsControl.Name = "settingsControl";
            this.settingsControl.TabIndex = 0;
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.reportList);
            this.mainPanel.Controls.Add(this.progressPanel);
            this.mainPanel.Name = "mainPanel";
            this.reportList.Dock = DockStyle.Fill;
            this.reportList.Name = "reportList";
            this.reportList.TabIndex = 0;
            this.progressPanel.Dock = DockStyle.Bottom;
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new Size(400, 210);
            this.progressPanel.TabIndex = 1;
            // 
            // ReportHost
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.reportSplitter);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new Size(610, 450);
            this.Name = "ReportHost";
            this.ShowInTaskbar = false;
            this.Text = "Reports";
            this.menuStrip.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
