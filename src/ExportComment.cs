/*
 * Exports Word comments and their replies as rows of a seven-column CSV, either for one open
 * document or for every .doc-style file under a chosen folder. Both Execute overloads pick an
 * output path, write the header through ExportHead and hand the same writer to ExportBody. The
 * folder overload of ExportBody recurses through subfolders and opens each file hidden and
 * read-only. For each document, ExportBody maps comment indexes to paragraph or table-row numbers
 * taken from the WordOpenXML markup, then writes comments and their replies depth-first. The
 * Extensions helpers read and rewrite a [P:id,status] tag at the start of a comment's text, which
 * feeds the PID and STATE columns.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Xml;

namespace PointingOut
{
    class ExportComment
    {
        /// <summary>
        /// Folder mode: the CSV is written into the chosen folder itself, replacing any earlier
        /// PointingOut.csv there, and FILE values are relative to that folder.
        /// </summary>
        public void Execute()
        {
            var app = Globals.ThisAddIn.Application;

            // ダイアログを表示する
            var fbd = new FolderBrowserDialog()
            {
                Description = "出力ルートパスを指定",
                RootFolder = Environment.SpecialFolder.Desktop,
                SelectedPath = "",
                ShowNewFolderButton = false,
            };

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                var saveFile = fbd.SelectedPath + @"\PointingOut.csv";
                var sourcePath = fbd.SelectedPath;

                // Errors from listing folders or writing the CSV end up in this catch; errors from
                // a single document are swallowed inside ExportBody and do not stop the walk.
                try
                {
                    // Every document open in Word is closed before the walk starts, so each file
                    // in the tree is opened fresh by ExportBody. The list is copied first, as
                    // closing shrinks the live collection; a cancelled save prompt ends in the
                    // catch below.
                    foreach (var doc in app.Documents.Cast<Document>().ToList())
                    {
                        doc.Close();
                    }

                    // 出力内容を指定
                    using (StreamWriter sw = new StreamWriter(saveFile, false, Encoding.Default))
                    {
                        ExportHead(sw);
                        // The selected folder is passed both as the root, whose length is cut off
                        // each document's FullName to form FILE, and as the first folder to walk;
                        // root C:\R and file C:\R\sub\a.docx give \sub\a.docx.
                        ExportBody(sw, sourcePath, sourcePath);
                    }

                    // 完了通知
                    MessageBox.Show("指摘内容の出力が完了しました。", "PointingOut");
                }
                catch (Exception ex)
                {
                    // エラー通知
                    MessageBox.Show("予期せぬエラーが発生しました。\r\n" + ex.Message, "PointingOut");
                }
            }
        }

        /// <summary>
        /// Single-document mode: the root is the document's own folder, so FILE is just the file
        /// name with a leading backslash.
        /// </summary>
        public void Execute(Document sourceData)
        {
            // ダイアログを表示する
            var sfd = new SaveFileDialog()
            {
                FileName = "PointingOut.csv",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filter = "CSV形式ファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*",
                FilterIndex = 1,
                Title = "出力ファイルを指定",
                RestoreDirectory = true,
            };

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                var saveFile = sfd.FileName;
                var sourcePath = sourceData.Path;

                try
                {
                    // 出力内容を指定
                    using (StreamWriter sw = new StreamWriter(saveFile, false, Encoding.Default))
                    {
                        ExportHead(sw);
                        ExportBody(sw, sourcePath, sourceData);
                    }

                    // 完了通知
                    MessageBox.Show("指摘内容の出力が完了しました。", "PointingOut");
                }
                catch (Exception ex)
                {
                    // エラー通知
                    MessageBox.Show("予期せぬエラーが発生しました。\r\n" + ex.Message, "PointingOut");
                }
            }
        }

        /// <summary>
        /// The column order here must match the row built in the Document overload of ExportBody.
        /// </summary>
        private void ExportHead(StreamWriter exportData)
        {
            exportData.WriteLine("FILE,PID,STATE,USER,LINE,REFER,NOTES");
        }

        /// <summary>
        /// Walks one folder, handling its matching files first and then each subfolder recursively,
        /// so rows come out depth-first with a folder's own files before those of its subfolders. A
        /// file that fails to open or export is skipped silently, and the finally block still
        /// closes it if it was opened.
        /// </summary>
        private void ExportBody(StreamWriter exportData, string sourceRoot, string sourcePath)
        {
            var app = Globals.ThisAddIn.Application;

            // The *.doc? pattern picks up .doc as well as four-letter extensions such as .docx and
            // .docm; the CSV itself does not match.
            var sfList = Directory.GetFiles(sourcePath, "*.doc?");
            var sdList = Directory.GetDirectories(sourcePath);

            // サブファイル
            foreach (var sourceFile in sfList)
            {
                Document sourceData = null;

                try
                {
                    // Opened read-only and invisible, and kept off Word's recent-files list.
                    sourceData = app.Documents.Open(sourceFile, ReadOnly: true, AddToRecentFiles: false, Visible: false);
                    ExportBody(exportData, sourceRoot, sourceData);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (sourceData != null)
                    {
                        sourceData.Close();
                    }
                }
            }

            // サブフォルダ
            foreach (var item in sdList)
            {
                ExportBody(exportData, sourceRoot, item);
            }
        }

        /// <summary>
        /// Writes one CSV row per comment of sourceData. It first builds comments, a map from
        /// Word's 1-based comment Index to a line number, then walks the top-level comments and
        /// recurses into their replies.
        /// </summary>
        private void ExportBody(StreamWriter exportData, string sourceRoot, Document sourceData)
        {
            // Stays empty when the markup cannot be read, so LINE is blank for every row of that
            // document.
            var comments = new Dictionary<int, int>();

            try
            {
                // lineTemp maps each comment's w:id to the first line it is seen on; lineData is
                // the running line number, starting at 1.
                var lineTemp = new Dictionary<int, int>();
                var lineData = 1;

                Action<XmlElement, string> codeFunc = (node, name) =>
                {
                    var nodeItems = node.GetElementsByTagName(name).Cast<XmlElement>();
                    foreach (var nodeItem in nodeItems)
                    {
                        try
                        {
                            // An id that is missing or not numeric makes int.Parse throw, and only
                            // that element is skipped.
                            var attrCode = int.Parse(nodeItem.GetAttribute("w:id"));
                            if (!lineTemp.ContainsKey(attrCode))
                            {
                                lineTemp.Add(attrCode, lineData);
                            }
                        }
                        catch
                        {
                        }
                    }
                };

                // Counts one line: it records comment ids found anywhere under node, then advances
                // the counter whether or not any id was found.
                Action<XmlElement> lineFunc = (node) =>
                {
                    codeFunc(node, "w:commentRangeStart");
                    codeFunc(node, "w:commentReference");
                    lineData++;
                };

                // Inside a table, each w:tr is one line however many paragraphs its cells hold;
                // other table children add nothing.
                Action<XmlElement> partFunc = (node) =>
                {
                    var partItems = node.ChildNodes.Cast<XmlElement>();
                    foreach (var partItem in partItems)
                    {
                        switch (partItem.Name)
                        {
                            // 表の行
                            case "w:tr":
                                lineFunc(partItem);
                                break;
                            default:
                                break;
                        }
                    }
                };

                // Only direct children of the body are counted: a paragraph is one line, a table
                // adds one line per row, and anything else (for example w:sdt) adds no line, so
                // comments inside it get no LINE.
                Action<XmlElement> bodyFunc = (node) =>
                {
                    var bodyItems = node.ChildNodes.Cast<XmlElement>();
                    foreach (var bodyItem in bodyItems)
                    {
                        switch (bodyItem.Name)
                        {
                            // 段落
                            case "w:p":
                                lineFunc(bodyItem);
                                break;
                            // 表
                            case "w:tbl":
                                partFunc(bodyItem);
                                break;
                            default:
                                break;
                        }
                    }
                };

                var partDoc = new XmlDocument();
                partDoc.XmlResolver = null;
                // WordOpenXML gives the whole document as flat XML; the lookups below match
                // prefixed names, so elements must carry the w prefix exactly as written.
                partDoc.LoadXml(sourceData.WordOpenXML);
                var bodyNodes = partDoc.GetElementsByTagName("w:body").Cast<XmlElement>();
                foreach (var node in bodyNodes)
                {
                    bodyFunc(node);
                }

                var lineKeys = lineTemp.Keys.ToList();
                lineKeys.Sort();
                foreach (var key in lineKeys)
                {
                    comments.Add(comments.Count + 1, lineTemp[key]);
                }
            }
            catch
            {
            }

            // Declared as null first so the lambda can call itself for replies.
            Action<Comments, string, bool> commentFunc = null;

            // コメント群処理
            commentFunc = (list, ppid, mode) =>
            {
                // コメント解析
                for (int i = 0; i < list.Count; i++)
                {
                    // Word collections are 1-based, hence i + 1.
                    var comment = list[i + 1];
                    // At the top level (mode true), only comments without an Ancestor are written;
                    // replies are reached through the recursive call, where mode false skips any
                    // item that has no Ancestor.
                    if ((comment.Ancestor == null) != mode) continue;

                    var cFile = sourceData.FullName.Substring(sourceRoot.Length);
                    var cPid = ppid;

                    // DataID
                    var dataId = comment.GetDataId();
                    // A missing or zero id prints *; a top comment tagged [P:12,...] becomes
                    // ID:12, and an untagged reply to it becomes ID:12-*.
                    if (dataId != 0) cPid += dataId;
                    else cPid += "*";

                    // STATE
                    var cState = comment.GetStatus();
                    // A resolved comment gets 解決, with any tag status in parentheses, so status 確認
                    // becomes 解決(確認).
                    if (comment.Done)
                    {
                        if (string.IsNullOrEmpty(cState)) cState = "解決";
                        else cState = "解決(" + cState + ")";
                    }
                    // Quotes are doubled in STATE and USER as in REFER and NOTES below.
                    cState = cState.Replace(@"""", @"""""");
                    // A null Author stays null and is written as an empty field.
                    var cUser = comment.Author?.Replace(@"""", @"""""");

                    var cLine = "";
                    // Comments missing from the map leave LINE empty.
                    if (comments.ContainsKey(comment.Index)) cLine = comments[comment.Index].ToString();

                    var cRefer = comment.Scope.Text;

                    // 末尾制御文字除去＆参照文字数制限
                    if (cRefer != null)
                    {
                        // Cut to 16 characters before the replacements below, so doubled quotes or
                        // expanded breaks can make the field longer than the 19 characters of the
                        // cut text.
                        if (cRefer.Length > 16) cRefer = cRefer.Substring(0, 16) + "...";
                        cRefer = cRefer.Replace(@"""", @"""""");
                        // The \r\a pair that Word uses at table cell ends becomes |. This must run
                        // before the next line, which turns each remaining \r into \r\n inside the
                        // quoted field.
                        cRefer = cRefer.Replace("\r\a", "|");
                        cRefer = cRefer.Replace("\r", "\r\n");
                    }

                    // 内容取得
                    var cNotes = comment.GetString();
                    if (cNotes != null)
                    {
                        cNotes = cNotes.Replace(@"""", @"""""");
                        cNotes = cNotes.Replace("\r\a", "|");
                        cNotes = cNotes.Replace("\r", "\r\n");
                    }
                    exportData.WriteLine("\"" + cFile + "\",\"" + cPid + "\",\"" + cState + "\",\"" + cUser + "\",\"" + cLine + "\",\"" + cRefer + "\",\"" + cNotes + "\"");

                    // 返信解析
                    commentFunc(comment.Replies, cPid + "-", false);
                }
            };

            // コメント群出力
            commentFunc(sourceData.Comments, "ID:", true);
        }
    }

    /// <summary>
    /// Helpers for a tag of the form [P:id,status] at the very start of a comment's text; GetDataId
    /// and GetStatus return 0 or an empty string when the text is null or has no tag.
    /// </summary>
    static class Extensions
    {
        /// <summary>
        /// Group 1 is the id's digits and group 2 is the status up to the first ]; whitespace
        /// before the tag is allowed and is counted in the match length.
        /// </summary>
        private static string s_RegFormat = @"^\s*?\[P:(\d+),(.*?)\]";
        private static string s_StrFormat = @"[P:{0},{1}]";

        public static string GetString(this Comment target)
        {
            string result = null;
            if (target.Range.Text != null)
            {
                // The extra group also takes spaces or tabs after the tag plus one \r, so [P:3,OK]
                // \rText yields Text.
                var match = System.Text.RegularExpressions.Regex.Match(target.Range.Text, s_RegFormat + @"([^\S\r]*\r?)");
                if (match.Success)
                {
                    result = target.Range.Text.Substring(match.Value.Length);
                }
                else
                {
                    result = target.Range.Text;
                }
            }
            return result;
        }

        public static uint GetDataId(this Comment target)
        {
            uint result = 0;
            if (target.Range.Text != null)
            {
                var match = System.Text.RegularExpressions.Regex.Match(target.Range.Text, s_RegFormat);
                if (match.Success)
                {
                    try
                    {
                        // Digits beyond the uint range throw and leave 0, which callers treat the
                        // same as having no id.
                        result = uint.Parse(match.Groups[1].Value);
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        public static string GetStatus(this Comment target)
        {
            string result = string.Empty;
            if (target.Range.Text != null)
            {
                var match = System.Text.RegularExpressions.Regex.Match(target.Range.Text, s_RegFormat);
                if (match.Success)
                {
                    try
                    {
                        result = match.Groups[2].Value;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces the tag's id and keeps its status. With a tag, only the matched text is deleted
        /// and the new tag is inserted at the start, so the line break after it stays. Without a
        /// tag, the new tag goes on its own paragraph with an empty status: id 5 gives [P:5,]
        /// followed by \r.
        /// </summary>
        public static void SetDataId(this Comment target, uint dataId)
        {
            var status = string.Empty;
            var length = 0;
            if (target.Range.Text != null)
            {
                var match = System.Text.RegularExpressions.Regex.Match(target.Range.Text, s_RegFormat);
                if (match.Success)
                {
                    try
                    {
                        status = match.Groups[2].Value;
                        length = match.Value.Length;
                    }
                    catch
                    {
                    }
                }
            }
            if (length > 0)
            {
                var template = string.Format(s_StrFormat, dataId, status);
                var range = target.Range;
                range.End = range.Start + length;
                range.Delete();

                target.Range.InsertBefore(template);
            }
            else
            {
                var template = string.Format(s_StrFormat, dataId, status);

                target.Range.InsertBefore(template + "\r");
            }
        }

        /// <summary>
        /// Works like SetDataId but keeps the id instead; on an untagged comment the id is 0, so
        /// [P:0,status] is written and GetDataId later reads it as having no id.
        /// </summary>
        public static void SetStatus(this Comment target, string status)
        {
            uint dataId = 0;
            var length = 0;
            if (target.Range.Text != null)
            {
                var match = System.Text.RegularExpressions.Regex.Match(target.Range.Text, s_RegFormat);
                if (match.Success)
                {
                    try
                    {
                        dataId = uint.Parse(match.Groups[1].Value);
                        length = match.Value.Length;
                    }
                    catch
                    {
                    }
                }
            }
            if (length > 0)
            {
                var template = string.Format(s_StrFormat, dataId, status);
                var range = target.Range;
                range.End = range.Start + length;
                range.Delete();

                target.Range.InsertBefore(template);
            }
            else
            {
                var template = string.Format(s_StrFormat, dataId, status);

                target.Range.InsertBefore(template + "\r");
            }
        }

        /// <summary>
        /// Deletes the comment's replies first, then the comment itself.
        /// </summary>
        public static void DeleteRecursively(this Comment target)
        {
            // Replies are copied to a list first, so no deletion happens while the live Replies
            // collection is being walked.
            foreach (var reply in target.Replies.Cast<Comment>().ToList())
            {
                reply.DeleteRecursively();
            }
            target.Delete();
        }

        public static bool CheckUsed(this Comment target)
        {
            // Exact, case-sensitive comparison with Word's current UserName.
            return string.Equals(target.Author, Globals.ThisAddIn.Application.UserName);
        }

        /// <summary>
        /// Copies the author, initials, resolved flag and content from source; the content goes
        /// through Range.Copy and Paste, so it uses the system clipboard. Any failure is swallowed,
        /// and properties set before it stay in place.
        /// </summary>
        public static void CopyParts(this Comment target, Comment source)
        {
            try
            {
                target.Author = source.Author;
                target.Initial = source.Initial;
                target.Done = source.Done;
                if (source.Range.Text == null)
                {
                    target.Range.Text = null;
                }
                else
                {
                    source.Range.Copy();
                    target.Range.Paste();
                }
            }
            catch
            {
            }
        }
    }
}
