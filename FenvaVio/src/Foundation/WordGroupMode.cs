/// <summary>How WordGroupBuilder groups the saved words.</summary>
public enum WordGroupMode
{
    SystemReviewCountSmall,
    SystemErrorCountSmall,
    WordLengthSmall,
    FirstLetter,
    AddTimeDaySmall,
    AddTimeWeekSmall,
    SystemInternalLevelSmall,
    DictLevelSmall,
}

/// <summary>The field names of an entry in WordDescribe's DictRoot list (the MdDictRoot shape).</summary>
public static class Gloabl
{
    public static string DictInfoName = "RootName";

    public static string DictInfoKey = "RootId";
}
