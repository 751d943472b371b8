// Stand-in for Word's Document (Microsoft.Office.Interop.Word), which no registry serves: reads a
// .docx with System.IO.Compression and System.Xml into Word's text and comments, and writes the
// comment parts and their markers back from the current state.
namespace Microsoft.Office.Interop.Word
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml;

    public class Document
    {
        private const string W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private const string W14 = "http://schemas.microsoft.com/office/word/2010/wordml";
        private const string W15 = "http://schemas.microsoft.com/office/word/2012/wordml";
        private const string CommentsPart = "word/comments.xml";
        private const string ExtendedPart = "word/commentsExtended.xml";
        private readonly Dictionary<string, byte[]> parts = new Dictionary<string, byte[]>();
        private readonly XmlDocument body;

        internal Document(Application application, string fileName, bool readOnly)
        {
            this.Application = application;
            this.FullName = System.IO.Path.GetFullPath(fileName);
            this.Path = System.IO.Path.GetDirectoryName(this.FullName);
            this.ReadOnly = readOnly || new FileInfo(this.FullName).IsReadOnly;
            this.Selection = new Selection(this);

            using (var zip = new ZipArchive(File.OpenRead(this.FullName)))
            {
                foreach (var entry in zip.Entries)
                {
                    using (var stream = entry.Open())
                    using (var data = new MemoryStream())
                    {
                        stream.CopyTo(data);
                        this.parts[entry.FullName] = data.ToArray();
                    }
                }
            }

            // The text, and where each comment marker stands in it.
            this.body = this.Load("word/document.xml", null);
            var text = new StringBuilder();
            var places = new List<KeyValuePair<XmlElement, int>>();
            Walk(this.body.DocumentElement, text, places);
            this.Text = text.ToString();
            Func<string, string, int?> at = (name, id) => places
                .Where(place => place.Key.LocalName == name && place.Key.GetAttribute("id", W) == id)
                .Select(place => (int?)place.Value).FirstOrDefault();

            // Each comment, known in commentsExtended by the paraId of its last paragraph.
            var comments = new Dictionary<string, Comment>();
            foreach (XmlElement item in this.Load(CommentsPart, "<w:comments xmlns:w='" + W + "'/>").GetElementsByTagName("comment", W))
            {
                var id = item.GetAttribute("id", W);
                var paragraphs = item.ChildNodes.OfType<XmlElement>().Where(node => node.LocalName == "p").ToList();
                var start = at("commentRangeStart", id) ?? at("commentReference", id) ?? 0;
                var comment = new Comment(this, start, at("commentRangeEnd", id) ?? start, string.Join("\r", paragraphs.Select(TextOf)), item.GetAttribute("author", W), item.GetAttribute("initials", W));
                comments[paragraphs.Select(node => node.GetAttribute("paraId", W14)).LastOrDefault() ?? id] = comment;
                this.Remarks.Add(comment);
            }

            foreach (XmlElement item in this.Load(ExtendedPart, "<w15:commentsEx xmlns:w15='" + W15 + "'/>").GetElementsByTagName("commentEx", W15))
            {
                Comment comment, parent;
                if (comments.TryGetValue(item.GetAttribute("paraId", W15), out comment))
                {
                    comment.Done = item.GetAttribute("done", W15) == "1";
                    if (comments.TryGetValue(item.GetAttribute("paraIdParent", W15), out parent))
                    {
                        comment.Ancestor = parent;
                        parent.Children.Add(comment);
                        this.Remarks.Remove(comment);
                    }
                }
            }
        }

        public string FullName { get; }

        /// <summary>
        /// The document's folder.
        /// </summary>
        public string Path { get; }

        public bool ReadOnly { get; }

        /// <summary>
        /// The remarks and their replies: in order of scope start, each remark followed by its replies.
        /// </summary>
        public Comments Comments
        {
            get { return new Comments(this, null, this.Thread); }
        }

        /// <summary>
        /// The document part's XML, with the comment markers of the current state.
        /// </summary>
        public string WordOpenXML
        {
            // Word's WordOpenXML returns the whole document as a flat package of all its parts;
            // this stub returns only the document part's XML, and reading it rewrites the markers
            // in the held body.
            get
            {
                this.WriteMarks();
                return this.body.OuterXml;
            }
        }

        internal Application Application { get; }

        internal Selection Selection { get; }

        /// <summary>
        /// Word's text: paragraphs end in "\r", the last one of a table cell in "\r\a".
        /// </summary>
        internal string Text { get; }

        /// <summary>
        /// The remarks, without their replies.
        /// </summary>
        internal List<Comment> Remarks { get; } = new List<Comment>();

        /// <summary>
        /// Word's Range takes optional Start and End and spans the whole document when both are
        /// left out; this stub requires both.
        /// </summary>
        public Range Range(int Start, int End)
        {
            return new Range(this, null, Start, End);
        }

        /// <summary>
        /// Writes the .docx back.
        /// </summary>
        public void Save()
        {
            if (this.ReadOnly)
            {
                throw new COMException("This file is read-only: " + this.FullName);
            }

            this.WriteMarks();
            var thread = this.Thread();
            var paraIds = new Dictionary<Comment, string>();
            var paraCount = 0;
            this.parts["word/document.xml"] = Bytes(this.body.Save);
            this.parts[CommentsPart] = Bytes(writer =>
            {
                writer.WriteStartElement("w", "comments", W);
                writer.WriteAttributeString("xmlns", "w14", null, W14);
                foreach (var comment in thread)
                {
                    writer.WriteStartElement("w", "comment", W);
                    writer.WriteAttributeString("w", "id", W, thread.IndexOf(comment).ToString());
                    writer.WriteAttributeString("w", "author", W, comment.Author ?? string.Empty);
                    writer.WriteAttributeString("w", "initials", W, comment.Initial ?? string.Empty);
                    foreach (var paragraph in comment.Story.Split('\r'))
                    {
                        paraIds[comment] = (++paraCount).ToString("X8");
                        writer.WriteStartElement("w", "p", W);
                        writer.WriteAttributeString("w14", "paraId", W14, paraIds[comment]);
                        writer.WriteStartElement("w", "r", W);
                        var pieces = paragraph.Split('\t');
                        for (int i = 0; i < pieces.Length; i++)
                        {
                            if (i > 0)
                            {
                                writer.WriteElementString("w", "tab", W, null);
                            }
                            writer.WriteStartElement("w", "t", W);
                            writer.WriteAttributeString("xml", "space", null, "preserve");
                            writer.WriteString(pieces[i]);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            });
            this.parts[ExtendedPart] = Bytes(writer =>
            {
                writer.WriteStartElement("w15", "commentsEx", W15);
                foreach (var comment in thread)
                {
                    writer.WriteStartElement("w15", "commentEx", W15);
                    writer.WriteAttributeString("w15", "paraId", W15, paraIds[comment]);
                    if (comment.Ancestor != null)
                    {
                        writer.WriteAttributeString("w15", "paraIdParent", W15, paraIds[comment.Ancestor]);
                    }
                    writer.WriteAttributeString("w15", "done", W15, comment.Done ? "1" : "0");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            });

            // The content types and relationships of the comment parts, where the document had none.
            var types = this.Load("[Content_Types].xml", null);
            Ensure(types, "Override", "PartName", "/" + CommentsPart, "ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.comments+xml");
            Ensure(types, "Override", "PartName", "/" + ExtendedPart, "ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.commentsExtended+xml");
            this.parts["[Content_Types].xml"] = Bytes(types.Save);
            var relations = this.Load("word/_rels/document.xml.rels", "<Relationships xmlns='http://schemas.openxmlformats.org/package/2006/relationships'/>");
            Ensure(relations, "Relationship", "Target", "comments.xml", "Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments", "Id", "rIdPoComments");
            Ensure(relations, "Relationship", "Target", "commentsExtended.xml", "Type", "http://schemas.microsoft.com/office/2011/relationships/commentsExtended", "Id", "rIdPoCommentsEx");
            this.parts["word/_rels/document.xml.rels"] = Bytes(relations.Save);

            using (var zip = new ZipArchive(File.Create(this.FullName), ZipArchiveMode.Create))
            {
                foreach (var part in this.parts)
                {
                    using (var stream = zip.CreateEntry(part.Key).Open())
                    {
                        stream.Write(part.Value, 0, part.Value.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the document without a prompt; unsaved changes are dropped.
        /// </summary>
        public void Close()
        {
            // Word's Close with no SaveChanges argument prompts to save changes; this stub never
            // prompts or saves and drops the document from the list at once.
            this.Application.Documents.Items.Remove(this);
            this.Application.OnDocumentChange();
        }

        internal List<Comment> Thread()
        {
            Func<Comment, IEnumerable<Comment>> thread = null;
            thread = comment => new[] { comment }.Concat(comment.Children.SelectMany(thread));
            return this.Remarks.OrderBy(comment => comment.Scope.Start).SelectMany(thread).ToList();
        }

        /// <summary>
        /// Appends the text under a node to text, and notes the offset of each piece of text, each
        /// paragraph mark and each comment marker.
        /// </summary>
        private static void Walk(XmlElement node, StringBuilder text, List<KeyValuePair<XmlElement, int>> places)
        {
            foreach (var child in node.ChildNodes.OfType<XmlElement>().Where(item => item.NamespaceURI == W))
            {
                var piece = child.LocalName == "t" || child.LocalName == "tab" && node.LocalName == "r";
                if (piece || child.LocalName.StartsWith("comment", StringComparison.Ordinal))
                {
                    places.Add(new KeyValuePair<XmlElement, int>(child, text.Length));
                }

                if (piece)
                {
                    text.Append(child.LocalName == "t" ? child.InnerText : "\t");
                }
                else if (child.LocalName == "p")
                {
                    Walk(child, text, places);
                    places.Add(new KeyValuePair<XmlElement, int>(child, text.Length));
                    var lastInCell = node.LocalName == "tc" && child == node.ChildNodes.OfType<XmlElement>().Last(item => item.LocalName == "p");
                    text.Append(lastInCell ? "\r\a" : "\r");
                }
                else
                {
                    Walk(child, text, places);
                }
            }
        }

        private static string TextOf(XmlElement paragraph)
        {
            var text = new StringBuilder();
            Walk(paragraph, text, new List<KeyValuePair<XmlElement, int>>());
            return text.ToString();
        }

        private static byte[] Bytes(Action<XmlWriter> write)
        {
            using (var data = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(data, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    write(writer);
                }
                return data.ToArray();
            }
        }

        /// <summary>
        /// Adds an element with the attributes, unless the root holds one with the first of them.
        /// </summary>
        private static void Ensure(XmlDocument xml, string name, params string[] attributes)
        {
            var root = xml.DocumentElement;
            if (!root.ChildNodes.OfType<XmlElement>().Any(item => item.GetAttribute(attributes[0]) == attributes[1]))
            {
                var element = xml.CreateElement(name, root.NamespaceURI);
                for (int i = 0; i < attributes.Length; i += 2)
                {
                    element.SetAttribute(attributes[i], attributes[i + 1]);
                }
                root.AppendChild(element);
            }
        }

        private XmlDocument Load(string name, string empty)
        {
            var xml = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            byte[] data;
            if (this.parts.TryGetValue(name, out data))
            {
                xml.Load(new MemoryStream(data));
            }
            else
            {
                xml.LoadXml(empty);
            }
            return xml;
        }

        /// <summary>
        /// Puts the comment markers in the document part anew: w:id numbered in Document.Comments
        /// order, a reply's markers at its remark's range.
        /// </summary>
        private void WriteMarks()
        {
            foreach (var name in new[] { "commentRangeStart", "commentRangeEnd", "commentReference" })
            {
                foreach (var marker in this.body.GetElementsByTagName(name, W).Cast<XmlElement>().ToList())
                {
                    var node = name == "commentReference" ? marker.ParentNode : marker;
                    node.ParentNode.RemoveChild(node);
                }
            }

            var thread = this.Thread();
            for (int i = 0; i < thread.Count; i++)
            {
                var scope = thread[i].Scope;
                var run = this.body.CreateElement("w", "r", W);
                run.AppendChild(this.Marker("commentReference", i));
                this.Mark(scope.Start, this.Marker("commentRangeStart", i));
                this.Mark(scope.End, this.Marker("commentRangeEnd", i), run);
            }
        }

        private XmlElement Marker(string name, int id)
        {
            var marker = this.body.CreateElement("w", name, W);
            marker.Attributes.Append(this.body.CreateAttribute("w", "id", W)).Value = id.ToString();
            return marker;
        }

        /// <summary>
        /// Inserts nodes at an offset of the text: before the run that starts there, splitting a run
        /// where the offset falls inside it, or else at the end of the paragraph that holds it.
        /// </summary>
        private void Mark(int offset, params XmlNode[] nodes)
        {
            var places = new List<KeyValuePair<XmlElement, int>>();
            Walk(this.body.DocumentElement, new StringBuilder(), places);
            var found = places.FirstOrDefault(place => (place.Key.LocalName == "t" || place.Key.LocalName == "tab")
                && place.Value <= offset && offset < place.Value + (place.Key.LocalName == "t" ? place.Key.InnerText.Length : 1));
            var piece = found.Key;

            if (piece == null)
            {
                var paragraphs = places.Where(place => place.Key.LocalName == "p").ToList();
                var paragraph = paragraphs.FirstOrDefault(place => place.Value >= offset).Key ?? paragraphs.Last().Key;
                foreach (var node in nodes)
                {
                    paragraph.AppendChild(node);
                }
                return;
            }

            var cut = offset - found.Value;
            if (cut > 0)
            {
                var rest = (XmlElement)piece.CloneNode(true);
                rest.InnerText = piece.InnerText.Substring(cut);
                piece.InnerText = piece.InnerText.Substring(0, cut);
                piece.SetAttribute("space", "http://www.w3.org/XML/1998/namespace", "preserve");
                rest.SetAttribute("space", "http://www.w3.org/XML/1998/namespace", "preserve");
                piece.ParentNode.InsertAfter(rest, piece);
                piece = rest;
            }

            var run = piece.ParentNode;
            if (run.ChildNodes.OfType<XmlElement>().TakeWhile(item => item != piece).Any(item => item.LocalName != "rPr"))
            {
                var tail = run.CloneNode(false);
                var format = run.ChildNodes.OfType<XmlElement>().FirstOrDefault(item => item.LocalName == "rPr");
                if (format != null)
                {
                    tail.AppendChild(format.CloneNode(true));
                }
                for (XmlNode node = piece, next; node != null; node = next)
                {
                    next = node.NextSibling;
                    tail.AppendChild(node);
                }
                run.ParentNode.InsertAfter(tail, run);
                run = tail;
            }

            foreach (var node in nodes)
            {
                run.ParentNode.InsertBefore(node, run);
            }
        }
    }
}
