/*
 * Keeps the locally known templates in a static dictionary keyed by Id, loaded from and saved to
 * an encoded XML summary file in the assembly directory. Initialize must run first: it loads the
 * summary and copies files waiting in the install directory into the templates directory, marking
 * them installed. UpdateIfNeeded writes downloaded bytes into the install directory and records
 * the entry as not installed, so the file becomes usable after the next Initialize. Every file
 * path is built with combineInDir, which refuses names that resolve outside their directory, and
 * I/O failures are swallowed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace TELSALIA
{
    /// <summary>
    /// 所有与现有模板相关的操作都须经过本类。
    /// </summary>
    public class Template : IComparable
    {
        public int Id; // the global unique id assigned by the cp server
        public int Ver;
        public string Title;
        public string Category;
        public string Providers;
        public string Filename;
        public bool Effect;
        public bool Installed; // whether the file is installed in '~/templates/' dir

        /// <summary>
        /// 获取模板文件物理地址。如果相应文件未安装则返回 null。
        /// </summary>
        /// <returns></returns>
        public string GetFilePath()
        {
            // Returns null both for uninstalled entries and for filenames that combineInDir
            // rejects.
            if (Installed)
                return combineInDir(Path.Combine(TELSALIA.Tools.GetAssemblyDir(), Constants.TMPLS_DIR), Filename);
            else
                return null;
        }

        /// <summary>
        /// Combines a directory and a file name, returning null if the result lies outside the directory.
        /// </summary>
        private static string combineInDir(string dir, string fileName)
        {
            // Both paths are made absolute, and the base gets a trailing separator so that a base
            // of "tmpls" does not also accept a sibling such as "tmpls2". "a.dot" passes, while
            // "..\a.dot" resolves outside the base and gives null.
            if (string.IsNullOrEmpty(fileName)) return null;
            var baseFull = Path.GetFullPath(dir);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(Path.Combine(baseFull, fileName));
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) ? full : null;
        }

        public override string ToString()
        {
            return string.Format("{0}({1})", Title, Category);
        }

        /// <summary>
        /// Identity is the Id alone. Two entries with the same Id are equal even if their versions
        /// or titles differ, which matches the dictionary key.
        /// </summary>
        public override bool Equals(object obj)
        {
            Template tmpl = obj as Template;
            if (tmpl == null) return false;
            return Id == tmpl.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        #region IComparable 成员

        /// <summary>
        /// Orders by the "Title(Category)" text from ToString; the cast throws InvalidCastException
        /// for an argument that is not a Template.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.ToString().CompareTo(((Template)obj).ToString());
        }

        #endregion
        #region Static
        /// <summary>
        /// Null until loadSum runs, so every static member below other than Initialize needs
        /// Initialize to have been called.
        /// </summary>
        private static Dictionary<int, Template> tmplDict = null;

        /// <summary>
        /// A missing, unreadable or unparsable summary leaves an empty dictionary. A duplicate Id
        /// makes Add throw and stops loading there, keeping the entries read before it.
        /// </summary>
        private static void loadSum()
        {
            Template[] sum = null;
            var path = Path.Combine(Tools.GetAssemblyDir(), Constants.TMPLS_SUM_FILE);
            if (File.Exists(path))
            {
                try
                {
                    XmlSerializer desr = new XmlSerializer(typeof(Template[]));
                    var contents = Tools.Deco(File.ReadAllText(path));
                    StringReader strReader = new StringReader(contents);
                    sum = desr.Deserialize(strReader) as Template[];
                }
                catch { }
            }
            tmplDict = new Dictionary<int, Template>();
            if (sum != null)
            {
                try
                {
                    foreach (var tmpl in sum) tmplDict.Add(tmpl.Id, tmpl);
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes every entry, encoded with Tools.Enco. A failed write is ignored, and the
        /// in-memory state stays as it is.
        /// </summary>
        private static void saveSum()
        {
            Template[] sum = new Template[tmplDict.Values.Count];
            tmplDict.Values.CopyTo(sum, 0);
            XmlSerializer seri = new XmlSerializer(typeof(Template[]));
            StringWriter wrtr = new StringWriter();
            seri.Serialize(wrtr, sum);
            try
            {
                File.WriteAllText(Path.Combine(Tools.GetAssemblyDir(), Constants.TMPLS_SUM_FILE), Tools.Enco(wrtr.ToString()));
            }
            catch { }
        }
        /// <summary>
        /// Class initializer.
        /// 
        /// Install newly copied file and update its install state.
        /// </summary>
        public static void Initialize()
        {
            loadSum();
            var newInstDir = Path.Combine(TELSALIA.Tools.GetAssemblyDir(), Constants.TMPLS_INSTALL_DIR);
            var tmplDir = Path.Combine(TELSALIA.Tools.GetAssemblyDir(), Constants.TMPLS_DIR);
            try
            {
                Directory.CreateDirectory(newInstDir);
                Directory.CreateDirectory(tmplDir);
            }
            catch { }
            bool updated = false;
            // Changing Installed on a value does not change the dictionary, so it can be done
            // while enumerating it. An entry whose copy fails stays uninstalled and is tried again
            // on the next Initialize.
            foreach (var tmpl in tmplDict.Values)
            {
                if (!tmpl.Installed)
                {
                    try
                    {
                        var src = combineInDir(newInstDir, tmpl.Filename);
                        var dst = combineInDir(tmplDir, tmpl.Filename);
                        if (src == null || dst == null) continue;
                        // The copy overwrites any file of the same name in the templates
                        // directory.
                        File.Copy(src, dst, true);
                        tmpl.Installed = true;
                        updated = true;
                    }
                    catch { }
                }
            }
            if (updated)
                saveSum();
        }

        public static Template GetItem(int id)
        {
            if (tmplDict.ContainsKey(id))
                return tmplDict[id];
            return null;
        }

        /// <summary>
        /// Remove the metadata of a specified file. (Does NOT delete the file itself!)
        /// </summary>
        /// <param name="id"></param>
        public static void Remove(int id)
        {
            tmplDict.Remove(id);
            saveSum();
        }

        /// <summary>
        /// Update the stub information of a specified file.
        /// 
        /// Only update when newer version is available.
        /// </summary>
        /// <param name="tmpl"></param>
        public static void UpdateIfNeeded(Template tmpl, byte[] bytes)
        {
            // If the stored entry has a higher version, it wins and the call does nothing. The
            // same version refreshes only the title, category and providers, and the bytes are
            // ignored.
            if (tmplDict.ContainsKey(tmpl.Id)) {
                var t = tmplDict[tmpl.Id];
                if (t.Ver > tmpl.Ver) return;
                else if (t.Ver == tmpl.Ver)
                {
                    t.Title = tmpl.Title;
                    t.Category = tmpl.Category;
                    t.Providers = tmpl.Providers;
                    saveSum();
                    return;
                }
            }
            var newInstDir = Path.Combine(Tools.GetAssemblyDir(), Constants.TMPLS_INSTALL_DIR);
            try
            {
                var dest = combineInDir(newInstDir, tmpl.Filename);
                if (dest == null) return;
                File.WriteAllBytes(dest, bytes);
            }
            catch {return;}
            // Reached for a new Id or a newer version. The passed object replaces the stored entry
            // and stays not installed until Initialize copies its file. If writing the file fails,
            // nothing changes.
            tmpl.Installed = false;
            if (!tmplDict.ContainsKey(tmpl.Id))
                tmplDict.Add(tmpl.Id, tmpl);
            else
                tmplDict[tmpl.Id] = tmpl;
            saveSum();
        }

        /// <summary>
        /// Pick all the stubs of the installed files.
        /// </summary>
        /// <returns></returns>
        public static Template[] GetAll()
        {
            // Returns a new array of all entries, installed or not. Changing the array does not
            // change the dictionary, though the Template objects are shared.
            Template[] tmpls = new Template[tmplDict.Values.Count];
            tmplDict.Values.CopyTo(tmpls, 0);
            return tmpls;
        }
        #endregion
    }
}
