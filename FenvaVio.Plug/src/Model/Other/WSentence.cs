/*
 * Holds a sentence's English text, Chinese text and a sound reference.
 */
namespace FenvaVio.Plug.Model.Other
{
    /// <summary>
    /// 解析句子的实体
    /// </summary>
    public class WSentence
    {
        public string en { get; set; }
        public string zh { get; set; }
        public string sound { get; set; }
    }



}
