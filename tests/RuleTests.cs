/*
 * Checks the rules below the jobs. These cover how a remark's "[P:id,status]" tag is read and
 * written, how export rows are built for remarks and replies, how sync merges a working and a
 * shared copy, and how trial days and the key check come out. It shares the host and helpers of
 * the Word class with the job tests. Dispose closes every document a test leaves open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using PointingOut;
using Xunit;
using static Word;

/// <summary>
/// The rules that the jobs rest on: the remark tag, the export rows, sync and the licence.
/// </summary>
public class RuleTests : IDisposable
{
    public void Dispose()
    {
        CloseAll();
    }

    [Fact]
    public void Tag_IsReadAndRewrittenWithOrWithoutOne()
    {
        var document = Open(Docx(Root + "/tags.docx", "Alpha"));
        // A space before the tag is accepted, and the line break ends the tag.
        var tagged = Remark(document, 0, 5, " [P:12,確認中]\rtext");
        var plain = Remark(document, 0, 5, "text");
        var empty = Remark(document, 0, 5, string.Empty);

        Assert.Equal("12 確認中 text", tagged.GetDataId() + " " + tagged.GetStatus() + " " + tagged.GetString());
        Assert.Equal("0  text", plain.GetDataId() + " " + plain.GetStatus() + " " + plain.GetString());
        Assert.Null(empty.GetString());
        // An id past the range of uint reads as 0.
        Assert.Equal(0u, Remark(document, 0, 5, "[P:99999999999,x]").GetDataId());

        // Setting the id rewrites the tag without the leading space, and adds "[P:5,]" to an
        // untagged remark.
        tagged.SetDataId(3);
        plain.SetDataId(5);
        Assert.Equal("[P:3,確認中]\rtext [P:5,]\rtext", tagged.Range.Text + " " + plain.Range.Text);
        tagged.SetStatus("完了");
        // A status on an empty remark gives it a tag with id 0 and nothing after the break.
        empty.SetStatus("保留");
        Assert.Equal("[P:3,完了]\rtext [P:0,保留]\r", tagged.Range.Text + " " + empty.Range.Text);
    }

    [Fact]
    public void Export_WritesAReplyChainStateLineAndCutReference()
    {
        // Each paragraph with "|" becomes a one-row table, so the lines are an intro, two table
        // rows and a last paragraph.
        var document = Open(Docx(Root + "/rows.docx", "Intro", "cell \"one\"|c2", "second|row", "A paragraph that ends"));
        var remark = Remark(document, 6, 24, "[P:2,確認]\rsee \"x\"");
        // A done remark's state becomes "解決", followed by its tag status in brackets when it has
        // one.
        remark.Done = true;
        Reply(remark, "[P:3,]\rok", "tester");
        Reply(remark, "no tag");
        Remark(document, 22, 28, "plain").Done = true;
        Remark(document, 35, 46, "[P:9,]\rlast");
        var csv = Root + "/rows.csv";

        Answer(() => Host.Run("click btnExportCurrent"), Pick(csv), Press(DialogResult.OK));

        // The first remark starts in the first table row. Its reference is that row's cells joined
        // by "|" with "|..." after, and its quotes are doubled as in CSV.
        const string Refer = "\"cell \"\"one\"\"|c2|...\"";
        // Replies take the parent's line and reference and an id of parent-child, with "*" for a
        // missing tag. LINE counts each table row as one line.
        Assert.Equal(
            new[]
            {
                "FILE,PID,STATE,USER,LINE,REFER,NOTES",
                "\"/rows.docx\",\"ID:2\",\"解決(確認)\",\"other\",\"2\"," + Refer + ",\"see \"\"x\"\"\"",
                "\"/rows.docx\",\"ID:2-3\",\"\",\"tester\",\"2\"," + Refer + ",\"ok\"",
                "\"/rows.docx\",\"ID:2-*\",\"\",\"other\",\"2\"," + Refer + ",\"no tag\"",
                "\"/rows.docx\",\"ID:*\",\"解決\",\"other\",\"3\",\"second\",\"plain\"",
                "\"/rows.docx\",\"ID:9\",\"\",\"other\",\"4\",\"A paragraph\",\"last\"",
            },
            File.ReadAllLines(csv));
    }

    [Fact]
    public void Sync_NumbersNewRemarksCopiesTheOwnersSideDeletesAndSyncsReplies()
    {
        var paths = Pair("sync");
        var shared = Open(paths[1]);
        // The shared copy holds another user's tagged remark with a reply, plus a tester remark
        // with id 2 that the work copy lacks.
        Reply(Remark(shared, 11, 16, "[P:4,検討]\rtheirs"), "[P:1,]\ranswer");
        Remark(shared, 0, 5, "[P:2,]\rdeleted here", "tester");
        shared.Save();
        shared.Close();
        var work = Open(paths[0]);
        // Of the two untagged remarks, only the first is the host user's own.
        Remark(work, 6, 10, "mine", "tester");
        Remark(work, 6, 10, "not mine");

        Assert.Empty(Answer(() => Host.Run("click btnSyncroCurrent")));
        CloseAll();

        // The tester's new remark gets id 5, one above the highest id 4, and goes to the shared
        // copy. The tester remark missing from the work copy is deleted there, and the other
        // user's untagged remark stays only in the work copy.
        Assert.Equal(new[] { "[P:5,]\rmine", "[P:4,検討]\rtheirs", "[P:1,]\ranswer" }, Texts(Open(paths[1])));
        var copy = Open(paths[0]);
        Assert.Equal(new[] { "[P:5,]\rmine", "not mine", "[P:4,検討]\rtheirs", "[P:1,]\ranswer" }, Texts(copy));
        // Copied remarks keep their author, and the copied reply's scope is its parent's "gamma".
        Assert.Equal("other gamma", copy.Comments[3].Author + " " + copy.Comments[4].Scope.Text);
    }

    [Fact]
    public void Sync_RefusesWithoutASettingASeparateCopyOrAWritableCopy()
    {
        // Each case adds a remark, runs sync, cancels the one message box and returns its text.
        Func<string, string> sync = path =>
        {
            Remark(Open(path), 0, 5, "mine", "tester");
            return string.Join(" ", Answer(() => Host.Run("click btnSyncroCurrent"), Press(DialogResult.Cancel)));
        };
        Assert.Equal("同期先のパスが設定されていません。", sync(Docx(Folder("none") + "/a.docx", "Alpha")));
        // With same set, Pair names the work folder itself as the sync path.
        Assert.Equal("同期先のファイルパスが同じです。", sync(Pair("same", true)[0]));
        var paths = Pair("missing");
        File.Delete(paths[1]);
        Assert.Equal("同期先のファイルが存在しません。", sync(paths[0]));
        paths = Pair("locked");
        // A read-only shared file counts as in use, and no remark is written to it.
        new FileInfo(paths[1]).IsReadOnly = true;
        Assert.Equal("同期先のファイルは使用中です。", sync(paths[0]));
        CloseAll();
        Assert.Empty(Texts(Open(paths[1])));
    }

    [Fact]
    public void Licence_CountsTrialDaysAndRefusesAWrongKey()
    {
        // A trial started 3.6 days ago has 11 days left, while one started 14.5 days ago or in the
        // future gives 0.
        Assert.Equal(11, License.Validate(DateTime.Now.AddDays(-3.6)));
        Assert.Equal(0, License.Validate(DateTime.Now.AddDays(-14.5)));
        Assert.Equal(0, License.Validate(DateTime.Now.AddDays(1)));
        Assert.False(License.Register("user@example.com", "ABCDEFGHIJKLMNOP"));
        Assert.False(License.Licensed);
        // A failed registration keeps no mail address.
        Assert.Equal(string.Empty, License.MailAddr);
    }
}
