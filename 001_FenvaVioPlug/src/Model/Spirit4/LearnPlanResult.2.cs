using System;
using Chloe.Annotations;
//==============
//  学习计划记录
//==============
namespace FenvaVio.Plug.Model.Spirit4
{
    /// <summary>
    /// Each row ties one word to one plan through PlanId; UserId below is not mapped.
    /// </summary>
    [TableAttribute("LearnPlanResult")]
    public class LearnPlanResult
    {
        [Chloe.Annotations.Column(IsPrimaryKey = true)]
        public String ResultId { get; set; }

        public String PlanId { get; set; }

        public String WordId { get; set; }

        public String Word { get; set; }


        public Nullable<DateTime> CreateTime { get; set; }

        public Nullable<int> SynchVersion { get; set; }

        [NotMapped]
        public string UserId { get; set; }
    }
}
