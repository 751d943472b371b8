/*
 * Synchronizes Word comments, with their replies, between an open document and a counterpart file
 * in another folder tree. Setting writes a setting file into a chosen folder. Execute finds the
 * nearest such file above the document, maps the document's path into the configured folder, and
 * opens that copy, retrying until it is writable or the user cancels. Comments on both sides are
 * paired by a numeric ID read from each comment, and new source comments get fresh IDs. Each pair
 * is then copied one way or deleted according to CheckUsed, recursing into replies, and both
 * documents are saved afterwards.
 */
namespace PointingOut
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using W = Microsoft.Office.Interop.Word;

    /// <summary>
    /// コメント同期クラス
    /// </summary>
    internal class SyncroComment
    {
        /// <summary>
        /// The parameterless overload is not supported; the overload taking a document is the entry
        /// point.
        /// </summary>
        public void Execute()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// コメントを同期する
        /// </summary>
        /// <param name="sourceData">対象文書データ</param>
        public void Execute(W.Document sourceData)
        {
            // ファイル同期
            this.SyncroFile(sourceData);
        }

        /// <summary>
        /// 同期設定を行う
        /// </summary>
        public void Setting()
        {
            // The chosen folder is both where the setting file is written and the path stored
            // inside it.
            FolderBrowserDialog dialog = new FolderBrowserDialog()
            {
                Description = "同期ルートパスを指定",
                RootFolder = Environment.SpecialFolder.Desktop,
                SelectedPath = string.Empty,
                ShowNewFolderButton = false,
            };

            // Cancelling the dialog leaves any existing setting file unchanged.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.SetSyncroPath(dialog.SelectedPath);
            }
        }

        /// <summary>
        /// ファイルを同期する
        /// </summary>
        /// <param name="sourceData">対象文書データ</param>
        private void SyncroFile(W.Document sourceData)
        {
            W.Application app = Globals.ThisAddIn.Application;

            // paths[0] is the folder where the setting file was found and paths[1] is the path
            // stored in it; either is empty when no file is found or the file cannot be read.
            string[] paths = this.GetSyncroPath(sourceData.Path);

            if (!string.IsNullOrEmpty(paths[0]) && !string.IsNullOrEmpty(paths[1]))
            {
                string sourcePath = sourceData.FullName;
                // The part of the document path below the setting folder is appended to the
                // configured path, e.g. C:\work\a\b.docx with a setting in C:\work pointing to
                // D:\share gives D:\share\a\b.docx.
                string targetPath = paths[1] + sourcePath.Substring(paths[0].Length);

                // This is the case when the stored path equals the folder holding the setting
                // file; a file is never synced with itself.
                if (string.Equals(sourcePath, targetPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    MessageBox.Show("同期先のファイルパスが同じです。", "PointingOut");
                    return;
                }

                // The counterpart is never created here; it must already exist.
                if (!File.Exists(targetPath))
                {
                    MessageBox.Show("同期先のファイルが存在しません。", "PointingOut");
                    return;
                }

                // Each pass opens the target afresh; the loop ends only after a successful sync or
                // a Cancel answer.
                while (true)
                {
                    W.Document targetData = null;

                    try
                    {
                        // The target is opened visibly and kept out of the recent-files list.
                        targetData = app.Documents.Open(targetPath, AddToRecentFiles: false, Visible: true);

                        // If the target opens read-only, for example because it is in use, syncing
                        // is skipped and the user is asked whether to retry.
                        if (!targetData.ReadOnly)
                        {
                            this.SyncroFile(sourceData, targetData);

                            // Both sides are saved because syncing can write new IDs and comments
                            // into either document.
                            targetData.Save();
                            sourceData.Save();

                            break;
                        }

                        if (MessageBox.Show("同期先のファイルは使用中です。", "PointingOut", MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening, syncing or saving offers the same retry or
                        // cancel choice and shows the exception message.
                        if (MessageBox.Show("予期せぬエラーが発生しました。\r\n" + ex.Message, "PointingOut", MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
                        {
                            break;
                        }
                    }
                    finally
                    {
                        // Runs on every pass, including retries and errors, so each opened copy is
                        // closed before the next attempt.
                        if (targetData != null)
                        {
                            targetData.Close();
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("同期先のパスが設定されていません。", "PointingOut");
            }
        }

        /// <summary>
        /// ファイルを同期する
        /// </summary>
        /// <param name="sourceData">対象文書データ</param>
        /// <param name="targetData">同期先文書データ</param>
        private void SyncroFile(W.Document sourceData, W.Document targetData)
        {
            // 対象の一覧を作成形成する
            List<SyncroCommentItem> list = this.GetSyncroList(sourceData.Comments, targetData.Comments).Values.ToList();

            // 表示位置を考慮して、対象行を表示順に並び替え直す
            list.Sort((item1, item2) =>
            {
                // The sort key is the smaller start position of the item's two comments, so pairs
                // are handled in document order whichever side holds them; a missing side counts
                // as int.MaxValue.
                Func<SyncroCommentItem, int> map = item =>
                {
                    int ans = int.MaxValue;

                    if (item[SyncroCommentType.Source] != null && ans > item[SyncroCommentType.Source].Scope.Start)
                    {
                        ans = item[SyncroCommentType.Source].Scope.Start;
                    }

                    if (item[SyncroCommentType.Target] != null && ans > item[SyncroCommentType.Target].Scope.Start)
                    {
                        ans = item[SyncroCommentType.Target].Scope.Start;
                    }

                    return ans;
                };

                // A negative result puts item1 first; e.g. keys 120 and 45 give 75, which places
                // item2 earlier.
                return map(item1) - map(item2);
            });

            // 取得した対象の一覧をもとに、同期処理を行う
            foreach (SyncroCommentItem item in list)
            {
                // CheckUsed on the target comment, or on the source comment when the target is
                // absent, picks the direction: true copies source onto target, false copies target
                // onto source.
                bool isSourceUpdate = (item[SyncroCommentType.Target] ?? item[SyncroCommentType.Source]).CheckUsed();

                W.Document baseData = null;
                W.Comment baseComment = null;
                W.Comment diffComment = null;

                if (isSourceUpdate)
                {
                    baseData = targetData;
                    baseComment = item[SyncroCommentType.Source];
                    diffComment = item[SyncroCommentType.Target];
                }
                else
                {
                    baseData = sourceData;
                    baseComment = item[SyncroCommentType.Target];
                    diffComment = item[SyncroCommentType.Source];
                }

                // Base present, counterpart absent: a counterpart is created in the other document
                // at the same character offsets.
                if (baseComment != null && diffComment == null)
                {
                    W.Range location = baseComment.Scope;
                    W.Range buffer = baseData.Range(location.Start, location.End);

                    // When the other document's text at those offsets differs from the commented
                    // text and the range is not empty, the end is pulled back by one character
                    // before anchoring.
                    if (location.Text != buffer.Text && location.Start < location.End)
                    {
                        buffer = baseData.Range(location.Start, location.End - 1);
                    }

                    // The comment starts with empty text and CopyParts fills it from the base.
                    diffComment = baseData.Comments.Add(buffer, string.Empty);
                    diffComment.CopyParts(baseComment);
                }
                else if (baseComment == null && diffComment != null)
                {
                    // Base absent but counterpart present: the counterpart is removed with
                    // DeleteRecursively.
                    diffComment.DeleteRecursively();
                    diffComment = null;
                }
                else
                {
                    // Both present: the counterpart is overwritten from the base.
                    diffComment.CopyParts(baseComment);
                }

                // The resulting pair is written back into the item so the reply pass sees the
                // newly created comment, or null after a deletion.
                if (isSourceUpdate)
                {
                    item[SyncroCommentType.Source] = baseComment;
                    item[SyncroCommentType.Target] = diffComment;
                }
                else
                {
                    item[SyncroCommentType.Target] = baseComment;
                    item[SyncroCommentType.Source] = diffComment;
                }

                // Replies are synced only when the base comment exists; a deleted pair has nothing
                // to recurse into.
                if (baseComment != null)
                {
                    this.SyncroFile(item[SyncroCommentType.Source], item[SyncroCommentType.Target]);
                }
            }
        }

        /// <summary>
        /// 返信コメントを同期する
        /// </summary>
        /// <param name="sourceData">対象コメント</param>
        /// <param name="targetData">同期先コメント</param>
        private void SyncroFile(W.Comment sourceData, W.Comment targetData)
        {
            // 対象の一覧を形成する
            List<SyncroCommentItem> list = this.GetSyncroList(sourceData.Replies, targetData.Replies, false).Values.ToList();

            // コメントの説明コメントでコメント順で見ない理由は、途中で消えている場合があるため
            // 表示順だと途中欠けにより順序が狂うからである
            list.Sort((item1, item2) =>
            {
                return (int)(item1.ItemCode - item2.ItemCode);
            });

            // 取得した対象の一覧をもとに、同期処理を行う
            foreach (SyncroCommentItem item in list)
            {
                // The same direction rule as for top-level comments applies to each reply pair.
                bool isSourceUpdate = (item[SyncroCommentType.Target] ?? item[SyncroCommentType.Source]).CheckUsed();

                W.Comment baseData = null;
                W.Comment baseComment = null;
                W.Comment diffComment = null;

                if (isSourceUpdate)
                {
                    baseData = targetData;
                    baseComment = item[SyncroCommentType.Source];
                    diffComment = item[SyncroCommentType.Target];
                }
                else
                {
                    baseData = sourceData;
                    baseComment = item[SyncroCommentType.Target];
                    diffComment = item[SyncroCommentType.Source];
                }

                if (baseComment != null && diffComment == null)
                {
                    // A new reply is added to the counterpart parent, using the parent's own
                    // range, and then filled by CopyParts.
                    diffComment = baseData.Replies.Add(baseData.Range, string.Empty);
                    diffComment.CopyParts(baseComment);
                }
                else if (baseComment == null && diffComment != null)
                {
                    diffComment.DeleteRecursively();
                    diffComment = null;
                }
                else
                {
                    diffComment.CopyParts(baseComment);
                }

                if (isSourceUpdate)
                {
                    item[SyncroCommentType.Source] = baseComment;
                    item[SyncroCommentType.Target] = diffComment;
                }
                else
                {
                    item[SyncroCommentType.Target] = baseComment;
                    item[SyncroCommentType.Source] = diffComment;
                }

                // Replies of replies are handled by the same recursion.
                if (baseComment != null)
                {
                    this.SyncroFile(item[SyncroCommentType.Source], item[SyncroCommentType.Target]);
                }
            }
        }

        /// <summary>
        /// 同期先疑似パスを取得する
        /// </summary>
        /// <param name="sourcePath">元ファイルパス</param>
        /// <returns>ファイルパスリスト</returns>
        private string[] GetSyncroPath(string sourcePath)
        {
            string syncroPath = string.Empty;

            // Reads the stored path from one setting file; any read or XML error, or a null Path,
            // yields an empty string.
            Func<string, string> getPath = syncroFile =>
            {
                string path = string.Empty;

                try
                {
                    using (StreamReader sr = new StreamReader(syncroFile, Encoding.Default))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SyncroSetting));
                        SyncroSetting settingObj = serializer.Deserialize(sr) as SyncroSetting;
                        if (settingObj.Path != null)
                        {
                            // Trailing backslashes are trimmed so appending the relative part in
                            // SyncroFile does not double them.
                            path = settingObj.Path.TrimEnd('\\');
                        }
                    }
                }
                catch
                {
                }

                return path;
            };

            // 同期ファイルが存在する一番深い階層を基準とする
            while (!string.IsNullOrEmpty(sourcePath))
            {
                // The current folder is checked first, then each parent, so the deepest setting
                // file wins.
                if (File.Exists(sourcePath + s_FileName))
                {
                    syncroPath = getPath(sourcePath + s_FileName);
                    break;
                }

                // At a drive root GetDirectoryName returns null, which ends the loop and leaves
                // the first returned element empty.
                sourcePath = Path.GetDirectoryName(sourcePath);
            }

            return new string[] { sourcePath, syncroPath };
        }

        /// <summary>
        /// 同期先疑似パスを設定する
        /// </summary>
        /// <param name="targetPath">設定対象ファイルパス</param>
        private void SetSyncroPath(string targetPath)
        {
            // s_FileName begins with a backslash, so the folder path is expected without a
            // trailing one.
            string syncroFile = targetPath + s_FileName;

            try
            {
                // Any existing setting file is overwritten; failures are only reported in a
                // message box.
                using (StreamWriter sw = new StreamWriter(syncroFile, false, Encoding.Default))
                {
                    SyncroSetting settingObj = new SyncroSetting();
                    settingObj.Path = targetPath;

                    XmlSerializer serializer = new XmlSerializer(typeof(SyncroSetting));
                    serializer.Serialize(sw, settingObj);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("予期せぬエラーが発生しました。\r\n" + ex.Message, "PointingOut");
            }
        }

        /// <summary>
        /// 同期用の対象一覧を作成、取得する
        /// </summary>
        /// <param name="source">対象元(ファイル同期の場合には、加工元)</param>
        /// <param name="target">対象先(ファイル同期の場合には、加工先)</param>
        /// <param name="refine">相互間の解析が必要か否か(ファイル同期の場合には、加工の必要あり)</param>
        /// <returns>同期用の対象一覧</returns>
        private SyncroCommentList GetSyncroList(W.Comments source, W.Comments target, bool refine = true)
        {
            // 返却値用の変数定義
            SyncroCommentList retList = new SyncroCommentList();
            // Highest ID seen on either side; new IDs continue from it.
            uint maxCode = 0;
            // Source comments without an ID are numbered only after both sides are scanned, so
            // their new IDs cannot clash with existing ones.
            List<W.Comment> newItem = new List<W.Comment>();

            // 対象を一覧に追加するデリゲート
            Action<W.Comment, SyncroCommentType, uint> addItem = (item, type, code) =>
            {
                SyncroCommentItem addEntity = null;

                // 対象一覧に存在チェック
                if (retList.ContainsKey(code))
                {
                    // A second comment with the same code on the same side replaces the first one
                    // in the item.
                    addEntity = retList[code];
                }
                else
                {
                    addEntity = new SyncroCommentItem(code);
                    retList.Add(code, addEntity);
                }

                // 対象の情報をセットする
                addEntity[type] = item;
            };

            // 両方の文書を同等に扱う為、処理をデリゲートして1回だけ記述に抑えておく
            // 第1引数：コメント対象
            // 第2引数：文書識別
            Action<W.Comments, SyncroCommentType> init = (list, type) =>
            {
                // 既存の対象設定
                foreach (W.Comment item in list.Cast<W.Comment>().ToList().Where(temp => refine ? temp.Ancestor == null : temp.Ancestor != null))
                {
                    // With refine true only comments without an Ancestor (top-level) are kept, and
                    // with false only those that have one; a stored ID of zero means none.
                    uint code = item.GetDataId();

                    if (code != 0)
                    {
                        addItem(item, type, code);

                        if (maxCode < code)
                        {
                            maxCode = code;
                        }
                    }
                    else
                    {
                        // 指定無し（新規や不明）を格納し、後から追加する
                        if (type == SyncroCommentType.Source && item.CheckUsed())
                        {
                            // Only source comments for which CheckUsed is true get new IDs; target
                            // comments without an ID are skipped and never paired.
                            newItem.Add(item);
                        }
                    }
                }
            };

            // 同期先の対象を設定する
            init(target, SyncroCommentType.Target);

            // 同期元の対象を設定する
            init(source, SyncroCommentType.Source);

            // 指定無しデータを設定する
            foreach (W.Comment item in newItem)
            {
                // E.g. existing IDs 3 and 7 with two new comments give them 8 and 9.
                addItem(item, SyncroCommentType.Source, ++maxCode);
                // The ID is stored on the comment so later syncs find it under the same code.
                item.SetDataId(maxCode);
            }

            return retList;
        }

        /// <summary>
        /// 同期情報ファイルパス
        /// </summary>
        private static string s_FileName = "\\PointingOut.poi";
    }
}
