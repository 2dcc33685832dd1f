/*
 * The study score: each day has one UserScore row in the user DB, and each scored act adds its
 * points to today's row (adding a word 10, reviewing one 3: the numbers the notices carry).
 */
using System;
using System.Linq;
using FenvaVio.Plug.Model.Spirit4;

public enum ScoreAction
{
    AddWord = 10,
    ReviewWord = 3,
}

public static class UserScoreService
{
    /// <summary>Today's score row, or null before anything is scored today.</summary>
    public static UserScore GetToday(DbSession c)
    {
        DateTime today = DateTime.Today;
        return c.Query<UserScore>().Where(s => s.StatisticDate == today).FirstOrDefault();
    }

    public static void AddScore(DbSession c, int points)
    {
        UserScore score = GetToday(c);
        if (score == null)
        {
            score = new UserScore { RowId = Guid.NewGuid().ToString(), StatisticDate = DateTime.Today, Score = points, SynchVersion = SyncClock.ady(true) };
            c.Insert(score);
            return;
        }
        score.Score = score.Score.GetValueOrDefault() + points;
        score.SynchVersion = SyncClock.ady(true);
        c.Update(score);
    }

    public static void AddScore(DbSession c, ScoreAction act) { AddScore(c, (int)act); }
}
