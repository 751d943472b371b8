/*
 * Drives each ribbon job of the add-in through the shared host from the Word helper class. A test
 * builds a .docx, opens it in the host's Word and adds remarks, then runs host commands such as
 * select, click and save. It answers each dialog the job opens through Answer. The host, its saved
 * licence and the start-up control set are shared by every test, so a test that changes the
 * licence puts the 3.5-day-old trial back before it ends. Dispose closes every document still open
 * after a test, so the next one starts with none.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Word;
using PointingOut;
using Xunit;
using static Word;

/// <summary>
/// One test a job, as a user runs it through the host.
/// </summary>
public class JobTests : IDisposable
{
    public void Dispose()
    {
        CloseAll();
    }

    [Fact]
    public void LoadChecksTheSavedLicenceAndShutdownSavesIt()
    {
        Assert.Same(Host.Ribbon, Globals.Ribbons.RibbonTab);
        // The trial saved 3.5 days before start-up leaves 11 days, which Deadline reports.
        Assert.Equal(11, License.Deadline);
        // With the file deleted first, the read below can only succeed if quitting writes it again
        // with the loaded start date.
        File.Delete(LicenseFile);

        Assert.Null(Host.Run("quit"));

        using (var stream = File.OpenRead(LicenseFile))
        {
            Assert.Equal(License.DateTime, ((LicenseContext)new XmlSerializer(typeof(LicenseContext)).Deserialize(stream)).DateTime);
        }
    }

    [Fact]
    public void ControlsFollowTheSelectionAndTheLicence()
    {
        // With no document open, only the folder export, sync-folder setting and product buttons
        // are enabled.
        Assert.Equal("btnExportCollect btnSyncroSetting btnExplanProduct", StartEnabled);
        // Offsets 6 to 10 are "beta", so the later selections have a remark to miss or overlap.
        Remark(Open(Docx(Root + "/j02.docx", "Alpha beta gamma")), 6, 10, "note");

        // A selection with no remark enables creating, moving between remarks and the document's
        // export and sync jobs, but leaves out the buttons that the count below shows come only
        // with a remark.
        Host.Run("select 0 3");
        Assert.Equal("btnModifyCreate btnModifyMoveUp btnModifyMoveDw btnExportCurrent btnExportCollect btnSyncroCurrent btnSyncroSetting btnExplanProduct", EnabledControls());
        Host.Run("select 8 12");
        // 8 to 12 overlaps the remark on "beta", and then every control of the host is enabled.
        Assert.Equal(Host.Controls.Count(), EnabledControls().Split(' ').Length);
        Host.Run("close");
        Assert.Equal("btnExportCollect btnSyncroSetting btnExplanProduct", EnabledControls());

        // A trial started 20 days ago has run out: the editing buttons and the product button
        // stay, while export and sync are disabled.
        Relicense(DateTime.Now.AddDays(-20));
        try
        {
            Open(Root + "/j02.docx");
            Host.Run("select 0 3");
            Assert.Equal("btnModifyCreate btnModifyMoveUp btnModifyMoveDw btnExplanProduct", EnabledControls());
        }
        finally
        {
            // Restores the shared 3.5-day trial so later tests still see 11 days left.
            Relicense(DateTime.Now.AddDays(-3.5));
        }
    }

    [Fact]
    public void AddsARemarkAtTheSelection()
    {
        var path = Docx(Root + "/j03.docx", "Alpha beta gamma");
        Open(path);
        Host.Run("select 6 10");
        // The new remark is written by the host's user, "tester", over the selected text.
        Host.Run("click btnModifyCreate");
        Host.Run("save");
        Host.Run("close");

        var remark = Open(path).Comments[1];
        Assert.Equal("tester beta", remark.Author + " " + remark.Scope.Text);
    }

    [Fact]
    public void DeletesTheSelectedRemarkWithItsReplies()
    {
        var document = Open(Docx(Root + "/j04.docx", "Alpha beta gamma"));
        Reply(Remark(document, 6, 10, "beta"), "reply");
        Remark(document, 11, 16, "gamma");

        // A caret inside "beta" picks that remark, and its reply goes with it, since Texts lists
        // replies as well.
        Host.Run("select 7 7");
        Host.Run("click btnModifyDelete");

        Assert.Equal(new[] { "gamma" }, Texts(document));
    }

    [Fact]
    public void WalksToTheNextAndPreviousRemark()
    {
        var document = Open(Docx(Root + "/j05.docx", "Alpha beta gamma"));
        Remark(document, 0, 5, "alpha");
        Remark(document, 11, 16, "gamma");
        Func<string> selected = () => Host.Word.Selection.Range.Text;

        // From the caret at the start of "beta", which has no remark, down selects the next
        // remark's scope and up from there goes back to the first.
        Host.Run("select 6 6");
        Host.Run("click btnModifyMoveDw");
        Assert.Equal("gamma", selected());
        Host.Run("click btnModifyMoveUp");
        Assert.Equal("Alpha", selected());
    }

    [Fact]
    public void GivesTheSelectedRemarksAStatus()
    {
        var document = Open(Docx(Root + "/j06.docx", "Alpha beta gamma"));
        Remark(document, 0, 5, "alpha");
        Remark(document, 6, 10, "[P:3,検討]\rbeta");
        Remark(document, 11, 16, "gamma");

        // 0 to 8 touches the untagged "alpha" remark and the tagged "beta" one. The untagged one
        // gets a tag with id 0, the tagged one keeps id 3, and "gamma", outside the selection, is
        // untouched.
        Host.Run("select 0 8");
        Host.Run("click btnModifyState3");

        Assert.Equal(new[] { "[P:0,完了]\ralpha", "[P:3,完了]\rbeta", "gamma" }, Texts(document));
    }

    [Fact]
    public void ExportsTheActiveDocumentToAPickedFile()
    {
        Remark(Open(Docx(Root + "/j07.docx", "Alpha beta gamma")), 6, 10, "[P:7,確認]\rfix");
        var csv = Root + "/j07.csv";

        // The save dialog takes the csv path, then the completion message box is pressed OK.
        var messages = Answer(() => Host.Run("click btnExportCurrent"), Pick(csv), Press(DialogResult.OK));

        Assert.Equal(new[] { "指摘内容の出力が完了しました。" }, messages);
        // The row holds the document path relative to Root, the tag id as "ID:7", its status, the
        // author, the paragraph number, the remark's scope and its text without the tag.
        Assert.Equal(new[] { "FILE,PID,STATE,USER,LINE,REFER,NOTES", "\"/j07.docx\",\"ID:7\",\"確認\",\"other\",\"1\",\"beta\",\"fix\"" }, File.ReadAllLines(csv));
    }

    [Fact]
    public void ExportsEveryDocumentUnderAPickedFolder()
    {
        var folder = Folder("j08");
        foreach (var name in new[] { "/a.docx", "/sub/b.docx" })
        {
            var document = Open(Docx(folder + name, "Alpha"));
            Remark(document, 0, 5, name);
            document.Save();
        }

        // The folder dialog takes the folder. Documents in subfolders are exported too, and the
        // job leaves no document open, not even the two the test opened.
        Answer(() => Host.Run("click btnExportCollect"), Pick(folder), Press(DialogResult.OK));

        Assert.Equal(0, Host.Word.Documents.Count);
        // Untagged remarks get "ID:*" and an empty state, and FILE is relative to the picked
        // folder.
        Assert.Equal(
            new[] { "\"/a.docx\",\"ID:*\",\"\",\"other\",\"1\",\"Alpha\",\"/a.docx\"", "\"/sub/b.docx\",\"ID:*\",\"\",\"other\",\"1\",\"Alpha\",\"/sub/b.docx\"" },
            File.ReadAllLines(folder + "/PointingOut.csv").Skip(1));
    }

    [Fact]
    public void WritesTheSyncRootIntoThePickedFolder()
    {
        var folder = Folder("j09");

        // Picking a folder writes PointingOut.poi there, naming that same folder as the sync path.
        Answer(() => Host.Run("click btnSyncroSetting"), Pick(folder));

        using (var stream = File.OpenRead(folder + "/PointingOut.poi"))
        {
            Assert.Equal(folder, ((SyncroSetting)new XmlSerializer(typeof(SyncroSetting)).Deserialize(stream)).Path);
        }
    }

    [Fact]
    public void SyncsTheRemarksWithTheSharedCopy()
    {
        var paths = Pair("j10");
        Remark(Open(paths[0]), 6, 10, "mine", "tester");

        // No message box appears. The new remark gets id 1, and both files hold it when reopened
        // from disk.
        Assert.Empty(Answer(() => Host.Run("click btnSyncroCurrent")));
        CloseAll();

        Assert.Equal(new[] { "[P:1,]\rmine" }, Texts(Open(paths[0])));
        Assert.Equal(new[] { "[P:1,]\rmine" }, Texts(Open(paths[1])));
    }

    [Fact]
    public void ShowsTheProductAndRefusesAnEmptyOrWrongKey()
    {
        var shown = string.Empty;
        Action<Form, string, string> register = (form, mail, key) =>
        {
            form.Controls["txtKeyMail"].Text = mail;
            form.Controls["txtKeyCode"].Text = key;
            ((Button)form.Controls["btnKeyInfo"]).PerformClick();
        };

        // A step runs each time a new form comes to the top, so the product form gets a step again
        // after each message box closes.
        var messages = Answer(
            () => Host.Run("click btnExplanProduct"),
            form =>
            {
                shown = form.Controls["txtKeyUser"].Text + " " + form.Controls["lblKeyInfo"].Text;
                // A mail of one space counts as missing.
                register(form, " ", "KEY");
            },
            Press(DialogResult.OK),
            form => register(form, "user@example.com", ""),
            Press(DialogResult.OK),
            form => register(form, "user@example.com", "ABCDEFGHIJKLMNOP"),
            Press(DialogResult.OK),
            form =>
            {
                shown += " " + form.Controls["lblKeyInfo"].Text;
                form.Close();
            });

        Assert.Equal(new[] { "メールアドレスを入力してください。", "ライセンスキーを入力してください。", "ライセンスの認証に失敗しました。" }, messages);
        // The form shows the host user and 11 trial days, both at first and after the failed
        // tries.
        Assert.Equal("tester 試用期限 あと11日 試用期限 あと11日", shown);
        Assert.False(License.Licensed);
    }
}
