namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// 饼图
    /// </summary>
    public class DictPie
    {
        /// <summary>
        /// 比率
        /// </summary>
        public int percent { get; set; }

        /// <summary>
        /// 词义
        /// </summary>
        public string sense { get; set; }
    }
}
