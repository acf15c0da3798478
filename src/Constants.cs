/*
 * Holds shared string constants: mark-related signs, file names, the names of the styles the
 * add-in prepares, template folder paths and the web pages it opens. Every member is a
 * compile-time constant, so other code reads these values directly without creating or
 * initializing this class.
 */
namespace TELSALIA {
    public static class Constants {
        public const string ADAPTER_SIGN = "_cp_";
        public const string BIB_MISSING = "*";

        public const string FILE_HELP = "cp.chm";
        public const string FILE_STABLE = "stable.dat";
        public const string APPLY_IMPROVE_TEMPLATE = "apply_improve_template.dotx";

        /// <summary>
        /// STYLE_MAIN is the style command_formatNormal applies through Mark.PrepareStyle; the
        /// others follow the same naming pattern.
        /// </summary>
        public const string STYLE_T1 = "论文助手－标题1";
        public const string STYLE_T2 = "论文助手－标题2";
        public const string STYLE_T3 = "论文助手－标题3";
        public const string STYLE_MAIN = "论文助手－正文";
        public const string STYLE_OUTLINE = "论文助手－目录";
        public const string STYLE_REF_BIB_LIST = "论文助手－参考文献";
        public const string STYLE_BIB_REF = "论文助手－文献引用";

        /// <summary>
        /// The folder paths end with a backslash, so a file name can be appended directly.
        /// </summary>
        public const string TMPLS_DIR = "templates\\";
        public const string TMPLS_SUM_FILE = "templates.dat";
        public const string TMPLS_INSTALL_DIR = "templates\\install\\";

        // 相关页面
        public const string MAIL_ADDR = "mailto:support@cp.example";
        public const string HOME_PAGE = "http://cp.example/cp/";

        public const string ACCOUNT_PAGE = "http://cp.example/cp/myCp/account/";

        // 消息中心
        public const string MESSAGES_PAGE = "http://cp.example/cp/myCp/messages/";
        public const string SEND_MESSAGE_PAGE = "http://cp.example/cp/myCp/messages/Send.aspx";

        // 命令中心
        public const string COMMAND_PAGE = "http://cp.example/Command.aspx";
    }
}
