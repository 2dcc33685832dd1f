namespace FenvaVio.Plug
{
    /// <summary>
    /// The kinds of a word library (WordLibraryInfo.SpecialType), as the word-library list filters them.
    /// </summary>
    public enum SpecialType
    {
        词库,
        引用,
        组合,
        在线,
        本地
    }
}
