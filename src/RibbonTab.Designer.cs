namespace PointingOut
{
    public partial class RibbonTab : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components = null;

        internal Microsoft.Office.Tools.Ribbon.RibbonTab TabPointingOut;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpModify;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpSyncro;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpExport;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpExplan;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnModifyCreate;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnModifyDelete;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnModifyMoveUp;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnModifyMoveDw;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu mnuModifyStatus;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnModifyState1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnModifyState2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnModifyState3;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnModifyState4;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnModifyState5;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnExportCurrent;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnExportCollect;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSyncroCurrent;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSyncroSetting;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnExplanProduct;

        public RibbonTab()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();

            // 大きいボタンのラベルを2行表示にする
            this.btnModifyCreate.Label += "\r\n";
            this.btnModifyDelete.Label += "\r\n";
            this.btnModifyMoveUp.Label += "\r\n";
            this.btnModifyMoveDw.Label += "\r\n";
            this.mnuModifyStatus.Label += "\r\n";
            this.btnExportCurrent.Label += "\r\n";
            this.btnExportCollect.Label += "\r\n";
            this.btnSyncroCurrent.Label += "\r\n";
            this.btnSyncroSetting.Label += "\r\n";
            this.btnExplanProduct.Label += "\r\n";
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
            this.TabPointingOut = this.Factory.CreateRibbonTab();
            this.grpModify = this.Factory.CreateRibbonGroup();
            this.btnModifyCreate = this.Factory.CreateRibbonButton();
            this.btnModifyDelete = this.Factory.CreateRibbonButton();
            this.btnModifyMoveUp = this.Factory.CreateRibbonButton();
            this.btnModifyMoveDw = this.Factory.CreateRibbonButton();
            this.mnuModifyStatus = this.Factory.CreateRibbonMenu();
            this.btnModifyState1 = this.Factory.CreateRibbonButton();
            this.btnModifyState2 = this.Factory.CreateRibbonButton();
            this.btnModifyState3 = this.Factory.CreateRibbonButton();
            this.btnModifyState4 = this.Factory.CreateRibbonButton();
            this.btnModifyState5 = this.Factory.CreateRibbonButton();
            this.grpExport = this.Factory.CreateRibbonGroup();
            this.btnExportCurrent = this.Factory.CreateRibbonButton();
            this.btnExportCollect = this.Factory.CreateRibbonButton();
            this.grpSyncro = this.Factory.CreateRibbonGroup();
            this.btnSyncroCurrent = this.Factory.CreateRibbonButton();
            this.btnSyncroSetting = this.Factory.CreateRibbonButton();
            this.grpExplan = this.Factory.CreateRibbonGroup();
            this.btnExplanProduct = this.Factory.CreateRibbonButton();
            this.TabPointingOut.SuspendLayout();
            this.grpModify.SuspendLayout();
            this.grpExport.SuspendLayout();
            this.grpSyncro.SuspendLayout();
            this.grpExplan.SuspendLayout();
            this.SuspendLayout();
            //
            // TabPointingOut
            //
            this.TabPointingOut.Groups.Add(this.grpModify);
            this.TabPointingOut.Groups.Add(this.grpExport);
            this.TabPointingOut.Groups.Add(this.grpSyncro);
            this.TabPointingOut.Groups.Add(this.grpExplan);
            this.TabPointingOut.Label = "指摘";
            this.TabPointingOut.Name = "TabPointingOut";
            this.TabPointingOut.Position = this.Factory.RibbonPosition.AfterOfficeId("TabReviewWord");
            //
            // grpModify
            //
            this.grpModify.Items.Add(this.btnModifyCreate);
            this.grpModify.Items.Add(this.btnModifyDelete);
            this.grpModify.Items.Add(this.btnModifyMoveUp);
            this.grpModify.Items.Add(this.btnModifyMoveDw);
            this.grpModify.Items.Add(this.mnuModifyStatus);
            this.grpModify.Label = "編集";
            this.grpModify.Name = "grpModify";
            //
            // btnModifyCreate
            //
            this.btnModifyCreate.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnModifyCreate.Description = "指摘を追加";
            this.btnModifyCreate.Label = "追加";
            this.btnModifyCreate.Name = "btnModifyCreate";
            this.btnModifyCreate.OfficeImageId = "ReviewNewComment";
            this.btnModifyCreate.ScreenTip = "指摘を追加";
            this.btnModifyCreate.ShowImage = true;
            this.btnModifyCreate.SuperTip = "指摘を追加します。";
            this.btnModifyCreate.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnModifyCreate_Click);
            //
            // btnModifyDelete
            //
            this.btnModifyDelete.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnModifyDelete.Description = "指摘を削除";
            this.btnModifyDelete.Label = "削除";
            this.btnModifyDelete.Name = "btnModifyDelete";
            this.btnModifyDelete.OfficeImageId = "ReviewDeleteComment";
            this.btnModifyDelete.ScreenTip = "指摘を削除";
            this.btnModifyDelete.ShowImage = true;
            this.btnModifyDelete.SuperTip = "指摘を削除します。";
            this.btnModifyDelete.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnModifyDelete_Click);
            //
            // btnModifyMoveUp
            //
            this.btnModifyMoveUp.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnModifyMoveUp.Description = "前の指摘へ移動";
            this.btnModifyMoveUp.Label = "前へ";
            this.btnModifyMoveUp.Name = "btnModifyMoveUp";
            this.btnModifyMoveUp.OfficeImageId = "ReviewPreviousComment";
            this.btnModifyMoveUp.ScreenTip = "前の指摘へ移動";
            this.btnModifyMoveUp.ShowImage = true;
            this.btnModifyMoveUp.SuperTip = "前の指摘へ移動します。";
            this.btnModifyMoveUp.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnModifyMoveUp_Click);
            //
            // btnModifyMoveDw
            //
            this.btnModifyMoveDw.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnModifyMoveDw.Description = "次の指摘へ移動";
            this.btnModifyMoveDw.Label = "次へ";
            this.btnModifyMoveDw.Name = "btnModifyMoveDw";
            this.btnModifyMoveDw.OfficeImageId = "ReviewNextComment";
            this.btnModifyMoveDw.ScreenTip = "次の指摘へ移動";
            this.btnModifyMoveDw.ShowImage = true;
            this.btnModifyMoveDw.SuperTip = "次の指摘へ移動します。";
            this.btnModifyMoveDw.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnModifyMoveDw_Click);
            //
            // mnuModifyStatus
            //
            this.mnuModifyStatus.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.mnuModifyStatus.Description = "指摘の状態を変更";
            this.mnuModifyStatus.Items.Add(this.btnModifyState1);
            this.mnuModifyStatus.Items.Add(this.btnModifyState2);
            this.mnuModifyStatus.Items.Add(this.btnModifyState3);
            this.mnuModifyStatus.Items.Add(this.btnModifyState4);
            this.mnuModifyStatus.Items.Add(this.btnModifyState5);
            this.mnuModifyStatus.Label = "状態";
            this.mnuModifyStatus.Name = "mnuModifyStatus";
            this.mnuModifyStatus.OfficeImageId = "ReviewAcceptChange";
            this.mnuModifyStatus.ScreenTip = "指摘の状態を変更";
            this.mnuModifyStatus.ShowImage = true;
            this.mnuModifyStatus.SuperTip = "指摘の状態を変更します。";
            //
            // btnModifyState1
            //
            this.btnModifyState1.Label = "検討";
            this.btnModifyState1.Name = "btnModifyState1";
            this.btnModifyState1.ShowImage = true;
            this.btnModifyState1.Tag = "";
            this.btnModifyState1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnModifyStateX_Click);
            //
            // btnModifyState2
            //
            this.btnModifyState2.Label = "確認";
            this.btnModifyState2.Name = "btnModifyState2";
            this.btnModifyState2.ShowImage = true;
            this.btnModifyState2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnModifyStateX_Click);
            //
            // btnModifyState3
            //
            this.btnModifyState3.Label = "完了";
            this.btnModifyState3.Name = "btnModifyState3";
            this.btnModifyState3.ShowImage = true;
            this.btnModifyState3.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnModifyStateX_Click);
            //
            // btnModifyState4
            //
            this.btnModifyState4.Label = "却下";
            this.btnModifyState4.Name = "btnModifyState4";
            this.btnModifyState4.ShowImage = true;
            this.btnModifyState4.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnModifyStateX_Click);
            //
            // btnModifyState5
            //
            this.btnModifyState5.Label = "保留";
            this.btnModifyState5.Name = "btnModifyState5";
            this.btnModifyState5.ShowImage = true;
            this.btnModifyState5.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnModifyStateX_Click);
            //
            // grpExport
            //
            this.grpExport.Items.Add(this.btnExportCurrent);
            this.grpExport.Items.Add(this.btnExportCollect);
            this.grpExport.Label = "出力";
            this.grpExport.Name = "grpExport";
            //
            // btnExportCurrent
            //
            this.btnExportCurrent.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnExportCurrent.Description = "個別に指摘を出力";
            this.btnExportCurrent.Label = "個別";
            this.btnExportCurrent.Name = "btnExportCurrent";
            this.btnExportCurrent.OfficeImageId = "ExportTextFile";
            this.btnExportCurrent.ScreenTip = "個別に指摘を出力";
            this.btnExportCurrent.ShowImage = true;
            this.btnExportCurrent.SuperTip = "個別に指摘を出力します。";
            this.btnExportCurrent.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnExportCurrent_Click);
            //
            // btnExportCollect
            //
            this.btnExportCollect.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnExportCollect.Description = "一括で指摘を出力";
            this.btnExportCollect.Label = "一括";
            this.btnExportCollect.Name = "btnExportCollect";
            this.btnExportCollect.OfficeImageId = "ExportTextFile";
            this.btnExportCollect.ScreenTip = "一括で指摘を出力";
            this.btnExportCollect.ShowImage = true;
            this.btnExportCollect.SuperTip = "一括で指摘を出力します。";
            this.btnExportCollect.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnExportCollect_Click);
            //
            // grpSyncro
            //
            this.grpSyncro.Items.Add(this.btnSyncroCurrent);
            this.grpSyncro.Items.Add(this.btnSyncroSetting);
            this.grpSyncro.Label = "同期";
            this.grpSyncro.Name = "grpSyncro";
            //
            // btnSyncroCurrent
            //
            this.btnSyncroCurrent.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSyncroCurrent.Description = "個別に同期を実行";
            this.btnSyncroCurrent.Label = "個別";
            this.btnSyncroCurrent.Name = "btnSyncroCurrent";
            this.btnSyncroCurrent.OfficeImageId = "SynchronizeData";
            this.btnSyncroCurrent.ScreenTip = "個別に同期を実行";
            this.btnSyncroCurrent.ShowImage = true;
            this.btnSyncroCurrent.SuperTip = "個別に同期を実行します。";
            this.btnSyncroCurrent.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSyncroCurrent_Click);
            //
            // btnSyncroSetting
            //
            this.btnSyncroSetting.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSyncroSetting.Description = "同期のパスを設定";
            this.btnSyncroSetting.Label = "設定";
            this.btnSyncroSetting.Name = "btnSyncroSetting";
            this.btnSyncroSetting.OfficeImageId = "AddInManager";
            this.btnSyncroSetting.ScreenTip = "同期のパスを設定";
            this.btnSyncroSetting.ShowImage = true;
            this.btnSyncroSetting.SuperTip = "同期のパスを設定します。";
            this.btnSyncroSetting.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSyncroSetting_Click);
            //
            // grpExplan
            //
            this.grpExplan.Items.Add(this.btnExplanProduct);
            this.grpExplan.Label = "情報";
            this.grpExplan.Name = "grpExplan";
            //
            // btnExplanProduct
            //
            this.btnExplanProduct.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnExplanProduct.Description = "製品の情報を表示";
            this.btnExplanProduct.Label = "製品";
            this.btnExplanProduct.Name = "btnExplanProduct";
            this.btnExplanProduct.OfficeImageId = "Info";
            this.btnExplanProduct.ScreenTip = "製品の情報を表示";
            this.btnExplanProduct.ShowImage = true;
            this.btnExplanProduct.SuperTip = "製品の情報を表示します。";
            this.btnExplanProduct.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnExplanProduct_Click);
            //
            // RibbonTab
            //
            this.Name = "RibbonTab";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.TabPointingOut);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.RibbonTab_Load);
            this.TabPointingOut.ResumeLayout(false);
            this.TabPointingOut.PerformLayout();
            this.grpModify.ResumeLayout(false);
            this.grpModify.PerformLayout();
            this.grpExport.ResumeLayout(false);
            this.grpExport.PerformLayout();
            this.grpSyncro.ResumeLayout(false);
            this.grpSyncro.PerformLayout();
            this.grpExplan.ResumeLayout(false);
            this.grpExplan.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
