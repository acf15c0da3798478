/*
 * Defines the mark kinds as bit flags, the contract an updater implements, the delegates dialogs
 * and the timer use to call back into CitePro, and the number styles. The delegate signatures
 * match naviMark, testOutline, testRefBibList, testBibRef and onTimer.
 */
namespace TELSALIA {
    using System;

    [Flags]
    public enum MarkType {
        None = 0,

        BibRef = 1,
        RefBibList = 2,
        Outline = 4,
        Fig = 8,
        Tab = 16,
        Equ = 32,
        Def = 64,

        T1 = 128,
        T2 = 256,
        T3 = 512,
        Titles = T1 + T2 + T3,   // 896

        FTED = Fig + Tab + Equ + Def,
        /// <summary>
        /// FTED is 8+16+32+64 = 120, so All is 1+2+4+896+120 = 1023, which is every single flag
        /// set.
        /// </summary>
        All = BibRef + RefBibList + Outline + Titles + FTED
    }

    [Flags]
    public enum MarkUpdateMode {
        Iterate = 1, // 遍历每个标记
        FullControl = 2, // 自行管理
    }

    public interface IMarkUpdater {
        MarkUpdateMode Mode { get; }
        string OnIterate(Mark mark, out bool modified);
        void FullControl();
    }

    public delegate int NaviMarkHandler(string id, bool next, out Mark mark);
    public delegate bool TestOutlineHandler();
    public delegate bool TestRefBibListHandler();
    public delegate bool TestBibRefHandler(params string[] ids);
    public delegate void OnTimer();

    //////////////////////////////////////////////////
    public enum NumStyle {
        Formal = 0, // '一二三四五'

        Arab = 1, // '1234567890'
        CnChar = 2, // '一二三四五六七八九'
        CnTradChar = 3, // '壹贰叁肆伍陆柒捌玖'

        EnUpper = 4, // 'ABCDEFGHIJKLMNOPQRSTUVWXYZ'
        EnLower = 5 // 'abcdefghijklmnopqrstuvwxyz'
    }
}
