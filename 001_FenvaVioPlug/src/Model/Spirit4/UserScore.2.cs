using Chloe.Annotations;
using System;

//=================
// 用户积分日志
//=================
namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// StatisticDate and Score are both nullable, so readers must allow for rows missing either
    /// one.
    /// </summary>
    [TableAttribute("UserScore")]
    public class UserScore
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String RowId { get; set; }

        public DateTime? StatisticDate { get; set; }

        public Nullable<int> Score { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        [NotMapped]
        public string UserId { get; set; }
    }
}
