using System;
using Chloe.Annotations;
using System.ComponentModel;

namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// 自有词库原始数据
    /// </summary>
    [TableAttribute("WordLibraryItem")]
    public class WordLibraryItem : INotifyPropertyChanged
    {
        [Chloe.Annotations.Column(IsPrimaryKey=true)]
        public String WordId { get; set; }

        public String LibraryId { get; set; }

        public String Word { get; set; }

        public String UserDesc { get; set; }

        public String WordMind { get; set; }

        public String CardInfo { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        /// <summary>
        /// 通知变化
        /// </summary>
        public void NotifyUpdate()
        {
            // The setters raise nothing, so call this after changing UserDesc. Only UserDesc is
            // announced, so bindings to other fields do not refresh.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("UserDesc"));
            }
        }

        [NotMapped]
        public string UserId { get; set; }

        [NotMapped]
        public string UserWordId { get; set; }

        [NotMapped]
        public string LearnStatus
        {
            get
            {
                // Any non-empty UserWordId marks the word as learned.
                if (string.IsNullOrEmpty(this.UserWordId))
                {
                    return "";
                }
                return "已学";
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;//属性变化接口
    }
}
