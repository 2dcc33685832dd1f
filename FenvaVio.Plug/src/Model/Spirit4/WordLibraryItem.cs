using Chloe.Annotations;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 词库条目
    /// </summary>
    [Table("WordLibraryItem")]
    public class WordLibraryItem : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 词条ID
        /// </summary>
	    [Column(IsPrimaryKey = true)]
		public string WordId { get; set; }

        /// <summary>
        /// 词库ID，与我的词库对应
        /// </summary>
        public string LibraryId { get; set; }

        /// <summary>
        /// 词条
        /// </summary>
        public string Word { get; set; }

        /// <summary>
        /// 用户描述
        /// </summary>
        public string UserDesc { get; set; }

        /// <summary>
        /// 词条脑图，JSON对象
        /// </summary>
        public string WordMind { get; set; }
        /// <summary>
        /// 卡片信息(JSON集合)
        /// </summary>
        public string CardInfo { get; set; }

        /// <summary>
        /// 同步版本号
        /// </summary>
        public int? SynchVersion { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [NotMapped]
        public string UserId { get; set; }

        /// <summary>
        /// 用户词条ID
        /// </summary>
        [NotMapped]
        public string UserWordId { get; set; }

        /// <summary>
        /// 词条的学习状态
        /// </summary>
        [NotMapped]
        public string LearnStatus
        {
            // Only the presence of UserWordId is checked; any non-empty id marks the word as
            // learned.
            get
            {
                // A null or empty id gives an empty label.
                if (string.IsNullOrEmpty(this.UserWordId))
                    return "";
                return "已学";
            }
        }
        /// <summary>
        /// 激发用户描述修改事件
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 触发数据绑定刷新
        /// </summary>
        public void NotifyUpdate()
        {
            // Skips raising when no handler is attached. Only UserDesc is announced, so changes to
            // other properties do not refresh bindings.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UserDesc"));
        }
    }
}
