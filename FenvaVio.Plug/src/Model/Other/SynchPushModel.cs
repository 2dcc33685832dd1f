/*
 * Sync payloads: SynchPushModel carries a table name with its rows as an untyped object, and
 * SynchTableModel carries a table name with its version stamp.
 */
namespace FenvaVio.Plug.Model.Other
{
    public class SynchPushModel
    {
        public string tableName { get; set; }
        public object listData { get; set; }
    }

    public class SynchTableModel
    {
        /// <summary>
        /// 表名
        /// </summary>
        public string tableName { get; set; }
        /// <summary>
        /// 版本变更时间戳
        /// </summary>
        public int SynchVersion { get; set; }
    }
}
