/*
 * The fixed values the resource-library panel writes into MyResLibrary: the item type of a library
 * of JSON trees (shown as text with pictures, kept in the item's Content) or of mind maps (kept in
 * Mind), from MyResLibrary's item types, and the resource type of a library the user creates, as
 * the library editor writes it.
 */
public static class ReferenceValue
{
    public const string Property_JSubType = "Text";

    public const string Property_MindSubType = "Mind";

    public const string Property_MyRessourceType = "folder";
}
