using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin;

partial class FrmPropertycloudMuSetting
{
    private void InitializeComponent()
    {
        components = new Container();
        Tab1 = new UITabControl { Dock = DockStyle.Fill };
        TabOptions = new TabPage();
        TabFilters = new TabPage();
        Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });
        LblLogin = TabOptions.Place(new UILabel(), 10, 10, 400);
        LblUsername = TabOptions.Place(new UILabel(), 20, 40, 110);
        Username = TabOptions.Place(new UITextBox(), 140, 40, 200);
        LblPassword = TabOptions.Place(new UILabel(), 20, 70, 110);
        Password = TabOptions.Place(new UITextBox { UseSystemPasswordChar = true }, 140, 70, 200);
        LblOptions = TabOptions.Place(new UILabel(), 10, 105, 400);
        IsSaveOnlyHasPhone = TabOptions.Place(new UICheckBox(), 20, 135, 320);
        LblInterval = TabOptions.Place(new UILabel(), 10, 170, 400);
        LblIntervalList = TabOptions.Place(new UILabel(), 20, 200, 110);
        IntervalListMin = TabOptions.Place(new UITextBox(), 140, 200, 50);
        uiLabel11 = TabOptions.Place(new UILabel { Text = "-" }, 195, 200, 15);
        IntervalListMax = TabOptions.Place(new UITextBox(), 215, 200, 50);
        LblSecond1 = TabOptions.Place(new UILabel(), 270, 200, 80);
        LblIntervalNextPage = TabOptions.Place(new UILabel(), 20, 230, 110);
        IntervalNextPageMin = TabOptions.Place(new UITextBox(), 140, 230, 50);
        uiLabel7 = TabOptions.Place(new UILabel { Text = "-" }, 195, 230, 15);
        IntervalNextPageMax = TabOptions.Place(new UITextBox(), 215, 230, 50);
        LblSecond2 = TabOptions.Place(new UILabel(), 270, 230, 80);
        LblIntervalDetail = TabOptions.Place(new UILabel(), 20, 260, 110);
        IntervalDetailMin = TabOptions.Place(new UITextBox(), 140, 260, 50);
        uiLabel1 = TabOptions.Place(new UILabel { Text = "-" }, 195, 260, 15);
        IntervalDetailMax = TabOptions.Place(new UITextBox(), 215, 260, 50);
        LblSecond3 = TabOptions.Place(new UILabel(), 270, 260, 80);
        BtnReset = TabOptions.Place(new UISymbolButton(), 140, 295, 160, 28);
        LblPhoneFormat = TabFilters.Place(new UILabel { Text = "Phone format" }, 10, 10, 130);
        PhoneFormat = TabFilters.Place(new UIComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 140, 10, 200);
        PhoneFormat.Items.AddRange(new object[] { "Mauritius (+230)", "Indonesia (+62)" });
        LblFilterPhoneInitial = TabFilters.Place(new UILabel { Text = "Phone prefixes" }, 10, 45, 130);
        FilterPhoneInitial = TabFilters.Place(new UITextBox(), 140, 45, 200);
        FilterPhoneInitialInfo = TabFilters.Place(new UILabel(), 140, 75, 290, 40);
        LblFilterUrls = TabFilters.Place(new UILabel(), 10, 125, 400);
        FilterUrls = TabFilters.Place(new UITextBox { Multiline = true }, 10, 150, 420, 80);
        PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
        FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
        IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
        BtnReset.Click += BtnReset_Click;
        btnOK.Click += btnOK_Click;
        Load += FrmPropertycloudMuSetting_Load;
        ClientSize = new Size(460, 400);
        Controls.Add(Tab1);
        Tab1.BringToFront();
    }
}
