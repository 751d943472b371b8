/*
 * Runs the add-in's side of Word. On Startup it loads and checks the licence state and subscribes
 * to document and selection changes. After that, each change passes the current selection, or null
 * when no document is open, to the ribbon tab's UpdateControl so the buttons can follow it. On
 * Shutdown it saves the licence state. The constructor sets the Globals entries and only wires
 * Startup and Shutdown, so the host must raise Startup after constructing the add-in.
 */
namespace PointingOut
{
    using System;
    using Microsoft.Office.Interop.Word;

    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        /// <summary>
        /// ライセンス管理
        /// </summary>
        internal LicenseManager License = new LicenseManager();

        /// <summary>
        /// 起動時
        /// </summary>
        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // ライセンス状態の読込と確認
            this.License.LoadFile();
            this.License.Validate();

            // 文書・選択範囲の変更でリボンを更新
            this.Application.DocumentChange += new ApplicationEvents4_DocumentChangeEventHandler(this.Application_DocumentChange);
            this.Application.WindowSelectionChange += new ApplicationEvents4_WindowSelectionChangeEventHandler(this.Application_WindowSelectionChange);
        }

        /// <summary>
        /// 終了時
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            // ライセンス状態の保存
            this.License.SaveFile();
        }

        /// <summary>
        /// 文書の変更時：文書が無ければ選択無しとする
        /// </summary>
        private void Application_DocumentChange()
        {
            // Application.Selection needs an open document, and the stub's ActiveDocument throws
            // without one, so with zero documents the ribbon is told there is no selection
            // instead.
            Globals.Ribbons.RibbonTab.UpdateControl(this.Application.Documents.Count > 0 ? this.Application.Selection : null);
        }

        /// <summary>
        /// 選択範囲の変更時
        /// </summary>
        private void Application_WindowSelectionChange(Selection Sel)
        {
            Globals.Ribbons.RibbonTab.UpdateControl(Sel);
        }

        #region VSTO で生成されたコード

        internal Microsoft.Office.Interop.Word.Application Application;

        public ThisAddIn(global::Microsoft.Office.Tools.Word.ApplicationFactory factory, Microsoft.Office.Interop.Word.Application application)
        {
            Globals.Factory = factory;
            this.Application = application;
            Globals.ThisAddIn = this;
            // This only attaches the handlers; nothing runs until the host raises Startup.
            this.InternalStartup();
        }

        /// <summary>
        /// デザイナーのサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
