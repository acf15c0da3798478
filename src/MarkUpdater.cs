/*
 * Recomputes the generated text of marked Word fields after a mark of some type changes.
 * MarkUpdater maps the changed type to one or more IMarkUpdater objects and drives them. Updaters
 * that ask for iteration get every field of the document in document order, turned into a Mark,
 * and return replacement text; updaters that ask for full control do their own traversal. Citation
 * numbering and the reference list depend on that document order, since numbers are handed out at
 * first citation and the list is built from the citations seen before it. The outline updater
 * walks the paragraphs after its field and writes a table of contents with page numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Word = Microsoft.Office.Interop.Word;

namespace TELSALIA
{
    #region MarkUpdater
    public static class MarkUpdater
    {
        /// <summary>
        /// Chooses the updaters for a changed mark type. The three heading types share one title
        /// updater, figure, table, equation and definition each get an FTEDUpdater bound to that
        /// type, and any type not listed yields null.
        /// </summary>
        private static IMarkUpdater[] GetUpdaters(MarkType causingType, Word.Document doc)
        {
            switch (causingType)
            {
                case MarkType.T1:
                case MarkType.T2:
                case MarkType.T3:
                    return new IMarkUpdater[] { new TitleUpdater(doc) };
                case MarkType.Fig:
                    return new IMarkUpdater[] { new FTEDUpdater(doc, MarkType.Fig) };
                case MarkType.Tab:
                    return new IMarkUpdater[] { new FTEDUpdater(doc, MarkType.Tab) };
                case MarkType.Equ:
                    return new IMarkUpdater[] { new FTEDUpdater(doc, MarkType.Equ) };
                case MarkType.Def:
                    return new IMarkUpdater[] { new FTEDUpdater(doc, MarkType.Def) };
                case MarkType.Outline:
                    return new IMarkUpdater[] { new OutlineUpdater(doc) };
                case MarkType.RefBibList:
                    return new IMarkUpdater[] { new RefBibListUpdater(doc) };
                case MarkType.BibRef:
                    return new IMarkUpdater[] { new BibRefUpdater(doc) };
                case MarkType.All:
                    // All runs titles, then citations, then the combined FTED updater, in that
                    // order; the outline and reference-list updaters are not part of it.
                    return new IMarkUpdater[] { new TitleUpdater(doc), new BibRefUpdater(doc), new FTEDUpdater(doc, MarkType.FTED) };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Runs each selected updater in array order; an updater that sets both mode bits gets its
        /// field pass before its FullControl call.
        /// </summary>
        public static void DoUpdate(Word.Document doc, MarkType causingType)
        {
            IMarkUpdater[] updaters = GetUpdaters(causingType, doc);
            if (updaters == null) return;
            foreach (var updater in updaters)
            {
                if ((updater.Mode & MarkUpdateMode.Iterate) != 0)
                {
                    // Every updater with the Iterate bit walks all fields from the start of the
                    // document, and its own state, such as citation order, builds up across that
                    // single pass.
                    foreach (Word.Field field in doc.Fields)
                    {
                        var mark = Mark.FromField(field);
                        bool modified;
                        string updatedText = updater.OnIterate(mark, out modified);
                        // Only fields the updater reports as modified are rewritten; text returned
                        // with modified false is ignored.
                        if (modified)
                            field.Result.Text = updatedText;
                    }
                }
                if ((updater.Mode & MarkUpdateMode.FullControl) != 0)
                    updater.FullControl();
            }
        }
    }
    #endregion
    #region BibRefUpdater
    /// <summary>
    /// Renumbers citation fields by first appearance and fills the reference list field from the
    /// citations that precede it.
    /// </summary>
    public class BibRefUpdater : IMarkUpdater
    {
        private MarkSetting ds;
        private Word.Document doc;
        /// <summary>
        /// Set once the reference list field is reached; every field after it is left untouched.
        /// </summary>
        private bool refBibListMarkEncountered = false;
        /// <summary>
        /// Bibliography ids in order of first citation; an id's citation number is its position
        /// here plus one.
        /// </summary>
        private List<string> seqBibIdList = new List<string>();

        public BibRefUpdater(Word.Document doc)
        {
            this.doc = doc;
            ds = MarkSetting.FromDocVar(doc);
        }

        public MarkUpdateMode Mode { get { return MarkUpdateMode.Iterate; } }

        /// <summary>
        /// Turns citation numbers into compact text. It sorts them, writes runs of three or more
        /// consecutive numbers as first-last and shorter runs with commas. For {5,1,2,3,7,8} the
        /// sorted list 1,2,3,5,7,8 yields "1-3,5,7,8". At least one number is expected, because the
        /// first element is read unconditionally. Equal numbers are not merged, so {3,3,4} gives
        /// "3,3,4". When affixed is set, the document's BibPre and BibSuf settings wrap the result.
        /// </summary>
        private string formatBibMarkText(int[] nums, bool affixed)
        {
            var sortedNums = new List<int>(nums);
            sortedNums.Sort();
            StringBuilder bdr = new StringBuilder(16);
            int last = sortedNums[0];
            // Counts how many numbers have extended the current run beyond its first member; 0
            // means no run is open.
            int lastSeqNum = 0;
            bdr.Append(last); // first one is always member of this list
            for (int i = 1, len = sortedNums.Count; i < len; ++i)
            {
                int val = sortedNums[i];
                if (val == last + 1)
                {
                    lastSeqNum++;
                }
                else
                {
                    // A run just ended. A run with one extra number is written with a comma (7,8),
                    // and longer ones with a dash (1-3).
                    if (lastSeqNum != 0)
                    {
                        bdr.AppendFormat(lastSeqNum == 1 ? ",{0}" : "-{0}", last);
                        lastSeqNum = 0;
                    }
                    bdr.AppendFormat(",{0}", val);
                }
                last = val;
            }
            // Closes a run that reaches the end of the list, which the loop itself never writes.
            if (lastSeqNum != 0)
                bdr.AppendFormat(lastSeqNum == 1 ? ",{0}" : "-{0}", last);
            if (affixed)
            {
                bdr.Insert(0, ds.BibPre);
                bdr.Append(ds.BibSuf);
            }
            return bdr.ToString();
        }


        /// <summary>
        /// Gives a citation field its numbers by first citation order. An id already seen reuses
        /// its number; a new id is appended and gets the list count as its number. For ids A,B and
        /// then B,C, the first field shows 1,2 and the second 2,3. The reference list field gets
        /// the entries in that order, and every field after it returns null with modified false.
        /// </summary>
        public string OnIterate(Mark mark, out bool modified)
        {
            modified = false;
            string nextStr = null;
            if (refBibListMarkEncountered) return null;
            if (mark.MarkType == MarkType.BibRef)
            {
                int destIdx = 0;
                var seqIds = mark.Ids;
                var seqMarkedIndices = new int[seqIds.Length];
                foreach (var id in seqIds)
                {
                    int idx = seqBibIdList.IndexOf(id);
                    if (idx == -1)
                    {
                        seqBibIdList.Add(id);
                        seqMarkedIndices[destIdx++] = seqBibIdList.Count;
                    }
                    else
                    {
                        seqMarkedIndices[destIdx++] = idx + 1;
                    }
                }
                modified = true;
                nextStr = this.formatBibMarkText(seqMarkedIndices, mark.Affixed);
            }
            else if (mark.MarkType == MarkType.RefBibList)
            {
                refBibListMarkEncountered = true;
                modified = true;
                // The list holds only ids cited before this field, because the flag stops
                // collection from here on.
                nextStr = RefBibListUpdater.MakeSeqRefBibList(seqBibIdList, DocBibLib.FromDocVar(doc));
            }
            return nextStr;
        }

        public void FullControl() {}
    }
    #endregion
    #region RefBibListUpdater
    /// <summary>
    /// Collects cited ids in first-appearance order without changing citation fields, and rewrites
    /// only the reference list field.
    /// </summary>
    public class RefBibListUpdater : IMarkUpdater
    {
        private const string NO_MANUAL_MODIFY = "（参考文献自动更新，请勿手工改动。如果您不将参考文献注入文中，请删除此段。）";
        private MarkSetting ds;
        private Word.Document doc;
        private bool encountered = false;
        private List<string> seqBibIdList = new List<string>();

        public RefBibListUpdater(Word.Document doc)
        {
            this.doc = doc;
            ds = MarkSetting.FromDocVar(doc);
        }

        /// <summary>
        /// Numbers the entries returned for the ids from 1 as "[n]\ttext", writing
        /// Constants.BIB_MISSING when an entry is null. An empty result becomes the fixed notice
        /// text, so the field is never left blank.
        /// </summary>
        public static string MakeSeqRefBibList(List<string> seqBibIdList, DocBibLib bibLib)
        {
            int iRef = 1;
            StringBuilder bdr = new StringBuilder();
            foreach (Bib bib in bibLib.GetBibs(seqBibIdList.ToArray()))
                bdr.AppendLine(string.Format("[{0}]\t{1}", iRef++, bib != null ? bib.Content : Constants.BIB_MISSING));
            return bdr.Length != 0 ? bdr.ToString() : NO_MANUAL_MODIFY;
        }

        public MarkUpdateMode Mode
        {
            get { return MarkUpdateMode.Iterate; }
        }

        public string OnIterate(Mark mark, out bool modified)
        {
            modified = false;
            string nextStr = null;
            // Only the first reference list field is written; later fields, and citations after
            // it, are ignored.
            if (encountered) return null;
            if (mark.MarkType == MarkType.BibRef)
            {
                foreach (var id in mark.Ids)
                    if (!seqBibIdList.Contains(id)) seqBibIdList.Add(id);
            }
            else if (mark.MarkType == MarkType.RefBibList)
            {
                encountered = true;
                modified = true;
                nextStr = MakeSeqRefBibList(seqBibIdList, DocBibLib.FromDocVar(doc));
            }
            return nextStr;
        }

        public void FullControl() { }
    }
    #endregion
    #region OutlineUpdater
    /// <summary>
    /// Builds a table of contents into the first outline field from the paragraphs that follow it.
    /// </summary>
    public class OutlineUpdater : IMarkUpdater
    {
        private const int MAX_OUTLINE_TEXT_LEN = 128;
        private const string NO_MANUAL_MODIFY = "（目录自动更新，请勿手工改动。如果您不需要目录，请删除此段。）";

        /// <summary>
        /// One contents line: the trimmed paragraph text, its Word outline level and its page
        /// number.
        /// </summary>
        private class OutlineInfo
        {
            public string Text;
            public int Level;
            public int Page;
            public OutlineInfo(string text, int level, int page)
            {
                Text = text;
                Level = level;
                Page = page;
            }
        }

        private MarkSetting ds;
        private Word.Document doc;

        public OutlineUpdater(Word.Document doc)
        {
            this.doc = doc;
            ds = MarkSetting.FromDocVar(doc);
        }

        /// <summary>
        /// Update all outline marks of a document.
        /// 
        /// This method will destroy range object.
        /// </summary>
        /// <param name="doc"></param>
        public static void DoUpdate(Word.Document doc)
        {
            // Only the first field whose mark is Outline is processed; the loop breaks after
            // writing it.
            var ds = MarkSetting.FromDocVar(doc);
            foreach (Word.Field field in doc.Fields)
            {
                var mark = Mark.FromField(field);
                if (mark.MarkType != MarkType.Outline) continue;
                object beg = Word.WdCollapseDirection.wdCollapseEnd;
                object step = Word.WdMovementType.wdExtend;
                object unit = Word.WdUnits.wdStory;
                var range = field.Result;
                // Collapsing to the end of the field result and extending to the end of the story
                // makes the range cover everything after the field, so headings before it are not
                // listed.
                range.Collapse(ref beg);
                range.EndOf(ref unit, ref step);
                var infos = new List<OutlineInfo>();
                foreach (Word.Paragraph para in range.Paragraphs)
                {
                    int lvl = (int)para.OutlineLevel;
                    // Word numbers outline levels from 1, with body text at level 10, so
                    // MaxOutlineLevel decides which heading depths are included.
                    if (lvl > ds.MaxOutlineLevel) continue; // ignore this paragraph
                    string text = para.Range.Text.Trim();
                    // Headings are cut to their first 128 characters.
                    if (text.Length > MAX_OUTLINE_TEXT_LEN)
                        text = text.Substring(0, MAX_OUTLINE_TEXT_LEN);
                    // Its range may be modified during the loop due to updating of its subsequent fields
                    // so we need to fetch the range right in time
                    int page = (int)para.Range.get_Information(Word.WdInformation.wdActiveEndAdjustedPageNumber);
                    // All paragraphs are read into this list before the field text is replaced.
                    infos.Add(new OutlineInfo(text, lvl, page));
                }
                StringBuilder bdr = new StringBuilder();
                foreach (var info in infos)
                {
                    // Indentation by level: level 1 gets none, level 2 two spaces, and level 3 and
                    // deeper four spaces. For example, a level-2 heading "Methods" on page 4
                    // becomes "  Methods\t4".
                    string ind = info.Level == 1 ? string.Empty :
                                    info.Level == 2 ? "  " :
                                    "    ";
                    bdr.AppendLine(string.Format("{0}{1}\t{2}", ind, info.Text, info.Page));
                }
                field.Result.Text = bdr.Length != 0 ? bdr.ToString() : NO_MANUAL_MODIFY;
                break;
            }
        }

        /// <summary>
        /// Full control only, so MarkUpdater never calls OnIterate for this updater.
        /// </summary>
        public MarkUpdateMode Mode { get { return MarkUpdateMode.FullControl; } }

        public string OnIterate(Mark mark, out bool modified)
        {
            modified = false;
            return null;
        }

        public void FullControl()
        {
            DoUpdate(doc);
        }
    }
    #endregion
}
