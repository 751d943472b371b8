// The example host: does Word's part for the add-in, as a console program. It loads the add-in as
// the Office runtime does, then opens documents, moves the selection and clicks ribbon controls,
// one command a line from standard input.
namespace PointingOut.Example
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Office.Interop.Word;
    using Microsoft.Office.Tools.Ribbon;
    using Microsoft.Office.Tools.Word;

    internal class Host
    {
        /// <summary>
        /// Makes Word with the user's name and loads the add-in: Startup, then the ribbon. Word's window
        /// then shows with no document, which raises DocumentChange.
        /// </summary>
        internal Host(string userName)
        {
            this.Word = new Application { UserName = userName };
            this.AddIn = new ThisAddIn(new ApplicationFactory(), this.Word);
            this.AddIn.OnStartup();
            this.Ribbon = new PointingOut.RibbonTab();
            this.Ribbon.OnLoad();
            this.Word.OnDocumentChange();
        }

        internal Application Word { get; }

        internal ThisAddIn AddIn { get; }

        internal PointingOut.RibbonTab Ribbon { get; }

        /// <summary>
        /// The ribbon's controls, each menu followed by its items.
        /// </summary>
        internal IEnumerable<RibbonControl> Controls
        {
            get
            {
                return this.Ribbon.Tabs.SelectMany(tab => tab.Groups).SelectMany(group => group.Items)
                    .SelectMany(control => new[] { control }.Concat((control as RibbonMenu)?.Items ?? new List<RibbonControl>()));
            }
        }

        /// <summary>
        /// A control can be clicked when it and the menu that holds it are enabled.
        /// </summary>
        internal bool Enabled(RibbonControl control)
        {
            return control.Enabled && this.Controls.OfType<RibbonMenu>().Where(menu => menu.Items.Contains(control)).All(menu => menu.Enabled);
        }

        /// <summary>
        /// Runs one command and returns what it prints; null after quit.
        /// </summary>
        internal string Run(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 2);
            var argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "open":
                    return "opened " + this.Word.Documents.Open(argument).FullName;
                case "select":
                    var span = argument.Split(' ').Select(int.Parse).ToArray();
                    this.Word.ActiveDocument.Range(span[0], span[1]).Select();
                    return "selected " + span[0] + " " + span[1];
                case "ribbon":
                    return string.Join(Environment.NewLine, this.Controls.Select(control =>
                        control.Name + "\t" + control.Label.Trim() + "\t" + (this.Enabled(control) ? "enabled" : "disabled")));
                case "click":
                    var button = this.Controls.OfType<RibbonButton>().FirstOrDefault(control => control.Name == argument);
                    if (button == null)
                    {
                        return "no button " + argument;
                    }
                    if (!this.Enabled(button))
                    {
                        return argument + " is disabled";
                    }
                    button.PerformClick();
                    return "clicked " + argument;
                case "show":
                    return string.Join(Environment.NewLine, this.Word.ActiveDocument.Comments.Cast<Comment>().Select(comment =>
                        (comment.Ancestor == null ? string.Empty : "    ") + comment.Index + "\t" + comment.Author + "\tdone=" + comment.Done
                        + "\t[" + Escape(comment.Scope.Text) + "]\t" + Escape(comment.Range.Text)));
                case "save":
                    this.Word.ActiveDocument.Save();
                    return "saved";
                case "close":
                    this.Word.ActiveDocument.Close();
                    return "closed";
                case "quit":
                    this.AddIn.OnShutdown();
                    return null;
                default:
                    return "commands: open PATH, select START END, ribbon, click NAME, show, save, close, quit";
            }
        }

        private static string Escape(string text)
        {
            return (text ?? string.Empty).Replace("\r", "\\r").Replace("\a", "\\a").Replace("\t", "\\t");
        }

        [STAThread]
        private static void Main(string[] args)
        {
            var user = args.Length > 1 && args[0] == "--user" ? args[1] : Environment.UserName;
            var host = new Host(user);
            Console.WriteLine("Word (stand-in) with the add-in loaded for " + user);

            for (var line = Console.ReadLine() ?? "quit"; ; line = Console.ReadLine() ?? "quit")
            {
                string output;
                try
                {
                    output = host.Run(line);
                }
                catch (Exception ex)
                {
                    output = "error: " + ex.Message;
                }
                if (output == null)
                {
                    break;
                }
                Console.WriteLine(output);
            }
        }
    }
}
