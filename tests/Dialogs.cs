using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Application = System.Windows.Forms.Application;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TELSALIA.Tests {
    /// <summary>
    /// Drives the add-in's modal dialogs as a user would: each step gets the next dialog that opens,
    /// from a timer that ticks inside its modal loop.
    /// </summary>
    static class Dialogs {
        public static void Expect(params Action<Form>[] steps) {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !before.Contains(f));
                if (form == null) return;
                timer.Dispose();
                if (steps.Length > 1) Expect(steps.Skip(1).ToArray());
                steps[0](form);
            };
            timer.Start();
        }

        /// <summary>Presses a message box's first button: OK, or Yes.</summary>
        public static void Answer(Form box) {
            box.Controls.OfType<Button>().First().PerformClick();
        }

        public static T Find<T>(this Form form, string name) where T : Control {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Press(this Form form, string name) {
            form.Find<Button>(name).PerformClick();
        }
    }

    /// <summary>Word's side of the ribbon, as the add-in sees it.</summary>
    class RibbonControl : IRibbonControl, IRibbonUI {
        public string Id { get; set; }
        public int Invalidated;

        public void Invalidate() {
            Invalidated++;
        }
    }

    static class Docs {
        public static Document New(Microsoft.Office.Interop.Word.Application app, string text) {
            object missing = Type.Missing;
            var doc = app.Documents.Add(ref missing, ref missing, ref missing, ref missing);
            doc.Content.Text = text;
            return doc;
        }

        public static Range At(Document doc, string text) {
            int i = doc.Content.Text.IndexOf(text);
            var r = doc.Content;
            r.End = i;
            r.Start = i;
            return r;
        }

        /// <summary>Inserts a mark before text, as the insert commands do, and returns its field.</summary>
        public static Field Mark(Document doc, string text, MarkType type, params string[] ids) {
            var r = At(doc, text);
            new Mark(type, ids, true).Insert(r, true);
            return r.Fields[1];
        }

        /// <summary>Pastes a copy of a field before text, as Word does with a copied mark.</summary>
        public static Field Copy(Document doc, Field field, string text) {
            object type = WdFieldType.wdFieldEmpty, result = field.Result.Text, missing = Type.Missing;
            var copy = doc.Fields.Add(At(doc, text), ref type, ref result, ref missing);
            copy.Code.Text = field.Code.Text;
            copy.Data = field.Data;
            return copy;
        }

        public static string[] Results(Document doc) {
            return doc.Fields.Cast<Field>().Select(f => f.Result.Text).ToArray();
        }
    }
}
