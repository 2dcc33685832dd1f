/*
 * A user's local record of one word: add time, group, review, show and forget counts, Split and
 * UserMind text, RelationShip, MomorySecond, string timestamps and the attached dictInfo.
 */
namespace FenvaVio.Plug.Model.Local
{
    public class MdUserDict
    {
        public string DictName { get; set; }
        public string AddTime { get; set; }
        public int GroupId { get; set; }
        public int ReviewCount { get; set; }
        public int ShowCount { get; set; }
        public string Split { get; set; }
        public string UserMind { get; set; }
        public string LastReviewTime { get; set; }
        public int ForgetCount { get; set; }
        public string RelationShip { get; set; }
        public int MomorySecond { get; set; }
        public string LastUpdateTime { get; set; }
        public string Remark { get; set; }
        public Other.DictInfo dictInfo { get; set; }
    }
}
