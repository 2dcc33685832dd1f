/*
 * The caption of one review step of a note book's plan: its days, hours and minutes, leaving out
 * the parts that are 0, e.g. (1, 0, 30) gives "1天30分钟".
 */
public static partial class TimeHelper
{
    public static string ady(int day, int hour, int minute)
    {
        string text = string.Empty;
        if (day > 0)
        {
            text += day + "天";
        }
        if (hour > 0)
        {
            text += hour + "小时";
        }
        if (minute > 0)
        {
            text += minute + "分钟";
        }
        return text;
    }
}
