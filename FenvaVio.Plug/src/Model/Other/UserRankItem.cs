/*
 * Ranking data: UserRankItem pairs a UserInfo with its StudyInfo, while UserScoreRank holds a
 * user's id, name, icon, total and today scores, and rank position.
 */
using FenvaVio.Plug.Model.Net;

namespace FenvaVio.Plug.Model.Other
{
    public class UserRankItem
    {
        public UserInfo UserInfo { get; set; }
        public StudyInfo StudyInfo { get; set; }
    }

    public class UserScoreRank
    {
        public string UserId { get; set; }
        public string NickName { get; set; }
        public string HeadIcon { get; set; }
        public int Score { get; set; }
        public int TodayScore { get; set; }
        public int RankIndex { get; set; }
    }
}
