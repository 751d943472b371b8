// Stand-in for Word's object model (Microsoft.Office.Interop.Word), which no registry serves: the
// application, its open documents, the selection and the ribbon commands that the add-in sends,
// with only the members that the add-in and its host call.
namespace Microsoft.Office.Interop.Word
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Core;

    public class Application
    {
        public Application()
        {
            this.Documents = new Documents(this);
            this.CommandBars = new CommandBars(this);
        }

        public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;

        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;

        /// <summary>
        /// Word's user name, set by the host; new comments are written under it.
        /// </summary>
        public string UserName { get; set; }

        public Documents Documents { get; }

        public CommandBars CommandBars { get; }

        /// <summary>
        /// The document opened last and still open.
        /// </summary>
        public Document ActiveDocument
        {
            get { return this.Documents.Items.LastOrDefault() ?? throw new COMException("This command is not available because no document is open."); }
        }

        public Selection Selection
        {
            get { return this.ActiveDocument.Selection; }
        }

        internal void OnDocumentChange()
        {
            this.DocumentChange?.Invoke();
        }

        internal void OnWindowSelectionChange(Selection selection)
        {
            this.WindowSelectionChange?.Invoke(selection);
        }
    }

    public class Documents : IEnumerable
    {
        private readonly Application application;

        internal Documents(Application application)
        {
            this.application = application;
        }

        public int Count
        {
            get { return this.Items.Count; }
        }

        internal List<Document> Items { get; } = new List<Document>();

        /// <summary>
        /// Enumerates the live list by index, as Word does, so closing a document during the loop
        /// skips the one after it.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            for (var i = 0; i < this.Items.Count; i++)
            {
                yield return this.Items[i];
            }
        }

        /// <summary>
        /// Opens a .docx; it becomes the active document.
        /// </summary>
        public Document Open(string FileName, bool ReadOnly = false, bool AddToRecentFiles = true, bool Visible = true)
        {
            var document = new Document(this.application, FileName, ReadOnly);
            this.Items.Add(document);
            this.application.OnDocumentChange();
            return document;
        }
    }

    public class Selection
    {
        private readonly Document document;
        private int start;
        private int end;

        internal Selection(Document document)
        {
            this.document = document;
        }

        public Range Range
        {
            get { return this.document.Range(this.start, this.end); }
        }

        public Comments Comments
        {
            get { return this.Range.Comments; }
        }

        internal void Select(int start, int end)
        {
            this.start = start;
            this.end = end;
            this.document.Application.OnWindowSelectionChange(this);
        }
    }
}

namespace Microsoft.Office.Core
{
    using System;
    using System.Linq;
    using Microsoft.Office.Interop.Word;

    public class CommandBars
    {
        private readonly Application application;

        internal CommandBars(Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// Runs one of Word's review commands on the active document's selection.
        /// </summary>
        public void ExecuteMso(string idMso)
        {
            var document = this.application.ActiveDocument;
            var selection = document.Selection.Range;
            var remarks = document.Comments.Cast<Comment>().Where(comment => comment.Ancestor == null);

            switch (idMso)
            {
                case "ReviewNewComment":
                    document.Comments.Add(selection, string.Empty);
                    break;
                case "ReviewDeleteComment":
                    foreach (Comment comment in selection.Comments)
                    {
                        comment.Delete();
                    }
                    break;
                case "ReviewPreviousCommentWord":
                    remarks.LastOrDefault(comment => comment.Scope.Start < selection.Start)?.Scope.Select();
                    break;
                case "ReviewNextCommentWord":
                    remarks.FirstOrDefault(comment => comment.Scope.Start > selection.Start)?.Scope.Select();
                    break;
                default:
                    throw new ArgumentException("Unknown control: " + idMso, nameof(idMso));
            }
        }
    }
}
