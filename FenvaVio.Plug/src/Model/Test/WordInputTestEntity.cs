//====================
// 听写
//===================
namespace FenvaVio.Plug.Model.Test
{
    /// <summary>
    /// Test item holding just the word, alongside the inherited RollerText.
    /// </summary>
    public class WordInputTestEntity : TestEntity
    {
        /// <summary>
        /// 单词
        /// </summary>
        public string Word { get; set; }
    }
}
