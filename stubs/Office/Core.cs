// Stand-in for Office's ribbon and command-bar types (Microsoft.Office.Core), as Word hands them to
// an add-in: Word can't be had here. Only the members that the add-in and the Word window stand-in
// call: the ribbon callbacks' interfaces, and Word's context menus "Fields" and "Text", whose
// buttons raise Click when executed.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core {
    public interface IRibbonExtensibility {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI {
        void Invalidate();
    }

    public interface IRibbonControl {
        string Id { get; }
    }

    public enum MsoControlType { msoControlButton = 1 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars {
        private List<CommandBar> bars = new List<CommandBar> { new CommandBar("Fields"), new CommandBar("Text") };

        public CommandBar this[object Index] {
            get { return bars.Find(b => b.Name == Index as string); }
        }
    }

    public class CommandBar {
        internal CommandBar(string name) {
            Name = name;
            Controls = new CommandBarControls();
        }

        public string Name { get; private set; }
        public CommandBarControls Controls { get; private set; }

        public CommandBarControl FindControl([Optional] object Type, [Optional] object Id, [Optional] object Tag, [Optional] object Visible, [Optional] object Recursive) {
            foreach (CommandBarControl c in Controls) if (c.Tag == Tag as string) return c;
            return null;
        }

        /// <summary>Restores the built-in menu: the buttons added to it are dropped.</summary>
        public void Reset() {
            Controls = new CommandBarControls();
        }
    }

    public class CommandBarControls : IEnumerable {
        private List<CommandBarControl> list = new List<CommandBarControl>();

        public int Count { get { return list.Count; } }

        public CommandBarControl Add([Optional] object Type, [Optional] object Id, [Optional] object Parameter, [Optional] object Before, [Optional] object Temporary) {
            var button = new CommandBarButton();
            list.Add(button);
            return button;
        }

        public IEnumerator GetEnumerator() {
            return list.GetEnumerator();
        }
    }

    public class CommandBarControl {
        public string Tag { get; set; }
        public string Caption { get; set; }
        public bool BeginGroup { get; set; }
    }

    public class CommandBarButton : CommandBarControl {
        public stdole.IPictureDisp Picture { get; set; }
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public void Execute() {
            bool cancel = false;
            if (Click != null) Click(this, ref cancel);
        }
    }
}
