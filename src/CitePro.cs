/*
 * Connects to Word as a COM add-in and turns ribbon actions and right-click menu clicks into
 * document commands. OnConnection stores the Word application and listens for document changes.
 * The first change creates a timer, and its ticks add the context-menu buttons, prepare templates
 * and now and then request a notice. Ribbon callbacks and button clicks both end in routeCommand,
 * which refreshes actDoc and runs a command. A command opens a dialog and writes marks, settings
 * or the bibliography library back into the document. The test and navigation methods are handed
 * to dialogs as delegates so those dialogs can query the document's fields.
 */
namespace TELSALIA {
    using Extensibility;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Word;
    using stdole;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [Guid("B634F221-4F48-3D4B-B023-D14ACF1BB68E"), ComVisible(true)]
    public partial class CitePro: IDTExtensibility2, IRibbonExtensibility {
        /// <summary>
        /// Set once in OnConnection; every command, menu step and timer step goes through it.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application wordApp;
        /// <summary>
        /// Reassigned by routeCommand before each command, so commands work on whichever document
        /// was active when the control was clicked.
        /// </summary>
        private Document actDoc;
        /// <summary>
        /// Captured in OnLoad. Invalidate on it makes the ribbon call GetImage again, which is how
        /// the user icon changes when a notice arrives or is read.
        /// </summary>
        private IRibbonUI ribbon;
        private static object missing = Missing.Value;
        /// <summary>
        /// Collapse directions are kept boxed as object because the interop Collapse call takes
        /// them by ref.
        /// </summary>
        private static object wdCollapseStart = WdCollapseDirection.wdCollapseStart;
        private static object wdCollapseEnd = WdCollapseDirection.wdCollapseEnd;
        /// <summary>
        /// Stays false until the first timer tick has run Template.Initialize; command_templates
        /// does nothing before then.
        /// </summary>
        private bool localTemplatesInitialized = false;
        private Notice notice = null;
        /// <summary>
        /// Tick counter that starts at -1, so the first tick sees 0 and fetches a notice at once.
        /// </summary>
        private int times = -1;
        private bool contextMenuOk = false;
        /// <summary>
        /// Keeps the added or found buttons referenced so their Click subscriptions stay attached.
        /// </summary>
        private List<CommandBarButton> cbbList = new List<CommandBarButton>();
        private TimerForm timerForm = null;
        private bool uninstalling = false;
        /// <summary>
        /// Makes the command-bar reset in the uninstall branch run only on the first document
        /// change.
        /// </summary>
        private bool menuClearedOnUninstalling = false;

        public CitePro() {
        }

        /// <summary>
        /// Jumps field by field from the selection, forward or backward, until it reaches a mark
        /// whose Ids contain tarId. It then selects that field and returns the position of tarId in
        /// those Ids. When a jump no longer moves there is no further field and -1 is returned;
        /// mark then holds the last mark inspected, or null if none was.
        /// </summary>
        private int naviMark(string tarId, bool next, out Mark mark) {
            mark = null;

            int tarIndex = -1;
            var r = wordApp.Selection.Range;
            while (true) {
                var r1 = next ? r.GoToNext(WdGoToItem.wdGoToField) : r.GoToPrevious(WdGoToItem.wdGoToField);
                if (r1.Start == r.Start) return -1; // #1

                // Stretches the range past the landing point so that Fields[1] is the field the
                // jump reached.
                r1.End = int.MaxValue;
                var field = r1.Fields[1];
                mark = Mark.FromField(field);
                if (mark.MarkType != MarkType.None // #2
                    && (tarIndex = tarId.StrItemIndex(mark.Ids)) != -1) { // #3
                    field.Select();
                    return tarIndex;
                }

                // The next jump starts from the field just inspected, so a field without the id is
                // passed over rather than found again.
                r = r1;
            }

            // 1. 未找到同id标记，应该不会走到这里
            // 2. 非本程序的域; 职责分离，程序的程序只更新自己的标记
            // 3. 域标记含有目标id，进行选中; 不在这里赋值mark.Ids[0]，由调用方判断
        }
        /// <summary>
        /// Returns the icon for a ribbon id or button tag, or null for ids without one, such as
        /// cp_insertBibRef.
        /// </summary>
        private Image routeImage(string idOrTag) {
            switch (idOrTag) {
                case "cp_templates": return Properties.Resources.templates;
                case "cp_markSetting": return Properties.Resources.docSet;
                case "cp_docBibLib": return Properties.Resources.bibLib;
                case "cp_insertMark": return Properties.Resources.docMark;
                case "cp_updateAllMarks": return Properties.Resources.refreshMark;
                case "cp_markProp": return Properties.Resources.markProp;
                // The user icon shows its message variant only while a notice with text is held.
                case "cp_user": return (notice != null && notice.Text != null) ? Properties.Resources.userWithMsg : Properties.Resources.user;
                case "cp_help": return Properties.Resources.help;
                case "cp_about": return Properties.Resources.about;
                case "cp_showDocMap": return Properties.Resources.docMap;
                case "cp_formatNormal": return Properties.Resources.formatNormal;
            }

            return null;
        }

        /// <summary>
        /// Dispatches a ribbon control id or command-bar tag to its command, on the active
        /// document.
        /// </summary>
        private void routeCommand(string id) {
            actDoc = wordApp.ActiveDocument;
            // An id not listed falls through and does nothing, though actDoc has still been
            // refreshed.
            switch (id) {
                case "cp_templates": command_templates(); break;
                case "cp_markSetting": command_markSetting(); break;
                case "cp_docBibLib": command_docBibLib(); break;
                case "cp_insertMark": command_insertMark(); break;
                case "cp_insertBibRef": command_insertBibRef(); break;
                case "cp_updateAllMarks": command_updateAllMarks(); break;
                case "cp_markProp": command_markProp(); break;
                case "cp_showDocMap": command_showDocMap(); break;
                case "cp_formatNormal": command_formatNormal(); break;
                case "cp_user": command_user(); break;
                case "cp_help": command_help(); break;
                case "cp_about": command_about(); break;
            }
        }

        private void command_templates() {
            if (!localTemplatesInitialized) return;
            
            var t = new TemplatesForm();
            if (t.ShowDialog() == DialogResult.OK) {
                object tfp = t.TemplateFilePath;
                try {
                    // A template that Word cannot open raises here and is shown as a warning
                    // instead of reaching the caller.
                    wordApp.Documents.Add(ref tfp, ref missing, ref missing, ref missing);
                }
                catch {
                    MessageBox.Show("不能用此模板新建文档", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void command_user() {
            var u = new UserForm(notice);
            u.ShowDialog();

            // The notice counts as read once the dialog closes; clearing it and invalidating
            // returns the user icon to the plain image.
            notice = null;
            this.ribbon.Invalidate();
        }

        private void promptJobDoing() {
            this.wordApp.StatusBar = Tools.GetProduct() + " 正在处理...";
        }

        private void promptJobDone() {
            this.wordApp.StatusBar = "处理完毕";
        }

        private void command_insertMark() {
            // Marks go only into the main body text; headers, footnotes and other stories are
            // refused.
            if (this.wordApp.Selection.StoryType != WdStoryType.wdMainTextStory) {
                MessageBox.Show("不能在当前区域内插入标记", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The dialog gets two document scans so it can check whether an outline mark or a
            // reference list mark is already present.
            var f = new InsMarkForm(new TestOutlineHandler(testOutline), new TestRefBibListHandler(testRefBibList));
            if (f.ShowDialog() == DialogResult.OK) {
                // Choosing a bibliography reference in this dialog hands over to the separate
                // reference flow.
                if (f.BibRefSel) {
                    this.command_insertBibRef();
                    return;
                }

                var markType = f.MarkType;
                if (markType == MarkType.None) return;

                // A mark from this dialog carries exactly one id.
                var mark = new Mark(markType, new string[] { f.Id }, f.MarkAffixed);

                promptJobDoing();
                mark.Insert(this.wordApp.Selection.Range, f.MarkStyled);
                // After insertion the updater runs for the new mark's type. The selection then
                // collapses to its end so that typing continues after the mark.
                MarkUpdater.DoUpdate(this.actDoc, mark.MarkType);
                this.wordApp.Selection.Collapse(ref wdCollapseEnd);
                promptJobDone();
            }
        }

        private void command_insertBibRef() {
            if (this.wordApp.Selection.StoryType != WdStoryType.wdMainTextStory) {
                MessageBox.Show("不能在当前区域内插入标记", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The library is read from the document's variables, so each document has its own.
            var lib = DocBibLib.FromDocVar(this.actDoc);

            var f = new InsBibRefForm(lib, new TestBibRefHandler(testBibRef));
            if (f.ShowDialog() == DialogResult.OK) {
                // The dialog can ask for the library editor instead of inserting a reference.
                if (f.ShowBibLib) {
                    this.command_docBibLib();
                    return;
                }

                // Unlike marks from command_insertMark, a reference mark may cite several ids at
                // once.
                var mark = new Mark(MarkType.BibRef, f.Ids, f.MarkAffixed);

                promptJobDoing();
                mark.Insert(this.wordApp.Selection.Range, f.MarkStyled);
                MarkUpdater.DoUpdate(this.actDoc, mark.MarkType);
                this.wordApp.Selection.Collapse(ref wdCollapseEnd);
                promptJobDone();
            }
        }

        private void command_updateAllMarks() {
            promptJobDoing();
            MarkUpdater.DoUpdate(this.actDoc, MarkType.All);
            promptJobDone();
        }

        private void command_markProp() {
            // Fields that are not marks are skipped. The first mark in the selection opens its
            // property dialog, which gets naviMark to move between marks sharing an id; with no
            // mark an information box is shown.
            foreach (Field field in this.wordApp.Selection.Fields) {
                var mark = Mark.FromField(field);
                if (mark.MarkType != MarkType.None) {
                    var f = new MarkPropForm(this.actDoc, mark, new NaviMarkHandler(naviMark));
                    f.ShowDialog();
                    return;
                }
            }
            MessageBox.Show("当前位置不包含标记", Tools.GetProduct(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void command_markSetting() {
            var s = MarkSetting.FromDocVar(this.actDoc);
            var f = new MarkSettingForm(s);
            if (f.ShowDialog() == DialogResult.OK) {
                // The new setting is saved into the document before the full update runs.
                f.NewSetting.ToDocVar(this.actDoc);
                MarkUpdater.DoUpdate(this.actDoc, MarkType.All);
            }
        }

        private void command_showDocMap() {
            this.wordApp.ActiveWindow.DocumentMap = !this.wordApp.ActiveWindow.DocumentMap;
        }

        private void command_formatNormal() {
            // A paragraph style goes to every paragraph that the selection touches.
            object style = Mark.PrepareStyle(this.actDoc, Constants.STYLE_MAIN, WdStyleType.wdStyleTypeParagraph, WdOutlineLevel.wdOutlineLevelBodyText);
            this.wordApp.Selection.Range.set_Style(ref style);
        }

        /// <summary>
        /// Scans every field in the document and stops at the first outline mark; a document
        /// without fields gives false.
        /// </summary>
        private bool testOutline() {
            foreach (Field field in this.actDoc.Fields) {
                var mark = Mark.FromField(field);
                if (mark.MarkType == MarkType.Outline) return true;
            }
            return false;
        }

        /// <summary>
        /// Same scan as testOutline, looking for a reference list mark instead.
        /// </summary>
        private bool testRefBibList() {
            foreach (Field field in this.actDoc.Fields) {
                var mark = Mark.FromField(field);
                if (mark.MarkType == MarkType.RefBibList) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when any reference mark in the document cites any of the given ids, e.g.
        /// ids {"a","b"} against a mark citing "b". With no ids it returns false.
        /// </summary>
        private bool testBibRef(params string[] ids) {
            foreach (Field field in this.actDoc.Fields) {
                var mark = Mark.FromField(field);
                if (mark.MarkType == MarkType.BibRef) {
                    foreach (var id in ids)
                        if (id.StrItemIndex(mark.Ids) != -1) return true; // 至少含有一个ids中的id时，不允许当前操作
                }
            }
            return false;
        }

        private void command_docBibLib() {
            var lib = DocBibLib.FromDocVar(this.actDoc);

            var f = new DocBibForm(lib, new TestBibRefHandler(testBibRef));
            // Changes reach the document only when the dialog is confirmed.
            if (f.ShowDialog() == DialogResult.OK)
                lib.ToDocVar(this.actDoc);
        }

        private void command_help() {
            Help.ShowHelp(null, Tools.GetHelpFileName());
        }

        private void command_about() {
            var a = new AboutForm();
            a.ShowDialog();
        }

        /// <summary>
        /// Stores the notice delivered through WebCommand and invalidates the ribbon so the user
        /// icon is requested again.
        /// </summary>
        private void onGetNotice(Notice notice) {
            this.notice = notice;
            ribbon.Invalidate();
        }

        /// <summary>
        /// Each tick counts up. Each one-time step sets its flag before it runs, so it is tried
        /// only once even if it throws.
        /// </summary>
        private void onTimer() {
            times++;

            /////////////////////////////////////////////////
            // 上下文菜单
            if (!contextMenuOk) {
                contextMenuOk = true;
                addContextMenuItemsIfNeeded();
            }

            /////////////////////////////////////////////////
            // 内置模板
            if (!localTemplatesInitialized) {
                localTemplatesInitialized = true;
                Template.Initialize();
            }

            /////////////////////////////////////////////////
            int mod;
            // The remainder is 0 for times 0, 3600, 7200 and so on, so a notice is requested on
            // the first tick and on every 3600th tick after it.
            Math.DivRem(times, 3600, out mod);
            if (mod == 0) {
                ///////////////////////////////////////////////////
                // 获取通知
                WebCommand.OnGetNotice = new WebCommand.OnGetNoticeCallBack(onGetNotice);
                // The version string is parsed with the invariant culture, so a period is read as
                // the decimal point whatever the system locale.
                WebCommand.AsyncDo_GetNotice(float.Parse(Tools.GetVersion(2), System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Puts the property item on the Fields context menu and the other items on the Text menu.
        /// A true beginGroup places a separator above an item.
        /// </summary>
        private void addContextMenuItemsIfNeeded() {
            object fields = "Fields";
            var cmdBarFields = wordApp.CommandBars[fields];
            cbbList.Add(addCmdBarBtnIfNeeded(cmdBarFields, "cp_markProp", "标记属性", true));

            object text = "Text";
            var cmdBarText = wordApp.CommandBars[text];
            cbbList.Add(addCmdBarBtnIfNeeded(cmdBarText, "cp_insertMark", "插入标记", true));
            cbbList.Add(addCmdBarBtnIfNeeded(cmdBarText, "cp_insertBibRef", "插入文献引用", false));
            cbbList.Add(addCmdBarBtnIfNeeded(cmdBarText, "cp_updateAllMarks", "刷新标记", false));
            cbbList.Add(addCmdBarBtnIfNeeded(cmdBarText, "cp_showDocMap", "文档结构图", true));
            cbbList.Add(addCmdBarBtnIfNeeded(cmdBarText, "cp_formatNormal", "格式化为正文", false));
        }

        /// <summary>
        /// Finds the button by its tag, since added buttons persist in Word's template, or adds it;
        /// either way its clicks are routed to cmdBarBtn_Click.
        /// </summary>
        private CommandBarButton addCmdBarBtnIfNeeded(CommandBar bar, string tag, string caption, bool beginGroup) {
            // Looks up an existing button by tag. Only a missing button is created and given a
            // caption, a group flag and a picture, and a picture that cannot be built is ignored.
            var btn = bar.FindControl(MsoControlType.msoControlButton, missing, tag, missing, missing) as CommandBarButton;
            if (btn == null) {
                btn = (CommandBarButton)bar.Controls.Add(MsoControlType.msoControlButton, missing, missing, missing, missing);
                btn.Tag = tag;
                btn.Caption = caption;
                btn.BeginGroup = beginGroup;
                try {
                    btn.Picture = Tools.OleImage.ImageToPictureDisp(routeImage(tag));
                } catch {
                }
            }
            // The handler is attached to found and new buttons alike, so both kinds route their
            // clicks.
            btn.Click += new _CommandBarButtonEvents_ClickEventHandler(cmdBarBtn_Click);
            return btn;
        }
        
        #region "IDTExtensibility2"

        /// <summary>
        /// Only stores the application and subscribes to DocumentChange; menus and templates wait
        /// for the timer that the handler creates.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom) {
            wordApp = (Microsoft.Office.Interop.Word.Application)application;
            wordApp.DocumentChange += new ApplicationEvents4_DocumentChangeEventHandler(wordApp_DocumentChange);
        }

        public void OnAddInsUpdate(ref Array custom) {
        }

        public void OnBeginShutdown(ref Array custom) {
        }

        public void OnDisconnection(Extensibility.ext_DisconnectMode RemoveMode, ref Array custom) {
        }

        public void OnStartupComplete(ref Array custom) {
        }

        /// <summary>
        /// While uninstalling, the two context menus are reset once, which removes the added
        /// buttons, and no timer is made. Otherwise the first change creates the single timer.
        /// </summary>
        private void wordApp_DocumentChange() {
            if (uninstalling) { // 在本程序disable模式下，ui停止提供，上下文菜单需手动清除
                // 不用在此disable，否则添加removable菜单项后，再移除，菜单位置乱掉
                if (!menuClearedOnUninstalling) {
                    menuClearedOnUninstalling = true;
                    object fields = "Fields";
                    var cmdBarFields = wordApp.CommandBars[fields];
                    cmdBarFields.Reset(); // 将内建菜单复原，并删除所用知名菜单(bug: 但好像whatis的禁用上下文菜单不再复原)

                    object text = "Text";
                    var cmdBarText = wordApp.CommandBars[text];
                    cmdBarText.Reset(); // 将内建菜单复原，并删除所用知名菜单
                }
                return;
            }

            if (timerForm == null) // 使用定时器的主要目的是延迟到wordApp加载完成再添加上下文菜单，发现直接添加菜单项会有菜单栏紊乱现象
                timerForm = new TimerForm(new OnTimer(onTimer));
        }
        #endregion

        #region "IRibbonExtensibility"

        public string GetCustomUI(string RibbonID) {
            return !uninstalling ? Properties.Resources.ui : null; // 含有知名菜单项的自定义ui文件（通过更新CustomMenu.exe添加，重新生成ui文件后，置为null，防止clear不完全）
        }
        
        public void OnLoad(IRibbonUI ribbon) {
            this.ribbon = ribbon;
        }
        
        public string GetLabel(IRibbonControl control) {
            switch (control.Id) {
                // Only the control with id cp gets a label, the product name followed by
                // Tools.GetVersion(2); every other control gets an empty string.
                case "cp":
                    return string.Format("{0} {1}", Tools.GetProduct(), Tools.GetVersion(2));
            }
            return string.Empty;
        }

        public IPictureDisp GetImage(IRibbonControl control) {
            var img = routeImage(control.Id);
            // Ids without an icon return null, which leaves the control without an image.
            return img != null ? Tools.OleImage.ImageToPictureDisp(img) : null;
        }

        public void OnAction(IRibbonControl control) {
            // Ribbon ids and button tags use the same names, so both kinds of control reach the
            // same commands through routeCommand.
            routeCommand(control.Id);
        }

        #endregion
        #region "CommandBarEvents"

        private void cmdBarBtn_Click(CommandBarButton Ctrl, ref bool CancelDefault) {
            routeCommand(Ctrl.Tag);
        }
#endregion
    }
}
