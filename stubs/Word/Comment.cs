// Stand-in for Word's comments and ranges (Microsoft.Office.Interop.Word), which no registry serves.
// A range lies in the document's text, which the stand-in does not edit, or in a comment's text.
namespace Microsoft.Office.Interop.Word
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class Comments : IEnumerable
    {
        private readonly Document document;
        private readonly Comment parent;
        private readonly Func<IEnumerable<Comment>> items;

        internal Comments(Document document, Comment parent, Func<IEnumerable<Comment>> items)
        {
            this.document = document;
            this.parent = parent;
            this.items = items;
        }

        public int Count
        {
            get { return this.items().Count(); }
        }

        /// <summary>
        /// The comment at a 1-based place.
        /// </summary>
        public Comment this[int index]
        {
            get { return this.items().ElementAt(index - 1); }
        }

        public IEnumerator GetEnumerator()
        {
            return this.items().ToList().GetEnumerator();
        }

        /// <summary>
        /// A new comment by the user on the range; on a comment's Replies, a reply to that comment.
        /// </summary>
        public Comment Add(Range Range, string Text = null)
        {
            var comment = new Comment(this.document, Range.Start, Range.End, Text, this.document.Application.UserName, string.Empty);
            comment.Ancestor = this.parent;
            (this.parent?.Children ?? this.document.Remarks).Add(comment);
            return comment;
        }
    }

    public class Comment
    {
        private readonly Document document;
        private readonly int start;
        private readonly int end;

        internal Comment(Document document, int start, int end, string text, string author, string initial)
        {
            this.document = document;
            this.start = start;
            this.end = end;
            this.Story = text ?? string.Empty;
            this.Author = author;
            this.Initial = initial;
        }

        public string Author { get; set; }

        public string Initial { get; set; }

        public bool Done { get; set; }

        /// <summary>
        /// The remark this reply answers; null for a remark.
        /// </summary>
        public Comment Ancestor { get; internal set; }

        /// <summary>
        /// The comment's own text.
        /// </summary>
        public Range Range
        {
            get { return new Range(this.document, this, 0, this.Story.Length); }
        }

        /// <summary>
        /// The commented text; a reply shares its remark's.
        /// </summary>
        public Range Scope
        {
            get { return this.Ancestor?.Scope ?? this.document.Range(this.start, this.end); }
        }

        /// <summary>
        /// The 1-based place in Document.Comments.
        /// </summary>
        public int Index
        {
            get { return this.document.Thread().IndexOf(this) + 1; }
        }

        public Comments Replies
        {
            get { return new Comments(this.document, this, () => this.Children); }
        }

        internal string Story { get; set; }

        internal List<Comment> Children { get; } = new List<Comment>();

        /// <summary>
        /// Deletes the comment with its replies.
        /// </summary>
        public void Delete()
        {
            (this.Ancestor?.Children ?? this.document.Remarks).Remove(this);
        }
    }

    public class Range
    {
        private static string clipboard = string.Empty;
        private readonly Document document;
        private readonly Comment comment;

        internal Range(Document document, Comment comment, int start, int end)
        {
            this.document = document;
            this.comment = comment;
            this.Start = start;
            this.End = end;
        }

        public int Start { get; set; }

        public int End { get; set; }

        /// <summary>
        /// The range's text; null when the range is empty, and setting null empties it.
        /// </summary>
        public string Text
        {
            get { return this.End > this.Start ? this.Story.Substring(this.Start, this.End - this.Start) : null; }
            set { this.Replace(value ?? string.Empty); }
        }

        /// <summary>
        /// The comments whose scope overlaps the range, or holds its place when it is empty.
        /// </summary>
        public Comments Comments
        {
            get
            {
                return new Comments(this.document, null, () => this.document.Thread().Where(item =>
                {
                    var scope = item.Scope;
                    return Math.Max(this.Start, scope.Start) < Math.Min(this.End, scope.End)
                        || (this.Start == this.End || scope.Start == scope.End) && this.Start <= scope.End && scope.Start <= this.End;
                }));
            }
        }

        private string Story
        {
            get { return this.comment?.Story ?? this.document.Text; }
            set
            {
                if (this.comment == null)
                {
                    throw new NotSupportedException("The stand-in does not edit the document's text.");
                }
                this.comment.Story = value;
            }
        }

        public void Delete()
        {
            this.Replace(string.Empty);
        }

        public void InsertBefore(string Text)
        {
            this.Story = this.Story.Insert(this.Start, Text);
            this.End += Text.Length;
        }

        public void Copy()
        {
            clipboard = this.Text ?? string.Empty;
        }

        public void Paste()
        {
            this.Replace(clipboard);
        }

        /// <summary>
        /// Makes the range the document's selection.
        /// </summary>
        public void Select()
        {
            this.document.Selection.Select(this.Start, this.End);
        }

        private void Replace(string text)
        {
            this.Story = this.Story.Remove(this.Start, this.End - this.Start).Insert(this.Start, text);
            this.End = this.Start + text.Length;
        }
    }
}
