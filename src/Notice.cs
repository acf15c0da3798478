namespace TELSALIA
{
    /// <summary>
    /// 这个类描述一个面向用户的公告。
    /// </summary>
    public class Notice
    {
        /// <summary>
        /// 公告的文本描述
        /// </summary>
        public string  Text;
        /// <summary>
        /// 公告链接
        /// </summary>
        public string  Link;
        /// <summary>
        /// 公告链接文本
        /// </summary>
        public string  LinkText;

    }
}
