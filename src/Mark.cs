/*
 * Represents a marker kept in a Word document as an ADDIN field: a type, a list of ids and an
 * affix flag. ToString and FromString convert a mark to and from a tab-separated line. ToField
 * stores that line, encoded by Tools.Enco, behind a sign prefix in the field's data, and FromField
 * reads it back through Tools.Deco. Insert places the field and can apply a style chosen by type,
 * creating the style when the document lacks it. Fields without the sign, and strings with too few
 * parts or an unknown type name, yield a None mark with null ids.
 */
using System;

namespace TELSALIA {
    public partial class Mark {
        /// <summary>
        /// Interop methods take optional and enum arguments as ref object, so these boxed values
        /// are kept as static fields that can be passed by reference.
        /// </summary>
        private static object missing = System.Reflection.Missing.Value;
        private static object wdCollapseStart = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
        private static object wdCollapseEnd = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd;


        public MarkType MarkType;
        public string[] Ids;
        public bool Affixed;

        public Mark(MarkType markType, string[] ids, bool affixed) {
            this.MarkType = markType;
            this.Ids = ids;
            this.Affixed = affixed;
        }

        public static Mark FromString(string str) {
            try {
                // For example, "BibRef\ta,b\t1" splits into three parts, giving type BibRef, ids
                // "a" and "b", and affixed true. Parts after the third are ignored.
                string[] strs = str.Split('\t');
                if (strs.Length >= 3) {
                    // Enum.Parse throws on an unknown name, and the catch turns that into the None
                    // mark below.
                    MarkType markType = (MarkType)Enum.Parse(typeof(MarkType), strs[0]);
                    string[] ids = strs[1].Split(',');
                    // Only "1" counts as affixed; any other text gives false.
                    bool affixed = strs[2] == "1";
                    return new Mark(markType, ids, affixed);
                }
            } catch {
            }
            return new Mark(MarkType.None, null, false);
        }


        public override string ToString() {
            // This is the inverse of FromString: type T1 with ids "x" and "y" and affixed false
            // gives "T1\tx,y\t0".
            return string.Format("{0}\t{1}\t{2}", this.MarkType, string.Join(",", Ids), Affixed ? "1" : "0");
        }

        public static Mark FromField(Microsoft.Office.Interop.Word.Field field) {
            if (field.Type == Microsoft.Office.Interop.Word.WdFieldType.wdFieldAddin) {
                string data = field.Data;
                // Only add-in fields whose data starts with the sign count as marks, and only the
                // data after the sign is decoded.
                if (data != null && data.StartsWith(Constants.ADAPTER_SIGN))
                    return Mark.FromString(Tools.Deco(data.Substring(Constants.ADAPTER_SIGN.Length)));
            }
            return new Mark(MarkType.None, null, false);
        }

        public Microsoft.Office.Interop.Word.Field ToField(Microsoft.Office.Interop.Word.Range range) {
            // Collapsing to the start makes the field go in before any selected text instead of
            // replacing it. It also changes the caller's range object.
            range.Collapse(ref wdCollapseStart);

            object type4Add = Microsoft.Office.Interop.Word.WdFieldType.wdFieldQuote;
            object text4Add = "*";
            // The field is first created as a QUOTE field showing "*". The next lines turn it into
            // an ADDIN field by rewriting its code, put the encoded mark in its data and keep "*"
            // as the visible result.
            Microsoft.Office.Interop.Word.Field field = range.Document.Fields.Add(range, ref type4Add, ref text4Add, ref missing);

            field.Code.Text = string.Format("ADDIN {0} \\* MERGEFORMAT", Constants.ADAPTER_SIGN);
            field.Data = Constants.ADAPTER_SIGN + Tools.Enco(ToString());
            field.Result.Text = "*";

            return field;
        }

        public void Insert(Microsoft.Office.Interop.Word.Range range, bool styled) {
            Microsoft.Office.Interop.Word.Field field = ToField(range);
            if (styled) {
                bool running = false;
                // A null style means this type gets none, and the field is left unstyled.
                object style = prepareStyleIfNeeded(range.Document, MarkType, out running);
                if (style != null) applyStyle(field, style, running);
            }
        }

        /// <summary>
        /// Titles, the outline and the reference list get paragraph styles, titles with their
        /// outline levels; a citation gets a character style, so running is true. Other types get
        /// no style.
        /// </summary>
        private static object prepareStyleIfNeeded(Microsoft.Office.Interop.Word.Document doc, MarkType markType, out bool running) {
            var para = Microsoft.Office.Interop.Word.WdStyleType.wdStyleTypeParagraph;
            running = markType == MarkType.BibRef;
            switch (markType) {
                case MarkType.T1: return PrepareStyle(doc, Constants.STYLE_T1, para, Microsoft.Office.Interop.Word.WdOutlineLevel.wdOutlineLevel1);
                case MarkType.T2: return PrepareStyle(doc, Constants.STYLE_T2, para, Microsoft.Office.Interop.Word.WdOutlineLevel.wdOutlineLevel2);
                case MarkType.T3: return PrepareStyle(doc, Constants.STYLE_T3, para, Microsoft.Office.Interop.Word.WdOutlineLevel.wdOutlineLevel3);
                case MarkType.Outline: return PrepareStyle(doc, Constants.STYLE_OUTLINE, para, Microsoft.Office.Interop.Word.WdOutlineLevel.wdOutlineLevelBodyText);
                case MarkType.RefBibList: return PrepareStyle(doc, Constants.STYLE_REF_BIB_LIST, para, Microsoft.Office.Interop.Word.WdOutlineLevel.wdOutlineLevelBodyText);
                case MarkType.BibRef: return PrepareStyle(doc, Constants.STYLE_BIB_REF, Microsoft.Office.Interop.Word.WdStyleType.wdStyleTypeCharacter, Microsoft.Office.Interop.Word.WdOutlineLevel.wdOutlineLevelBodyText);
            }
            return null;
        }

        /// <summary>
        /// Looks the style up by its exact name and adds it only when the document lacks it, so a
        /// template's own definition is kept.
        /// </summary>
        internal static Microsoft.Office.Interop.Word.Style PrepareStyle(Microsoft.Office.Interop.Word.Document doc, string name, Microsoft.Office.Interop.Word.WdStyleType type, Microsoft.Office.Interop.Word.WdOutlineLevel level) {
            try {
                // Word raises an error when the name is not in Styles, and the empty catch turns
                // that into the add path below.
                return doc.Styles[name];
            } catch {
            }
            object styleType = type;
            var style = doc.Styles.Add(name, ref styleType);
            // Outline levels only apply to paragraph styles, so a character style is added without
            // one.
            if (type == Microsoft.Office.Interop.Word.WdStyleType.wdStyleTypeParagraph)
                style.ParagraphFormat.OutlineLevel = level;
            return style;
        }

        /// <summary>
        /// A running style goes on the field's result, any other on the paragraph that holds it.
        /// </summary>
        private static void applyStyle(Microsoft.Office.Interop.Word.Field field, object style, bool running) {
            // Word collections count from 1, so Paragraphs[1] is the first paragraph the result
            // lies in.
            var range = running ? field.Result : field.Result.Paragraphs[1].Range;
            range.set_Style(ref style);
        }

    }
}
