using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Word;
using PointingOut;
using PointingOut.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The add-in loaded once by the example host, as Word loads it; the licence state lives in a
/// folder of the tests' own, where a trial started three and a half days ago is saved first. The
/// controls enabled right after the start are kept.
/// </summary>
internal static class Word
{
    internal static readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "po-" + Guid.NewGuid().ToString("N"))).FullName;
    internal static readonly string LicenseFile;
    internal static readonly Host Host;
    internal static readonly string StartEnabled;

    static Word()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder("data"));
        LicenseFile = Path.Combine(Folder("data/TalsaZa/PointingOut"), "PointingOut.pok");
        SaveLicense(DateTime.Now.AddDays(-3.5));
        Host = new Host("tester");
        StartEnabled = EnabledControls();
    }

    internal static LicenseManager License => Globals.ThisAddIn.License;

    internal static string Folder(string name) => Directory.CreateDirectory(Path.Combine(Root, name)).FullName;

    internal static void SaveLicense(DateTime start)
    {
        using (var stream = File.Create(LicenseFile))
        {
            new XmlSerializer(typeof(LicenseContext)).Serialize(stream, new LicenseContext { DateTime = start });
        }
    }

    /// <summary>
    /// Loads a saved licence state into the running add-in, as at startup.
    /// </summary>
    internal static void Relicense(DateTime start)
    {
        SaveLicense(start);
        License.LoadFile();
        License.Validate();
    }

    /// <summary>
    /// Writes a .docx of plain paragraphs; a paragraph with "|" is a table row of those cells.
    /// </summary>
    internal static string Docx(string path, params string[] paragraphs)
    {
        Func<string, string> p = text => "<w:p><w:r><w:t xml:space='preserve'>" + text + "</w:t></w:r></w:p>";
        var body = string.Concat(paragraphs.Select(text => text.Contains("|")
            ? "<w:tbl><w:tr>" + string.Concat(text.Split('|').Select(cell => "<w:tc>" + p(cell) + "</w:tc>")) + "</w:tr></w:tbl>"
            : p(text)));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.Delete(path);
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            Action<string, string> part = (name, xml) =>
            {
                using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                {
                    writer.Write(xml);
                }
            };
            part("[Content_Types].xml", "<Types xmlns='http://schemas.openxmlformats.org/package/2006/content-types'><Default Extension='xml' ContentType='application/xml'/></Types>");
            part("word/document.xml", "<w:document xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:body>" + body + "</w:body></w:document>");
        }
        return path;
    }

    /// <summary>
    /// A working copy and a shared copy of one document; PointingOut.poi in the working folder
    /// holds the shared folder, or the working folder itself.
    /// </summary>
    internal static string[] Pair(string name, bool same = false)
    {
        var work = Folder(name + "/work");
        var shared = Folder(name + "/shared");
        using (var stream = File.Create(Path.Combine(work, "PointingOut.poi")))
        {
            new XmlSerializer(typeof(SyncroSetting)).Serialize(stream, new SyncroSetting { Path = same ? work : shared });
        }
        return new[] { Docx(work + "/a.docx", "Alpha beta gamma"), Docx(shared + "/a.docx", "Alpha beta gamma") };
    }

    /// <summary>
    /// The names of the ribbon controls that can be clicked now.
    /// </summary>
    internal static string EnabledControls() => string.Join(" ", Host.Controls.Where(Host.Enabled).Select(control => control.Name));

    internal static Document Open(string path) => Host.Word.Documents.Open(path);

    internal static Comment Remark(Document document, int start, int end, string text, string author = "other")
    {
        var comment = document.Comments.Add(document.Range(start, end), text);
        comment.Author = author;
        return comment;
    }

    internal static Comment Reply(Comment remark, string text, string author = "other")
    {
        var comment = remark.Replies.Add(remark.Range, text);
        comment.Author = author;
        return comment;
    }

    internal static List<string> Texts(Document document) => document.Comments.Cast<Comment>().Select(comment => comment.Range.Text).ToList();

    internal static void CloseAll()
    {
        while (Host.Word.Documents.Count > 0)
        {
            Host.Word.ActiveDocument.Close();
        }
    }

    /// <summary>
    /// Runs an action, and answers the forms it opens in turn from a timer on this thread: each
    /// step acts on the form that has come to the top. Returns the message boxes' texts.
    /// </summary>
    internal static List<string> Answer(Action action, params Action<Form>[] steps)
    {
        var messages = new List<string>();
        var next = 0;
        Form last = null;
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (sender, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(item => item.Visible);
                if (form == null || form == last)
                {
                    return;
                }
                last = form;
                var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form);
                if (text != null)
                {
                    messages.Add((string)text);
                }
                var step = next < steps.Length ? steps[next++] : Press(DialogResult.Cancel);
                form.BeginInvoke(new Action(() => step(form)));
            };
            timer.Start();
            action();
        }
        Assert.Equal(steps.Length, next);
        return messages;
    }

    internal static Action<Form> Press(DialogResult result) => form => form.DialogResult = result;

    /// <summary>
    /// Answers a file or folder dialog with a path.
    /// </summary>
    internal static Action<Form> Pick(string path) => form =>
    {
        var tree = form.Controls.Cast<Control>().FirstOrDefault(control => control.GetType().Name == "FolderBrowserTreeView");
        if (tree == null)
        {
            form.Controls.OfType<ComboBox>().First(box => box.Text == "PointingOut.csv").Text = path;
        }
        else
        {
            var dialog = tree.GetType().GetField("parentDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree);
            dialog.GetType().GetField("selectedPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, path);
        }
        ((Button)form.AcceptButton).PerformClick();
    };
}
