namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// Start and end times are kept as strings, so they must be parsed before comparing or
    /// subtracting.
    /// </summary>
    public class TimeInterval
    {
        /// <summary>
        /// 操作开始时间
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>
        /// 操作结束时间
        /// </summary>
        public string EndTime { get; set; }
    }
}
