/*
 * Sets which ribbon controls are enabled from the current selection and a license flag, and
 * handles their clicks. Clicks either run Word's built-in comment commands or hand off to the
 * add-in's export, sync and product-info classes. UpdateControl keeps no state of its own. Each
 * click handler builds a fresh helper object, so nothing is carried from one click to the next.
 */
namespace PointingOut
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Word;
    using Word = Microsoft.Office.Interop.Word;
    using Microsoft.Office.Tools.Ribbon;

    public partial class RibbonTab
    {
        /// <summary>
        /// コントロールの表示・無効を更新
        /// </summary>
        public void UpdateControl(Selection select)
        {
            // 選択状況(0=ドキュメントのみ、1=文章修正可能、2=コメント操作可能)
            int par = 0;
            // A null selection leaves par at 0, so only bulk export, sync settings and product
            // info can be enabled. For example, a caret in plain text with no comments gives Count
            // 0 and par 1. That enables create, move, individual export and individual sync, while
            // delete and the status menu stay disabled.
            if (select != null)
            {
                if (select.Range.Comments.Count == 0) par = 1;
                else par = 2;
            }

            // 新規指摘：文章の選択範囲が確定するので必要
            this.btnModifyCreate.Enabled = 1 <= par;

            // 指摘削除
            this.btnModifyDelete.Enabled = 2 <= par;

            // 前の指摘へ
            this.btnModifyMoveUp.Enabled = 1 <= par;

            // 次の指摘へ
            this.btnModifyMoveDw.Enabled = 1 <= par;

            // ステータス変更
            this.mnuModifyStatus.Enabled = 2 <= par && Globals.ThisAddIn.License.Enbaled;

            // 出力
            this.btnExportCurrent.Enabled = 1 <= par && Globals.ThisAddIn.License.Enbaled;
            // par is never below 0, so bulk export and the sync settings button below depend only
            // on the license flag.
            this.btnExportCollect.Enabled = 0 <= par && Globals.ThisAddIn.License.Enbaled;

            // 同期
            this.btnSyncroCurrent.Enabled = 1 <= par && Globals.ThisAddIn.License.Enbaled;
            this.btnSyncroSetting.Enabled = 0 <= par && Globals.ThisAddIn.License.Enbaled;

            // 製品情報
            this.btnExplanProduct.Enabled = 0 <= par;
        }

        /// <summary>
        /// ロード時
        /// </summary>
        private void RibbonTab_Load(object sender, RibbonUIEventArgs e)
        {
        }

        /// <summary>
        /// 編集：新規追加
        /// </summary>
        private void btnModifyCreate_Click(object sender, RibbonControlEventArgs e)
        {
            Word.Application app = Globals.ThisAddIn.Application;

            // Runs Word's own command by control id; any exception is discarded here and in the
            // other command handlers below, so a failed click shows nothing.
            try
            {
                // Word：指摘の追加
                app.CommandBars.ExecuteMso("ReviewNewComment");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 編集：指摘削除
        /// </summary>
        private void btnModifyDelete_Click(object sender, RibbonControlEventArgs e)
        {
            // Deletes through Word's own command, so which comment is removed is decided by Word
            // from the current selection.
            Word.Application app = Globals.ThisAddIn.Application;

            try
            {
                // Word：指摘の削除
                app.CommandBars.ExecuteMso("ReviewDeleteComment");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 編集：前の指摘へ
        /// </summary>
        private void btnModifyMoveUp_Click(object sender, RibbonControlEventArgs e)
        {
            // The command id is the Word-specific ReviewPreviousCommentWord, not the
            // ReviewPreviousComment id used for the button image.
            Word.Application app = Globals.ThisAddIn.Application;

            try
            {
                // Word：前の指摘
                app.CommandBars.ExecuteMso("ReviewPreviousCommentWord");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 編集：次の指摘へ
        /// </summary>
        private void btnModifyMoveDw_Click(object sender, RibbonControlEventArgs e)
        {
            Word.Application app = Globals.ThisAddIn.Application;

            try
            {
                // Word：次の指摘
                app.CommandBars.ExecuteMso("ReviewNextCommentWord");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 編集：ステータス変更
        /// </summary>
        private void btnModifyStateX_Click(object sender, RibbonControlEventArgs e)
        {
            // Unlike the command handlers, this handler reports failures to the user in a message
            // box.
            Word.Application app = Globals.ThisAddIn.Application;

            // The clicked menu button's Label text is written as the status. Renaming one of the
            // five menu labels in the designer therefore changes the value stored on the comments.
            try
            {
                // ステータス
                RibbonButton btn = sender as RibbonButton;

                // 指定範囲の指摘コメント
                Word.Comments coms = app.Selection.Comments;

                // 指摘一覧
                for (int i = 0; i < coms.Count; i++)
                {
                    // Word collections are 1-based, so loop index i reads item i + 1. With three
                    // comments in the selection, items 1, 2 and 3 are set, and an empty selection
                    // skips the loop.
                    Word.Comment com = coms[i + 1];

                    // ステータスを設定
                    com.SetStatus(btn.Label);
                }
            }
            catch (Exception ex)
            {
                // エラー通知
                MessageBox.Show("予期せぬエラーが発生しました。\r\n" + ex.Message, "PointingOut");
            }
        }

        /// <summary>
        /// 出力：個別
        /// </summary>
        private void btnExportCurrent_Click(object sender, RibbonControlEventArgs e)
        {
            // The application object is taken outside the try. The per-click exporter is created
            // here with no document bound to it yet.
            Word.Application app = Globals.ThisAddIn.Application;
            ExportComment export = new ExportComment();

            // ActiveDocument is read inside the try, so a click with no open document ends in the
            // error message.
            try
            {
                // 単独出力
                export.Execute(app.ActiveDocument);
            }
            catch (Exception ex)
            {
                // エラー通知
                MessageBox.Show("予期せぬエラーが発生しました。\r\n" + ex.Message, "PointingOut");
            }
        }

        /// <summary>
        /// 出力：一括
        /// </summary>
        private void btnExportCollect_Click(object sender, RibbonControlEventArgs e)
        {
            // Bulk export passes no document, so it does not depend on an active document. Errors
            // here are discarded without a message.
            ExportComment export = new ExportComment();

            try
            {
                // 一括出力
                export.Execute();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 同期：個別
        /// </summary>
        private void btnSyncroCurrent_Click(object sender, RibbonControlEventArgs e)
        {
            // Mirrors individual export: the active document is read inside the try, so its
            // failures reach the message box.
            Word.Application app = Globals.ThisAddIn.Application;
            SyncroComment syncro = new SyncroComment();

            try
            {
                // 個別同期
                syncro.Execute(app.ActiveDocument);
            }
            catch (Exception ex)
            {
                // エラー通知
                MessageBox.Show("予期せぬエラーが発生しました。\r\n" + ex.Message, "PointingOut");
            }
        }

        /// <summary>
        /// 同期：設定
        /// </summary>
        private void btnSyncroSetting_Click(object sender, RibbonControlEventArgs e)
        {
            // Any error from the settings step is discarded, so the user sees nothing if it fails.
            SyncroComment syncro = new SyncroComment();

            try
            {
                // 設定
                syncro.Setting();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 情報：製品
        /// </summary>
        private void btnExplanProduct_Click(object sender, RibbonControlEventArgs e)
        {
            // The dialog is created before the try so that the finally block can reach it.
            ProductInfo info = new ProductInfo();

            try
            {
                // 製品情報
                info.ShowDialog();
            }
            catch
            {
            }
            finally
            {
                // Runs whether ShowDialog returns or throws, so the dialog object is disposed on
                // every path after it is created.
                info.Dispose();
            }
        }
    }
}
