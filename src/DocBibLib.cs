using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace TELSALIA
{
    /// <summary>
    /// 一条参考文献。列表框显示其内容，排序也按内容。
    /// </summary>
    public class Bib : IComparable
    {
        public string Id;
        public string Content;

        public override string ToString()
        {
            return Content;
        }

        public int CompareTo(object obj)
        {
            return string.Compare(Content, ((Bib)obj).Content, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// 文档文献库，以 XML 编码后保存在文档变量 "_cp_bl" 中，与 MarkSetting 的保存方式相同。
    /// </summary>
    public class DocBibLib
    {
        private const string VAR_SUFFIX_BIB_LIB = "bl";

        private Bib[] bibs = new Bib[0];

        /// <summary>
        /// Never null; assigning null gives an empty library.
        /// </summary>
        public Bib[] Bibs
        {
            get { return bibs; }
            set { bibs = value ?? new Bib[0]; }
        }

        /// <summary>
        /// Returns the entries in the order of ids, with null where an id is not in the library.
        /// </summary>
        public Bib[] GetBibs(string[] ids)
        {
            var dict = new Dictionary<string, Bib>();
            foreach (var bib in bibs) dict[bib.Id] = bib;
            var ret = new Bib[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                dict.TryGetValue(ids[i], out ret[i]);
            return ret;
        }

        /// <summary>
        /// An existing "_cp_bl" variable is overwritten in place, so the document keeps one copy.
        /// </summary>
        public void ToDocVar(Document doc)
        {
            var ser = new System.Xml.Serialization.XmlSerializer(typeof(Bib[]));
            var sw = new System.IO.StringWriter();
            ser.Serialize(sw, bibs);
            string value = Tools.Enco(sw.ToString());
            foreach (Variable v in doc.Variables)
            {
                if (v.Name == Constants.ADAPTER_SIGN + VAR_SUFFIX_BIB_LIB)
                {
                    v.Value = value;
                    return;
                }
            }
            object obj = value;
            doc.Variables.Add(Constants.ADAPTER_SIGN + VAR_SUFFIX_BIB_LIB, ref obj);
        }

        /// <summary>
        /// A missing or unreadable variable gives an empty library.
        /// </summary>
        public static DocBibLib FromDocVar(Document doc)
        {
            var lib = new DocBibLib();
            foreach (Variable v in doc.Variables)
            {
                if (v.Name != Constants.ADAPTER_SIGN + VAR_SUFFIX_BIB_LIB) continue;
                try
                {
                    var ser = new System.Xml.Serialization.XmlSerializer(typeof(Bib[]));
                    var settings = new System.Xml.XmlReaderSettings();
                    settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    lib.Bibs = (Bib[])ser.Deserialize(System.Xml.XmlReader.Create(new System.IO.StringReader(Tools.Deco(v.Value)), settings));
                }
                catch { }
                break;
            }
            return lib;
        }
    }
}
