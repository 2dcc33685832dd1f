/*
 * Desktop summary data: the most recent UserDict plus today, week and total counts.
 */
using FenvaVio.Plug.Model.Net;

namespace FenvaVio.Plug.Model.Other
{
    public class UserDeskMiniData
    {
        public UserDict LatelyUserDict { get; set; }
        public int TodayCount { get; set; }
        public int WeekCount { get; set; }
        public int TotalCount { get; set; }
    }
}
