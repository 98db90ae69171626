using Microsoft.Office.Tools.Ribbon;
namespace EldeBex
{
    public partial class MainRibbon
    {
        private System.ComponentModel.IContainer components = null;

        public MainRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            RibbonDropDownItem directionTopToBottom = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem directionLeftToRight = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem directionNone = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem configGroup = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem configList = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem configSummary = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem modeInsert = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem modeOverwrite = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem sumNone = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem sumTotal = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem sumAverage = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem sumMax = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem sumMin = this.Factory.CreateRibbonDropDownItem();
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.btnServer = this.Factory.CreateRibbonButton();
            this.btnLogin = this.Factory.CreateRibbonButton();
            this.btnResouces = this.Factory.CreateRibbonButton();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.btnSave = this.Factory.CreateRibbonButton();
            this.btnGenerate = this.Factory.CreateRibbonButton();
            this.btnWebScan = this.Factory.CreateRibbonButton();
            this.group3 = this.Factory.CreateRibbonGroup();
            this.cbExpDirect = this.Factory.CreateRibbonComboBox();
            this.label2 = this.Factory.CreateRibbonLabel();
            this.cbDataConfig = this.Factory.CreateRibbonComboBox();
            this.cbExpMode = this.Factory.CreateRibbonComboBox();
            this.label1 = this.Factory.CreateRibbonLabel();
            this.cbSumType = this.Factory.CreateRibbonComboBox();
            this.group4 = this.Factory.CreateRibbonGroup();
            this.btnWebReport = this.Factory.CreateRibbonButton();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            this.group2.SuspendLayout();
            this.group3.SuspendLayout();
            this.group4.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = RibbonControlIdType.Office;
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.group2);
            this.tab1.Groups.Add(this.group3);
            this.tab1.Groups.Add(this.group4);
            this.tab1.Label = "报表管理";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.btnServer);
            this.group1.Items.Add(this.btnLogin);
            this.group1.Items.Add(this.btnResouces);
            this.group1.Label = "group1";
            this.group1.Name = "group1";
            // 
            // btnServer
            // 
            this.btnServer.Label = "服务器设置";
            this.btnServer.Name = "btnServer";
            // 
            // btnLogin
            // 
            this.btnLogin.Label = "登陆";
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Click += new RibbonControlEventHandler(this.btnLogin_Click);
            // 
            // btnResouces
            // 
            this.btnResouces.Label = "资源面板";
            this.btnResouces.Name = "btnResouces";
            this.btnResouces.Click += new RibbonControlEventHandler(this.btnResouces_Click);
            // 
            // group2
            // 
            this.group2.Items.Add(this.btnSave);
            this.group2.Items.Add(this.btnGenerate);
            this.group2.Items.Add(this.btnWebScan);
            this.group2.Label = "group2";
            this.group2.Name = "group2";
            // 
            // btnSave
            // 
            this.btnSave.Label = "保存";
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new RibbonControlEventHandler(this.btnSave_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.Label = "生成报表";
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Click += new RibbonControlEventHandler(this.btnGenerate_Click);
            // 
            // btnWebScan
            // 
            this.btnWebScan.Label = "在线查看";
            this.btnWebScan.Name = "btnWebScan";
            this.btnWebScan.Click += new RibbonControlEventHandler(this.btnWebScan_Click);
            // 
            // group3
            // 
            this.group3.Items.Add(this.cbExpDirect);
            this.group3.Items.Add(this.label2);
            this.group3.Items.Add(this.cbDataConfig);
            this.group3.Items.Add(this.cbExpMode);
            this.group3.Items.Add(this.label1);
            this.group3.Items.Add(this.cbSumType);
            this.group3.Label = "单元格属性";
            this.group3.Name = "group3";
            // 
            // cbExpDirect
            // 
            directionTopToBottom.Label = "从上至下";
            directionTopToBottom.Tag = "0";
            directionLeftToRight.Label = "从左至右";
            directionLeftToRight.Tag = "1";
            directionNone.Label = "不扩展";
            directionNone.Tag = "2";
            this.cbExpDirect.Items.Add(directionTopToBottom);
            this.cbExpDirect.Items.Add(directionLeftToRight);
            this.cbExpDirect.Items.Add(directionNone);
            this.cbExpDirect.Label = "扩展方向";
            this.cbExpDirect.Name = "cbExpDirect";
            this.cbExpDirect.Text = null;
            this.cbExpDirect.TextChanged += new RibbonControlEventHandler(this.cbExpDirect_TextChanged);
            // 
            // label2
            // 
            this.label2.Label = " ";
            this.label2.Name = "label2";
            // 
            // cbDataConfig
            // 
            configGroup.Label = "分组";
            configGroup.Tag = "0";
            configList.Label = "列表";
            configList.Tag = "1";
            configSummary.Label = "汇总";
            configSummary.Tag = "2";
            this.cbDataConfig.Items.Add(configGroup);
            this.cbDataConfig.Items.Add(configList);
            this.cbDataConfig.Items.Add(configSummary);
            this.cbDataConfig.Label = "数据设置";
            this.cbDataConfig.Name = "cbDataConfig";
            this.cbDataConfig.Text = null;
            this.cbDataConfig.TextChanged += new RibbonControlEventHandler(this.cbDataConfig_TextChanged);
            // 
            // cbExpMode
            // 
            modeInsert.Label = "插入";
            modeInsert.Tag = "0";
            modeOverwrite.Label = "覆盖";
            modeOverwrite.Tag = "1";
            this.cbExpMode.Items.Add(modeInsert);
            this.cbExpMode.Items.Add(modeOverwrite);
            this.cbExpMode.Label = "扩展方式";
            this.cbExpMode.Name = "cbExpMode";
            this.cbExpMode.Text = null;
            this.cbExpMode.TextChanged += new RibbonControlEventHandler(this.cbExpMode_TextChanged);
            // 
            // label1
            // 
            this.label1.Label = " ";
            this.label1.Name = "label1";
            // 
            // cbSumType
            // 
            sumNone.Label = "无";
            sumNone.Tag = "0";
            sumTotal.Label = "求和";
            sumTotal.Tag = "1";
            sumAverage.Label = "平均值";
            sumAverage.Tag = "2";
            sumMax.Label = "最大值";
            sumMax.Tag = "3";
            sumMin.Label = "最小值";
            sumMin.Tag = "4";
            this.cbSumType.Items.Add(sumNone);
            this.cbSumType.Items.Add(sumTotal);
            this.cbSumType.Items.Add(sumAverage);
            this.cbSumType.Items.Add(sumMax);
            this.cbSumType.Items.Add(sumMin);
            this.cbSumType.Label = "汇总方式";
            this.cbSumType.Name = "cbSumType";
            this.cbSumType.Text = null;
            this.cbSumType.TextChanged += new RibbonControlEventHandler(this.cbSumType_TextChanged);
            // 
            // group4
            // 
            this.group4.Items.Add(this.btnWebReport);
            this.group4.Label = "group4";
            this.group4.Name = "group4";
            // 
            // btnWebReport
            // 
            this.btnWebReport.Label = "报表站点";
            this.btnWebReport.Name = "btnWebReport";
            this.btnWebReport.Click += new RibbonControlEventHandler(this.btnWebReport_Click);
            // 
            // MainRibbon
            // 
            this.Name = "MainRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tab1);
            this.Load += new RibbonUIEventHandler(this.MainRibbon_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.group3.ResumeLayout(false);
            this.group3.PerformLayout();
            this.group4.ResumeLayout(false);
            this.group4.PerformLayout();
        }

        internal RibbonTab tab1;
        internal RibbonGroup group1;
        internal RibbonButton btnServer;
        internal RibbonButton btnLogin;
        internal RibbonButton btnResouces;
        internal RibbonGroup group2;
        internal RibbonButton btnSave;
        internal RibbonButton btnGenerate;
        internal RibbonButton btnWebScan;
        internal RibbonGroup group3;
        internal RibbonComboBox cbExpDirect;
        internal RibbonLabel label2;
        internal RibbonComboBox cbDataConfig;
        internal RibbonComboBox cbExpMode;
        internal RibbonLabel label1;
        internal RibbonComboBox cbSumType;
        internal RibbonGroup group4;
        internal RibbonButton btnWebReport;
    }
}
