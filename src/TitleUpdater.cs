/*
 * Computes the display text for heading marks and for figure, table, equation and definition marks
 * in a Word document, and keeps the numbering settings in a document variable. Each updater is
 * handed marks one at a time through OnIterate. It adds each new mark to its own ordered list as a
 * "type id" string, then counts entries of the relevant kinds up to that mark's position, so the
 * order of the calls sets the numbers. A higher-level title resets the counts of lower levels, and
 * figure-type numbers restart at each T1 when FtedNumIncT1 is set. MarkSetting supplies the
 * prefixes, suffixes and number styles, read from the document or taken from the defaults.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Office.Interop.Word;

namespace TELSALIA
{
    /// <summary>
    /// Numbers T1–T3 headings, and also figure-type marks when FtedNumIncT1 is on, using one shared
    /// list so chapter positions are known. It also notes whether an outline mark was seen, for use
    /// in FullControl.
    /// </summary>
    public class TitleUpdater : IMarkUpdater
    {
        /// <summary>
        /// Settings are read once here, so changes made to the document variable later are not seen
        /// by this instance.
        /// </summary>
        public TitleUpdater(Document doc)
        {
            this.doc = doc;
            ds = MarkSetting.FromDocVar(doc);
        }
        /// <summary>
        /// With a type of T1 and id "abc" this gives "T1 abc": the type name, a space and the id.
        /// The counting methods match on the "type " prefix, so the separator keeps e.g. "T1 " from
        /// matching a longer type name.
        /// </summary>
        public static string MakeHybirdId(MarkType ftedOrTitleType, string id)
        {
            return ftedOrTitleType + HYBIRD_SUFFIX + id;
        }
        /// <summary>
        /// Counts list entries from 0 through index inclusive, so index must be below list.Count.
        /// Example: ["T1 a","Fig x","Fig y","T1 b","Fig z"] at index 4 with incT1 gives t1Num 2 and
        /// num 1; without incT1 it gives t1Num 0 and num 3. Entries of other types are ignored.
        /// </summary>
        public static void GetFTEDNumInHybirdList(List<string> list, int index, MarkType ftedType, bool incT1, out int t1Num, out int num)
        {
            num = t1Num = 0;
            string ftedHead = ftedType + HYBIRD_SUFFIX, t1Head = MarkType.T1 + HYBIRD_SUFFIX;
            for (int i = 0; i <= index; i++)
            {
                if (list[i].StartsWith(t1Head))
                {
                    if (incT1)
                    {
                        // A new chapter restarts the per-chapter count. When incT1 is false, T1
                        // entries are skipped and t1Num stays 0.
                        num = 0;
                        t1Num++;
                    }
                }
                else if (list[i].StartsWith(ftedHead))
                    num++;
            }
        }
        /// <summary>
        /// Works the same way for headings: T1 resets T2 and T3, and T2 resets T3. For ["T1 a","T2
        /// b","T3 c","T3 d"] at index 3 the result is 1, 1, 2. Non-title entries such as figures do
        /// not change any count.
        /// </summary>
        private static void getTitleNumInHybirdList(List<string> list, int index, out int t1Num, out int t2Num, out int t3Num)
        {
            t1Num = t2Num = t3Num = 0;
            string t1Head = MarkType.T1 + HYBIRD_SUFFIX, t2Head = MarkType.T2 + HYBIRD_SUFFIX,  t3Head = MarkType.T3 + HYBIRD_SUFFIX;
            for (int i = 0; i <= index; i++)
            {
                if (list[i].StartsWith(t1Head))
                {
                    t1Num++;
                    t2Num = t3Num = 0;
                    continue;
                }
                if (list[i].StartsWith(t2Head))
                {
                    t2Num++;
                    t3Num = 0;
                    continue;
                }
                if (list[i].StartsWith(t3Head))
                {
                    t3Num++;
                    continue;
                }
            }
        }
        /// <summary>
        /// Builds figure, table, equation or definition text from the counts at index. With
        /// FtedNumIncT1 on, t1Num 2, num 1 and FtedNumCon "-", the affixed Fig text is FigPre +
        /// "2-1" + FigSuf and the bare text is "2-1". With it off, the text uses num alone. Any
        /// other type gives an empty string.
        /// </summary>
        public static string MakeFTEDMarkText(List<string> list, int index, MarkType ftedType, MarkSetting ds, bool affixed)
        {
            int t1Num, num;

            string markText = string.Empty;
            GetFTEDNumInHybirdList(list, index, ftedType, ds.FtedNumIncT1, out t1Num, out num);
            // When affixed, the type's own prefix and suffix wrap the number. Otherwise only the
            // number is produced, and every case gives the same bare form.
            if (affixed)
            {
                switch (ftedType)
                {
                    case MarkType.Fig:
                        markText = ds.FtedNumIncT1 ? string.Format("{0}{1}{2}{3}{4}", ds.FigPre, t1Num, ds.FtedNumCon, num, ds.FigSuf) : string.Format("{0}{1}{2}", ds.FigPre, num, ds.FigSuf);
                        break;
                    case MarkType.Tab:
                        markText = ds.FtedNumIncT1 ? string.Format("{0}{1}{2}{3}{4}", ds.TabPre, t1Num, ds.FtedNumCon, num, ds.TabSuf) : string.Format("{0}{1}{2}", ds.TabPre , num, ds.TabSuf);
                        break;
                    case MarkType.Equ:
                        markText = ds.FtedNumIncT1 ? string.Format("{0}{1}{2}{3}{4}", ds.EquPre, t1Num, ds.FtedNumCon, num, ds.EquSuf) : string.Format("{0}{1}{2}", ds.EquPre, num, ds.EquSuf);
                        break;
                    case MarkType.Def:
                        markText = ds.FtedNumIncT1 ? string.Format("{0}{1}{2}{3}{4}", ds.DefPre, t1Num, ds.FtedNumCon, num, ds.DefSuf) : string.Format("{0}{1}{2}", ds.DefPre, num, ds.DefSuf);
                        break;
                }
            }
            else
            {
                switch (ftedType)
                {
                    case MarkType.Fig:
                        markText = ds.FtedNumIncT1 ? string.Format("{0}{1}{2}", t1Num, ds.FtedNumCon, num) : num.ToString();
                        break;
                    case MarkType.Tab:
                        markText = ds.FtedNumIncT1 ? string.Format("{0}{1}{2}", t1Num, ds.FtedNumCon, num) : num.ToString();
                        break;
                    case MarkType.Equ:
                        markText = ds.FtedNumIncT1 ? string.Format("{0}{1}{2}", t1Num, ds.FtedNumCon, num) : num.ToString();
                        break;
                    case MarkType.Def:
                        markText = ds.FtedNumIncT1 ? string.Format("{0}{1}{2}", t1Num, ds.FtedNumCon, num) : num.ToString();
                        break;
                }
            }
            return markText;
        }
        /// <summary>
        /// The level is picked from the deepest nonzero count. This is the level of the entry at
        /// index, because a T1 or T2 entry has just reset the counts below it. The chosen level's
        /// style and, when affixed, its prefix and suffix are applied.
        /// </summary>
        private string makeTitleMarkText(List<string> list, int index, bool affixed)
        {
            int t1Num, t2Num, t3Num;

            getTitleNumInHybirdList(list, index, out t1Num, out t2Num, out t3Num);

            StringBuilder markText = new StringBuilder();
            if (t3Num != 0)
            {
                switch (ds.T3NumStyle)
                {
                    case NumStyle.Formal:
                        // Formal style spells out the full path, e.g. T1 2, T2 1, T3 3 gives
                        // "2.1.3". Arab gives just the level's own count, "3".
                        markText.Append(string.Format("{0}.{1}.{2}", t1Num, t2Num, t3Num));
                        break;
                    case NumStyle.Arab:
                        markText.Append(t3Num);
                        break;
                    case NumStyle.CnChar:
                        // Counts of 100 or more fall back to entry 0 of the table, "*".
                        markText.Append(t3Num < cnChars.Length ? cnChars[t3Num] : cnChars[0]);
                        break;
                    case NumStyle.CnTradChar:
                        markText.Append(t3Num < cnTradChars.Length ? cnTradChars[t3Num] : cnTradChars[0]);
                        break;
                    case NumStyle.EnLower:
                        // 1 + 96 is the code of 'a', so 1..26 map to 'a'..'z' (the upper-case case
                        // adds 64 for 'A'..'Z'). Counts above 26 become "*".
                        markText.Append((t3Num <= 26 ? ((char)(t3Num + 96)).ToString() : "*"));
                        break;
                    case NumStyle.EnUpper:
                        markText.Append((t3Num <= 26 ? ((char)(t3Num + 64)).ToString() : "*"));
                        break;
                }
                if (affixed)
                {
                    markText.Insert(0, ds.T3Pre);
                    markText.Append(ds.T3Suf);
                }
            }
            else if (t2Num != 0)
            {
                switch (ds.T2NumStyle)
                {
                    case NumStyle.Formal:
                        markText.Append(string.Format("{0}.{1}", t1Num, t2Num));
                        break;
                    case NumStyle.Arab:
                        markText.Append(t2Num);
                        break;
                    case NumStyle.CnChar:
                        markText.Append(t2Num < cnChars.Length ? cnChars[t2Num] : cnChars[0]);
                        break;
                    case NumStyle.CnTradChar:
                        markText.Append(t2Num < cnTradChars.Length ? cnTradChars[t2Num] : cnTradChars[0]);
                        break;
                    case NumStyle.EnLower:
                        markText.Append((t2Num <= 26 ? ((char)(t2Num + 96)).ToString() : "*"));
                        break;
                    case NumStyle.EnUpper:
                        markText.Append((t2Num <= 26 ? ((char)(t2Num + 64)).ToString() : "*"));
                        break;
                }
                if (affixed)
                {
                    markText.Insert(0, ds.T2Pre);
                    markText.Append(ds.T2Suf);
                }
            }
            else
            {
                switch (ds.T1NumStyle)
                {
                    // At the top level Formal has no parents to join, so it prints the same plain
                    // number as Arab.
                    case NumStyle.Formal:
                    case NumStyle.Arab:
                        markText.Append(t1Num);
                        break;
                    case NumStyle.CnChar:
                        markText.Append(t1Num < cnChars.Length ? cnChars[t1Num] : cnChars[0]);
                        break;
                    case NumStyle.CnTradChar:
                        markText.Append(t1Num < cnTradChars.Length ? cnTradChars[t1Num] : cnTradChars[0]);
                        break;
                    case NumStyle.EnLower:
                        markText.Append((t1Num <= 26 ? ((char)(t1Num + 96)).ToString() : "*"));
                        break;
                    case NumStyle.EnUpper:
                        markText.Append((t1Num <= 26 ? ((char)(t1Num + 64)).ToString() : "*"));
                        break;
                }
                if (affixed)
                {
                    markText.Insert(0, ds.T1Pre);
                    markText.Append(ds.T1Suf);
                }
            }
            return markText.ToString();
        }

        #region IMarkUpdater 成员

        /// <summary>
        /// Both flags are set, so this updater takes part in iteration and also has FullControl
        /// called.
        /// </summary>
        public MarkUpdateMode Mode
        {
            get { return MarkUpdateMode.Iterate | MarkUpdateMode.FullControl; }
        }

        /// <summary>
        /// Returns the new text with modified set to true for titles, and for figure-type marks
        /// only when FtedNumIncT1 is on. Other marks return null with modified false.
        /// </summary>
        public string OnIterate(Mark mark, out bool modified)
        {
            modified = false;
            string markText = null;
            // A mark of type None carries no id.
            string id = mark.MarkType != MarkType.None ? mark.Ids[0] : null;

            // Outline marks get no text here; they only set the flag that FullControl checks.
            if (mark.MarkType == MarkType.Outline)
            {
                outlineMarkExists = true;
            }
            else if ((mark.MarkType & MarkType.Titles) != 0)
            {
                string hybirdId = MakeHybirdId(mark.MarkType, id);
                // A mark met again with the same type and id keeps its first position, so it gets
                // the same number and the list is not extended.
                int idx = seqHybirdList.IndexOf(hybirdId);
                if (idx == -1)
                {
                    seqHybirdList.Add(hybirdId);
                    idx = seqHybirdList.Count - 1;
                }
                modified = true;
                markText = makeTitleMarkText(seqHybirdList, idx, mark.Affixed);
            }
            else if ((mark.MarkType & MarkType.FTED) != 0 && ds.FtedNumIncT1)
            {
                // Figure-type marks share this list with titles only when their numbers include
                // the chapter. Otherwise they are left to an FTEDUpdater and get no text here.
                string hybirdId = MakeHybirdId(mark.MarkType, id);
                int idx = seqHybirdList.IndexOf(hybirdId);
                if (idx == -1)
                {
                    seqHybirdList.Add(hybirdId);
                    idx = seqHybirdList.Count - 1;
                }
                modified = true;
                markText = MakeFTEDMarkText(seqHybirdList, idx, mark.MarkType, ds, mark.Affixed);
            }
            return markText;
        }

        /// <summary>
        /// Does work only if OnIterate has already seen an outline mark, so it has an effect only
        /// after iteration.
        /// </summary>
        public void FullControl()
        {
            if(outlineMarkExists)
                OutlineUpdater.DoUpdate(doc);
        }

        #endregion

        #region 成员

        /// <summary>
        /// Separator between type name and id in the list entries; the prefix tests in the counting
        /// methods depend on it.
        /// </summary>
        private const string HYBIRD_SUFFIX = " ";
        /// <summary>
        /// Entry i holds the numeral for i, for 1 to 99. Entry 0 is "*", the fallback for counts
        /// that fall outside the table.
        /// </summary>
        private static string[] cnChars = new string[]{
            "*",
            "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", //10
            "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十", //20
            "二十一", "二十二", "二十三", "二十四", "二十五", "二十六", "二十七", "二十八", "二十九", "三十", //30
            "三十一", "三十二", "三十三", "三十四", "三十五", "三十六", "三十七", "三十八", "三十九", "四十", //40
            "四十一", "四十二", "四十三", "四十四", "四十五", "四十六", "四十七", "四十八", "四十九", "五十", //50
            "五十一", "五十二", "五十三", "五十四", "五十五", "五十六", "五十七", "五十八", "五十九", "六十", //60
            "六十一", "六十二", "六十三", "六十四", "六十五", "六十六", "六十七", "六十八", "六十九", "七十", //70
            "七十一", "七十二", "七十三", "七十四", "七十五", "七十六", "七十七", "七十八", "七十九", "八十", //80
            "八十一", "八十二", "八十三", "八十四", "八十五", "八十六", "八十七", "八十八", "八十九", "九十", //90
            "九十一", "九十二", "九十三", "九十四", "九十五", "九十六", "九十七", "九十八", "九十九" //99
        };
        /// <summary>
        /// Laid out the same way as cnChars: entry i for 1 to 99, with "*" at 0 as the fallback.
        /// </summary>
        private static string[] cnTradChars = new string[]{
            "*",
            "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖", "壹拾", //10
            "壹拾壹", "壹拾贰", "壹拾叁", "壹拾肆", "壹拾伍", "壹拾陆", "壹拾柒", "壹拾捌", "壹拾玖", "贰拾", //20
            "贰拾壹", "贰拾贰", "贰拾叁", "贰拾肆", "贰拾伍", "贰拾陆", "贰拾柒", "贰拾捌", "贰拾玖", "叁拾", //30
            "叁拾壹", "叁拾贰", "叁拾叁", "叁拾肆", "叁拾伍", "叁拾陆", "叁拾柒", "叁拾捌", "叁拾玖", "肆拾", //40
            "肆拾壹", "肆拾贰", "肆拾叁", "肆拾肆", "肆拾伍", "肆拾陆", "肆拾柒", "肆拾捌", "肆拾玖", "伍拾", //50
            "伍拾壹", "伍拾贰", "伍拾叁", "伍拾肆", "伍拾伍", "伍拾陆", "伍拾柒", "伍拾捌", "伍拾玖", "陆拾", //60
            "陆拾壹", "陆拾贰", "陆拾叁", "陆拾肆", "陆拾伍", "陆拾陆", "陆拾柒", "陆拾捌", "陆拾玖", "柒拾", //70
            "柒拾壹", "柒拾贰", "柒拾叁", "柒拾肆", "柒拾伍", "柒拾陆", "柒拾柒", "柒拾捌", "柒拾玖", "捌拾", //80
            "捌拾壹", "捌拾贰", "捌拾叁", "捌拾肆", "捌拾伍", "捌拾陆", "捌拾柒", "捌拾捌", "捌拾玖", "玖拾", //90
            "玖拾壹", "玖拾贰", "玖拾叁", "玖拾肆", "玖拾伍", "玖拾陆", "玖拾柒", "玖拾捌", "玖拾玖" //99
        };

        private MarkSetting ds;
        private Document doc;
        /// <summary>
        /// Titles and figure-type marks in first-seen order, as "type id" strings; the index of an
        /// entry is what gets counted.
        /// </summary>
        private List<string> seqHybirdList = new List<string>();
        /// <summary>
        /// Set during OnIterate and read by FullControl.
        /// </summary>
        private bool outlineMarkExists = false;
        #endregion
    }

    /// <summary>
    /// Numbers one figure-type kind, given in the constructor. It records T1 headings without
    /// producing text for them, so chapter-based numbers can count chapters.
    /// </summary>
    public class FTEDUpdater : IMarkUpdater
    {
        public FTEDUpdater(Document doc, MarkType ftedType)
        {
            this.doc = doc;
            ds = MarkSetting.FromDocVar(doc);
            this.ftedType = ftedType;
        }

        #region IMarkUpdater 成员

        public MarkUpdateMode Mode
        {
            get { return MarkUpdateMode.Iterate; }
        }

        /// <summary>
        /// Only marks that match ftedType receive text. Other marks return null with modified
        /// false.
        /// </summary>
        public string OnIterate(Mark mark, out bool modified)
        {
            modified = false;
            string markText = null;
            string id = mark.MarkType != MarkType.None ? mark.Ids[0] : null;

            // This is a bitwise test, so ftedType can hold one flag or several. The mark's own
            // type is passed on, and MakeFTEDMarkText handles Fig, Tab, Equ and Def.
            if ((mark.MarkType & ftedType) != 0)
            {
                string hybirdId = TitleUpdater.MakeHybirdId(mark.MarkType, id);
                int idx = seqHybirdList.IndexOf(hybirdId);
                if (idx == -1)
                {
                    seqHybirdList.Add(hybirdId);
                    idx = seqHybirdList.Count - 1;
                }
                modified = true;
                markText = TitleUpdater.MakeFTEDMarkText(seqHybirdList, idx, mark.MarkType, ds, mark.Affixed);
            }
            else if (mark.MarkType == MarkType.T1 && ds.FtedNumIncT1)
            {
                // T1 entries are only needed when numbers include the chapter. If FtedNumIncT1 is
                // off, t1Num stays 0 anyway, so they are not recorded.
                string hybirdId = TitleUpdater.MakeHybirdId(MarkType.T1, id);
                if (!seqHybirdList.Contains(hybirdId))
                    seqHybirdList.Add(hybirdId);
            }
            return markText;
        }

        public void FullControl()
        {
        }

        #endregion


        private MarkSetting ds;
        private Document doc;
        MarkType ftedType;
        private List<string> seqHybirdList = new List<string>();
    }

    /// <summary>
    /// Numbering settings held in public fields, so XmlSerializer writes and reads all of them. The
    /// parameterless constructor is required for that. Field initialisers give the defaults.
    /// </summary>
    public class MarkSetting
    {
        #region 成员

        private const string VAR_SUFFIX_SETTINGS = "ms";

        public string BibPre = "[";
        public string BibSuf = "]";
        public string FigPre = "图";
        public string FigSuf = "";
        public string TabPre = "表";
        public string TabSuf = "";
        public string EquPre = "式（";
        public string EquSuf = "）";
        public string DefPre = "定理";
        public string DefSuf = "";

        /// <summary>
        /// When true, figure-type numbers take the form chapter, FtedNumCon, count, and restart at
        /// each T1.
        /// </summary>
        public bool FtedNumIncT1 = false;
        public string FtedNumCon = "-";

        public string T1Pre = "";
        public string T1Suf = "";
        public NumStyle T1NumStyle = NumStyle.Formal;
        public int T1NumStart = 1;
        public string T2Pre = "";
        public string T2Suf = "";
        public NumStyle T2NumStyle = NumStyle.Formal;
        public string T3Pre = "";
        public string T3Suf = "";
        public NumStyle T3NumStyle = NumStyle.Formal;
        public string T4Pre = "";
        public string T4Suf = "";
        public NumStyle T4NumStyle = NumStyle.Formal;

        public int MaxOutlineLevel = 3;
        #endregion

        public MarkSetting()
        {
        }
        /// <summary>
        /// Serialises every public field to an XML string; FromXml reverses it.
        /// </summary>
        public string ToXml()
        {
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(MarkSetting));
            System.IO.StringWriter sw = new System.IO.StringWriter();
            ser.Serialize(sw, this);
            return sw.ToString();
        }
        /// <summary>
        /// Returns null on any failure, including bad or empty XML, instead of throwing.
        /// </summary>
        public static MarkSetting FromXml(string xml)
        {
            try
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(MarkSetting));
                System.IO.StringReader sr = new System.IO.StringReader(xml);
                System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                // DTDs are refused and no external resources are resolved while the stored XML is
                // read.
                settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                return (MarkSetting)ser.Deserialize(System.Xml.XmlReader.Create(sr, settings));
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Overwrites the value of the existing settings variable if there is one, and otherwise
        /// adds it. The XML is passed through Tools.Enco first, and FromDocVar applies Tools.Deco
        /// on read.
        /// </summary>
        public void ToDocVar(Microsoft.Office.Interop.Word.Document doc)
        {
            string str = ToXml();
            foreach (Variable v in doc.Variables)
            {
                if (v.Name == Constants.ADAPTER_SIGN + VAR_SUFFIX_SETTINGS)
                {
                    v.Value = Tools.Enco(str);
                    return;
                }
            }
            object value = Tools.Enco(str);
            doc.Variables.Add(Constants.ADAPTER_SIGN + VAR_SUFFIX_SETTINGS, ref value);
        }
        /// <summary>
        /// Returns the stored settings. If the variable is absent or its value does not parse, it
        /// falls back to a fresh Default, so callers never receive null.
        /// </summary>
        public static MarkSetting FromDocVar(Document doc)
        {
            MarkSetting ret = null;
            foreach (Variable v in doc.Variables)
            {
                if (v.Name == Constants.ADAPTER_SIGN + VAR_SUFFIX_SETTINGS)
                {
                    string value = Tools.Deco(v.Value);
                    ret = FromXml(value);
                    break;
                }
            }
            return ret ?? Default;
        }
        #region Properties
        /// <summary>
        /// A new instance on each call, so presets and callers can change fields without affecting
        /// each other.
        /// </summary>
        public static MarkSetting Default
        {
            get { return new MarkSetting(); }
        }
        public static MarkSetting CnSiePap
        {
            // 校研批规
            get
            {
                MarkSetting ms = Default;
                return ms;
            }
        }
        /// <summary>
        /// Headings use CnChar numerals at the first two levels and Arabic numerals below that. The
        /// T2 numbers are wrapped in full-width parentheses.
        /// </summary>
        public static MarkSetting CnSocPap
        {
            // 社研批规
            get
            {
                MarkSetting ms = Default;
                ms.T1Suf = "、";
                ms.T1NumStyle = NumStyle.CnChar;
                ms.T2Pre = "（";
                ms.T2Suf = "）";
                ms.T2NumStyle = NumStyle.CnChar;
                ms.T3Suf = ". ";
                ms.T3NumStyle = NumStyle.Arab;
                ms.T4Pre = "（";
                ms.T4Suf = "）";
                ms.T4NumStyle = NumStyle.Arab;
                return ms;
            }
        }
        /// <summary>
        /// Chapter-based figure numbering. With the defaults, the second figure of chapter 3 shows
        /// as FigPre + "3-2", and T1 headings show an Arabic number between T1Pre and T1Suf.
        /// </summary>
        public static MarkSetting CnBook
        {
            // 社研书规
            get
            {
                MarkSetting ms = Default;
                ms.FtedNumIncT1 = true;
                ms.T1Pre = "第";
                ms.T1Suf = "章";
                ms.T1NumStyle = NumStyle.Arab;
                return ms;
            }
        }
        /// <summary>
        /// English labels. For example, the second figure shows as "Figure 2" when FtedNumIncT1 is
        /// off.
        /// </summary>
        public static MarkSetting EnPap
        {
            // 英文期刊
            get
            {
                MarkSetting ms = Default;
                ms.FigPre = "Figure ";
                ms.TabPre = "Table ";
                ms.EquPre = "Eq. ";
                ms.DefPre = "Th. ";
                return ms;
            }
        }
        #endregion
    }
}
