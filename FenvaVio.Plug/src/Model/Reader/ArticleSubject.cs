using System;

namespace FenvaVio.Plug.Model.Reader
{
    /// <summary>
    /// 文章主题
    /// </summary>
    public class ArticleSubject
    {
        /// <summary>
        /// ContentType decides how Content is read, so change the two together. A null ContentType
        /// matches none of the listed kinds.
        /// </summary>
        public String ArticleId { get; set; }

        public String ArticleName { get; set; }

        public String GroupId { get; set; }

        public String UserId { get; set; }

        public Nullable<DateTime> CreateTime { get; set; }

        /// <summary>
        /// 审核状态
        /// 0:已发布
        /// 1:审核中
        /// </summary>
        public Nullable<int> CheckStatus { get; set; }

        /// <summary>
        /// 内容类型
        ///        Online="0," / 在线
        ///        Local="1," / 本地
        ///        Link="2," / 外链
        ///        Native="3," / 原生文本，供运营者编辑的
        /// </summary>
        public Nullable<int> ContentType { get; set; }

        /// <summary>
        /// 内容栏（按类型，根据类型解析得到最终文本：0->网址链接，1->文件名，2->网址链接，3->文章文本）
        /// </summary>
        public String Content { get; set; }

        /// <summary>
        /// 阅读数量(网上发布时的阅读数增加当前计数)
        /// </summary>
        public Nullable<int> ReadCount { get; set; }

        public String RelevantImage { get; set; }

        public String Remark { get; set; }

        public Nullable<Boolean> IsTopmost { get; set; }

        public Nullable<Boolean> IsHot { get; set; }

        /// <summary>
        /// Author display fields carried with the article; they are not part of its content.
        /// </summary>
        public string UserHeadPic { get; set; }

        public string NickName { get; set; }

        /// <summary>
        /// 我的流水记录ID
        /// </summary>
        public string ReadArticleId { get; set; }
    }
}
