// Stand-in for Word's object model (Microsoft.Office.Interop.Word): Word can't be had here. It holds
// only the members that the add-in and the Word window stand-in call, working on an in-memory
// document: one text story where '\r' ends a paragraph and '\f' is a page break, fields that keep
// their code, data and the span of their result, paragraph and character styles, document
// variables and the selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word {
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdFieldType { wdFieldEmpty = -1, wdFieldQuote = 35, wdFieldAddin = 81 }
    public enum WdGoToItem { wdGoToField = 7 }
    public enum WdInformation { wdActiveEndAdjustedPageNumber = 1 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdUnits { wdStory = 6 }
    public enum WdStoryType { wdMainTextStory = 1 }
    public enum WdStyleType { wdStyleTypeParagraph = 1, wdStyleTypeCharacter = 2 }
    public enum WdOutlineLevel {
        wdOutlineLevel1 = 1, wdOutlineLevel2, wdOutlineLevel3, wdOutlineLevel4, wdOutlineLevel5,
        wdOutlineLevel6, wdOutlineLevel7, wdOutlineLevel8, wdOutlineLevel9, wdOutlineLevelBodyText
    }

    public delegate void ApplicationEvents4_DocumentChangeEventHandler();

    public class Application {
        public Application() {
            Documents = new Documents(this);
            CommandBars = new Microsoft.Office.Core.CommandBars();
            ActiveWindow = new Window();
        }

        public Documents Documents { get; private set; }
        public Document ActiveDocument { get; internal set; }
        public Selection Selection { get { return new Selection(ActiveDocument); } }
        public string StatusBar { get; set; }
        public Microsoft.Office.Core.CommandBars CommandBars { get; private set; }
        public Window ActiveWindow { get; private set; }
        public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;

        internal void RaiseDocumentChange() {
            if (DocumentChange != null) DocumentChange();
        }
    }

    public class Window {
        public bool DocumentMap { get; set; }
    }

    public class Documents {
        private Application app;

        internal Documents(Application app) {
            this.app = app;
        }

        /// <summary>
        /// Makes a new active document from a .txt file (a line a paragraph) or a .docx/.dotx (the
        /// text of each w:p), or a blank one when no template is named.
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible) {
            // Only the text comes over: the styles, fields, variables and formatting of a .docx
            // are dropped, whereas a new Word document keeps those of its template.
            var doc = new Document();
            var path = Template as string;
            if (path != null) {
                string text;
                if (path.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)) {
                    text = File.ReadAllText(path);
                } else {
                    using (var zip = ZipFile.OpenRead(path)) {
                        XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                        var xml = XDocument.Load(zip.GetEntry("word/document.xml").Open());
                        text = string.Join("\r", xml.Descendants(w + "p").Select(p => string.Concat(p.Descendants(w + "t").Select(t => t.Value))));
                    }
                }
                doc.Content.Text = text;
            }
            app.ActiveDocument = doc;
            app.RaiseDocumentChange();
            return doc;
        }
    }

    public class Document {
        internal StringBuilder text = new StringBuilder("\r");
        // A style for each character: the paragraph's style at its '\r', a character style elsewhere.
        internal List<Style> charStyles = new List<Style> { null };
        internal List<Field> fieldList = new List<Field>();
        internal int selStart, selEnd;

        public Document() {
            Variables = new Variables();
            // Styles starts empty, so names that every Word document has, such as Normal or
            // Heading 1, throw here until they are added.
            Styles = new Styles();
        }

        public Fields Fields { get { return new Fields(this, fieldList.OrderBy(f => f.start).ToList()); } }
        public Variables Variables { get; private set; }
        public Styles Styles { get; private set; }
        public Range Content { get { return new Range(this, 0, text.Length); } }

        /// <summary>
        /// Replaces [s, e) of the story and moves every field, style and the selection after it.
        /// A span equal to [s, e) (the field whose result is set, a collapsed selection where text
        /// is inserted) ends up holding the new text.
        /// </summary>
        internal int Replace(int s, int e, string newText) {
            newText = newText.Replace("\r\n", "\r").Replace('\n', '\r');
            var styles = new List<Style>();
            Style inherited = e > s && text[s] != '\r' ? charStyles[s] : s > 0 && text[s - 1] != '\r' ? charStyles[s - 1] : null;
            int paraEnd = text.ToString().IndexOf('\r', s);
            foreach (char c in newText) styles.Add(c == '\r' ? charStyles[paraEnd] : inherited);
            text.Remove(s, e - s).Insert(s, newText);
            charStyles.RemoveRange(s, e - s);
            charStyles.InsertRange(s, styles);
            if (text.Length == 0 || text[text.Length - 1] != '\r') {
                text.Append('\r');
                charStyles.Add(null);
            }
            int n = newText.Length;
            foreach (var f in fieldList) move(ref f.start, ref f.end, s, e, n);
            move(ref selStart, ref selEnd, s, e, n);
            return n;
        }

        private static void move(ref int a, ref int b, int s, int e, int n) {
            int d = n - (e - s);
            if (a == s && b == e) {
                b = s + n;
                return;
            }
            a = a >= e ? a + d : a > s ? s + n : a;
            b = b >= e ? b + d : b > s ? s + n : b;
        }

        internal List<Paragraph> ParagraphsIn(int start, int end) {
            var list = new List<Paragraph>();
            int ps = 0;
            for (int i = 0; i < text.Length; i++) {
                if (text[i] != '\r') continue;
                if (i + 1 > start && (ps < end || ps == start))
                    list.Add(new Paragraph(this, ps, i + 1));
                ps = i + 1;
            }
            return list;
        }
    }

    public class Range {
        private Document doc;
        private int start, end;
        private Field codeOf;

        internal Range(Document doc, int start, int end) {
            this.doc = doc;
            this.start = start;
            this.end = end;
        }

        internal Range(Field codeOf) {
            this.codeOf = codeOf;
        }

        public Document Document { get { return doc; } }
        public int Start {
            get { return start; }
            set { start = Math.Max(0, Math.Min(value, doc.text.Length)); if (end < start) end = start; }
        }
        public int End {
            get { return end; }
            set { end = Math.Max(0, Math.Min(value, doc.text.Length)); if (start > end) start = end; }
        }

        public string Text {
            get { return codeOf != null ? codeOf.code : doc.text.ToString(start, end - start); }
            set {
                if (codeOf != null) codeOf.code = value;
                else end = start + doc.Replace(start, end, value ?? string.Empty);
            }
        }

        /// <summary>
        /// Fields whose result overlaps the range, or holds it when it is collapsed, in story order.
        /// </summary>
        public Fields Fields {
            get {
                return new Fields(doc, doc.Fields.Cast<Field>().Where(f => f.start == start
                    || (start == end ? f.start < start && start < f.end : f.start < end && f.end > start)).ToList());
            }
        }

        public Paragraphs Paragraphs { get { return new Paragraphs(doc.ParagraphsIn(start, end)); } }

        public void Collapse(ref object Direction) {
            if (Direction is WdCollapseDirection && (WdCollapseDirection)Direction == WdCollapseDirection.wdCollapseEnd) start = end;
            else end = start;
        }

        /// <summary>
        /// Unit is ignored: any unit moves to the end of the story, where Word moves by the unit
        /// named.
        /// </summary>
        public int EndOf(ref object Unit, ref object Extend) {
            int old = end;
            end = doc.text.Length;
            if (!(Extend is WdMovementType && (WdMovementType)Extend == WdMovementType.wdExtend)) start = end;
            return end - old;
        }

        /// <summary>The start of the next field; the same start when there is none.</summary>
        public Range GoToNext(WdGoToItem What) {
            // What is ignored: this stub always goes by fields, where Word goes by the item named.
            var next = doc.fieldList.Where(f => f.start > start).Select(f => f.start).DefaultIfEmpty(start).Min();
            return new Range(doc, next, next);
        }

        public Range GoToPrevious(WdGoToItem What) {
            var prev = doc.fieldList.Where(f => f.start < start).Select(f => f.start).DefaultIfEmpty(start).Max();
            return new Range(doc, prev, prev);
        }

        /// <summary>
        /// Type is ignored, and only manual page breaks ('\f') before the range's end are counted,
        /// whereas Word lays out the pages; text past an automatic page break still gives page 1
        /// here.
        /// </summary>
        public object get_Information(WdInformation Type) {
            int pages = 1;
            for (int i = 0; i < end; i++) if (doc.text[i] == '\f') pages++;
            return pages;
        }

        public object get_Style() {
            // Only the range's start decides, so a range holding several styles gives one of them,
            // where Word gives null.
            var para = doc.ParagraphsIn(start, end)[0];
            return doc.charStyles[start] != null && start < para.end - 1 ? doc.charStyles[start] : doc.charStyles[para.end - 1];
        }

        /// <summary>
        /// A paragraph style goes to every paragraph the range touches, a character style to its
        /// characters.
        /// </summary>
        public void set_Style(ref object Style) {
            var style = Style as Style ?? doc.Styles[Style];
            if (style.Type == WdStyleType.wdStyleTypeParagraph) {
                foreach (var para in doc.ParagraphsIn(start, end)) doc.charStyles[para.end - 1] = style;
            } else {
                for (int i = start; i < end; i++) if (doc.text[i] != '\r') doc.charStyles[i] = style;
            }
        }

        public void Select() {
            doc.selStart = start;
            doc.selEnd = end;
        }
    }

    public class Selection {
        private Document doc;

        internal Selection(Document doc) {
            this.doc = doc;
        }

        public Range Range { get { return new Range(doc, doc.selStart, doc.selEnd); } }
        public int Start { get { return doc.selStart; } set { var r = Range; r.Start = value; r.Select(); } }
        public int End { get { return doc.selEnd; } set { var r = Range; r.End = value; r.Select(); } }
        public WdStoryType StoryType { get { return WdStoryType.wdMainTextStory; } }
        public Fields Fields { get { return Range.Fields; } }

        public void Collapse(ref object Direction) {
            var r = Range;
            r.Collapse(ref Direction);
            r.Select();
        }
    }

    public class Field {
        internal Document doc;
        internal int start, end;
        internal string code;

        /// <summary>
        /// The code is a detached Range with no Document and a Start and End of 0, while in Word it
        /// is a span of the document.
        /// </summary>
        public Range Code { get { return new Range(this); } }
        public Range Result { get { return new Range(doc, start, end); } }
        public string Data { get; set; }

        /// <summary>Follows the first word of the code.</summary>
        public WdFieldType Type {
            get {
                var word = code.Trim().Split(' ')[0].ToUpperInvariant();
                return word == "ADDIN" ? WdFieldType.wdFieldAddin : word == "QUOTE" ? WdFieldType.wdFieldQuote : WdFieldType.wdFieldEmpty;
            }
        }

        /// <summary>
        /// Only the result is selected here, whereas Word's Field.Select selects the whole field.
        /// </summary>
        public void Select() {
            Result.Select();
        }
    }

    public class Fields : IEnumerable {
        private Document doc;
        private List<Field> list;

        internal Fields(Document doc, List<Field> list) {
            this.doc = doc;
            this.list = list;
        }

        public int Count { get { return list.Count; } }
        public Field this[int Index] { get { return list[Index - 1]; } }

        public IEnumerator GetEnumerator() {
            return list.GetEnumerator();
        }

        /// <summary>Inserts a QUOTE field whose result is the text, in place of the range.</summary>
        public Field Add(Range Range, ref object Type, ref object Text, ref object PreserveFormatting) {
            // Type and PreserveFormatting are ignored, and Text becomes the result, whereas Word
            // puts Text into the field code and computes the result by updating the field.
            var text = Text as string ?? string.Empty;
            var field = new Field { doc = doc, start = Range.Start, end = Range.Start, code = "QUOTE \"" + text + "\"" };
            doc.Replace(Range.Start, Range.End, string.Empty);
            doc.fieldList.Add(field);
            field.Result.Text = text;
            return field;
        }
    }

    public class Paragraph {
        private Document doc;
        internal int start, end;

        internal Paragraph(Document doc, int start, int end) {
            this.doc = doc;
            this.start = start;
            this.end = end;
        }

        public Range Range { get { return new Range(doc, start, end); } }

        /// <summary>The outline level of the paragraph's style, else body text.</summary>
        public WdOutlineLevel OutlineLevel {
            get {
                var style = doc.charStyles[end - 1];
                return style != null ? style.ParagraphFormat.OutlineLevel : WdOutlineLevel.wdOutlineLevelBodyText;
            }
        }
    }

    public class Paragraphs : IEnumerable {
        private List<Paragraph> list;

        internal Paragraphs(List<Paragraph> list) {
            this.list = list;
        }

        public Paragraph this[int Index] { get { return list[Index - 1]; } }

        public IEnumerator GetEnumerator() {
            return list.GetEnumerator();
        }
    }

    public class Variable {
        public string Name { get; internal set; }
        public string Value { get; set; }
    }

    public class Variables : IEnumerable {
        private List<Variable> list = new List<Variable>();

        public Variable Add(string Name, ref object Value) {
            var v = new Variable { Name = Name, Value = Value as string };
            list.Add(v);
            return v;
        }

        public IEnumerator GetEnumerator() {
            return list.GetEnumerator();
        }
    }

    public class ParagraphFormat {
        public WdOutlineLevel OutlineLevel { get; set; }
    }

    public class Style {
        public string NameLocal { get; internal set; }
        public WdStyleType Type { get; internal set; }
        public ParagraphFormat ParagraphFormat { get; internal set; }
    }

    public class Styles {
        private List<Style> list = new List<Style>();

        /// <summary>Throws, as Word does, when the document has no style of that name.</summary>
        public Style this[object Index] {
            get {
                // Only names are matched: an index number or a built-in style constant, which Word
                // accepts, throws here.
                var style = list.Find(s => s.NameLocal == Index as string);
                if (style == null) throw new COMException("The requested member of the collection does not exist.");
                return style;
            }
        }

        public Style Add(string Name, ref object Type) {
            var style = new Style {
                NameLocal = Name,
                Type = Type is WdStyleType ? (WdStyleType)Type : WdStyleType.wdStyleTypeParagraph,
                ParagraphFormat = new ParagraphFormat { OutlineLevel = WdOutlineLevel.wdOutlineLevelBodyText }
            };
            list.Add(style);
            return style;
        }
    }
}
