using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmPropertycloudMu
    {
        private IContainer components = null;
        private UITabControl TabMain;
        private TabPage TabProcess;
        private TabPage TabResult;
        private TabPage TabLogs;
        private UILabel LblCategory;
        private UIComboBox Category;
        private UILabel LblLimitResults;
        private UIIntegerUpDown LimitResults;
        private UILabel LblSaveToList;
        private UIComboTreeView SaveToList;
        private UIButton BtnAddList;
        private UIButton BtnRefreshList;
        private UILabel LblData;
        private UICheckBox IsDebug;
        private UICheckBox IsLoadImages;
        private UILabel LblOptions;
        private UIButton BtnOtherOptions;
        private UIButton BtnActions;
        private ContextMenuStrip MnActions;
        private ToolStripMenuItem MnClearCache;
        private ToolStripMenuItem MnTest;
        private UIButton BtnProses;
        private UIButton BtnContinue;
        private ProgressBar Progres;
        private ResultView Result;
        private UIButton BtnExportToExcel;
        private LogView Log;
        private System.Windows.Forms.Timer timerSaveSetting;
        private System.Windows.Forms.Timer timerSaveToDb;

        private void InitializeComponent()
        {
            this.components = new Container();
            this.TabMain = new UITabControl { Dock = DockStyle.Fill };
            this.TabProcess = new TabPage();
            this.TabResult = new TabPage();
            this.TabLogs = new TabPage();
            this.TabMain.TabPages.AddRange(new[] { this.TabProcess, this.TabResult, this.TabLogs });
            this.LblCategory = this.TabProcess.Place(new UILabel(), 15, 15, 120);
            this.Category = this.TabProcess.Place(new UIComboBox(), 140, 15, 220);
            this.LblLimitResults = this.TabProcess.Place(new UILabel(), 15, 50, 120);
            this.LimitResults = this.TabProcess.Place(new UIIntegerUpDown { Maximum = 100000, Value = 10 }, 140, 50, 100);
            this.LblSaveToList = this.TabProcess.Place(new UILabel(), 15, 85, 120);
            this.SaveToList = this.TabProcess.Place(new UIComboTreeView { LabelEdit = true }, 140, 85, 220, 100);
            this.BtnAddList = this.TabProcess.Place(new UIButton { Text = "+" }, 370, 85, 40, 28);
            this.BtnRefreshList = this.TabProcess.Place(new UIButton { Text = "↻" }, 370, 120, 40, 28);
            this.LblData = this.TabProcess.Place(new UILabel(), 15, 195, 120);
            this.IsDebug = this.TabProcess.Place(new UICheckBox(), 140, 195, 110);
            this.IsLoadImages = this.TabProcess.Place(new UICheckBox(), 260, 195, 150);
            this.LblOptions = this.TabProcess.Place(new UILabel(), 15, 230, 120);
            this.BtnOtherOptions = this.TabProcess.Place(new UIButton(), 140, 230, 140, 28);
            this.MnClearCache = new ToolStripMenuItem();
            this.MnTest = new ToolStripMenuItem();
            this.MnActions = new ContextMenuStrip(this.components);
            this.MnActions.Items.AddRange(new ToolStripItem[] { this.MnClearCache, this.MnTest });
            this.BtnActions = this.TabProcess.Place(new UIButton { ContextMenuStrip = this.MnActions }, 290, 230, 120, 28);
            this.BtnProses = this.TabProcess.Place(new UIButton(), 140, 280, 120, 35);
            this.BtnContinue = this.TabProcess.Place(new UIButton(), 270, 280, 120, 35);
            this.Progres = this.TabProcess.Place(new ProgressBar(), 15, 330, 450);
            this.Result = new ResultView { Dock = DockStyle.Fill };
            this.BtnExportToExcel = new UIButton { Dock = DockStyle.Bottom, Visible = false };
            this.TabResult.Controls.AddRange(new Control[] { this.Result, this.BtnExportToExcel });
            this.Log = new LogView { Dock = DockStyle.Fill };
            this.TabLogs.Controls.Add(this.Log);
            this.timerSaveSetting = new System.Windows.Forms.Timer(this.components);
            this.timerSaveToDb = new System.Windows.Forms.Timer(this.components);
            this.BtnAddList.Click += this.BtnAddList_Click;
            this.BtnOtherOptions.Click += this.BtnOtherOptions_Click;
            this.BtnProses.Click += this.BtnProses_Click;
            this.ClientSize = new Size(640, 420);
            this.Controls.Add(this.TabMain);
            this.Text = "Property listings";
        }
    }
}
