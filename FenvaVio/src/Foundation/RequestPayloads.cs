/*
 * The request bodies of web API calls that the code builds as anonymous objects; the
 * properties are the values their callers pass, in order.
 */

public sealed class WordPayload<T>
{
    /// <summary>
    /// Every payload here sets its values only in the constructor and exposes them through get-only
    /// properties, so an instance cannot change once built; no value is checked, and a null is kept
    /// as it is.
    /// </summary>
    public WordPayload(T wordId) { this.wordId = wordId; }

    /// <summary>
    /// The property name is the name of the value the request body carries, casing included, so
    /// renaming a property changes the body that is sent.
    /// </summary>
    public T wordId { get; }
}

public sealed class CommentPayload<T1, T2, T3, T4, T5>
{
    /// <summary>
    /// The arguments are stored in the order given: word id first and comment text last. With five
    /// separate type parameters, a swapped pair of values of different types still compiles.
    /// </summary>
    public CommentPayload(T1 wordId, T2 userId, T3 nickName, T4 userPic, T5 content)
    {
        this.wordId = wordId;
        this.userId = userId;
        this.nickName = nickName;
        this.userPic = userPic;
        this.content = content;
    }

    public T1 wordId { get; }
    public T2 userId { get; }
    public T3 nickName { get; }
    public T4 userPic { get; }
    public T5 content { get; }
}

public sealed class Triple<T1, T2, T3>
{
    /// <summary>
    /// Unlike Triple2 below, the first value is cmtId, not userId, and nickName comes after userId;
    /// the two classes are not interchangeable.
    /// </summary>
    public Triple(T1 cmtId, T2 userId, T3 nickName)
    {
        this.cmtId = cmtId;
        this.userId = userId;
        this.nickName = nickName;
    }

    public T1 cmtId { get; }
    public T2 userId { get; }
    public T3 nickName { get; }
}

public sealed class RequestPayload<T>
{
    public RequestPayload(T userId) { this.userId = userId; }

    public T userId { get; }
}

public sealed class RequestPayload<T1, T2>
{
    /// <summary>
    /// This is a separate class from the one-argument RequestPayload above; C# tells them apart by
    /// their count of type parameters, so both share the name.
    /// </summary>
    public RequestPayload(T1 token, T2 config)
    {
        this.token = token;
        this.config = config;
    }

    public T1 token { get; }
    public T2 config { get; }
}

public sealed class NoteRemoveRequest<T1, T2, T3>
{
    public NoteRemoveRequest(T1 userId, T2 action, T3 userWordId)
    {
        this.userId = userId;
        this.action = action;
        this.userWordId = userWordId;
    }

    public T1 userId { get; }
    public T2 action { get; }
    public T3 userWordId { get; }
}

public sealed class RequestPayload2<T1, T2, T3>
{
    public RequestPayload2(T1 userId, T2 kind, T3 id)
    {
        this.userId = userId;
        this.kind = kind;
        this.id = id;
    }

    public T1 userId { get; }
    public T2 kind { get; }
    public T3 id { get; }
}

/// <summary>
/// The word card layout AddWordBookWindow stores in WordLibraryItem.CardInfo, read back by CardView2
/// as {cardItems:[...]}; the item names follow the keys CardView2 reads (type, width, height, left, top).
/// </summary>
public sealed class ComponentRecord<T>
{
    public ComponentRecord(T cardItems) { this.cardItems = cardItems; }

    public T cardItems { get; }
}

public sealed class ImageLayer<T1, T2, T3, T4>
{
    /// <summary>
    /// ImageLayer has no left or top, unlike PictureLayer below, so a layer built from it carries
    /// only its type, its size and its image.
    /// </summary>
    public ImageLayer(T1 type, T2 width, T3 height, T4 image)
    {
        this.type = type;
        this.width = width;
        this.height = height;
        this.image = image;
    }

    public T1 type { get; }
    public T2 width { get; }
    public T3 height { get; }
    public T4 image { get; }
}

public sealed class PictureLayer<T1, T2, T3, T4, T5, T6>
{
    public PictureLayer(T1 type, T2 width, T3 height, T4 left, T5 top, T6 image)
    {
        this.type = type;
        this.width = width;
        this.height = height;
        this.left = left;
        this.top = top;
        this.image = image;
    }

    public T1 type { get; }
    public T2 width { get; }
    public T3 height { get; }
    public T4 left { get; }
    public T5 top { get; }
    public T6 image { get; }
}

public sealed class GroupSaveRequest<T1, T2, T3, T4, T5, T6, T7, T8>
{
    /// <summary>
    /// There is one type parameter per value, and the constructor takes them in declaration order,
    /// kind first and word last; each caller must line its arguments up with that order.
    /// </summary>
    public GroupSaveRequest(T1 kind, T2 userId, T3 text, T4 content, T5 pic, T6 topic, T7 title, T8 word)
    {
        this.kind = kind;
        this.userId = userId;
        this.text = text;
        this.content = content;
        this.pic = pic;
        this.topic = topic;
        this.title = title;
        this.word = word;
    }

    public T1 kind { get; }
    public T2 userId { get; }
    public T3 text { get; }
    public T4 content { get; }
    public T5 pic { get; }
    public T6 topic { get; }
    public T7 title { get; }
    public T8 word { get; }
}

/// <summary>The album whose tracks the audio album page asks for.</summary>
public sealed class RequestPayload3<T>
{
    public RequestPayload3(T seriesId) { this.seriesId = seriesId; }

    public T seriesId { get; }
}

/// <summary>The word book the book list page removes; the name is the one its export JSON uses.</summary>
public sealed class JsonPayload<T>
{
    /// <summary>
    /// Unlike most payloads here, the property name is capitalised, as BookDictId and ResId below
    /// are too; only the constructor parameter keeps the lower-case form.
    /// </summary>
    public JsonPayload(T bookId) { BookId = bookId; }

    public T BookId { get; }
}

/// <summary>The entry of a word book that the book's page removes.</summary>
public sealed class BookDictKey<T>
{
    public BookDictKey(T bookDictId) { BookDictId = bookDictId; }

    public T BookDictId { get; }
}

public sealed class ResourceHolder<T>
{
    public ResourceHolder(T resId) { ResId = resId; }

    public T ResId { get; }
}

public sealed class UploadRecord<T1, T2, T3>
{
    /// <summary>
    /// resInfo and items are held as given; nothing here ties their contents or counts to each
    /// other.
    /// </summary>
    public UploadRecord(T1 userId, T2 resInfo, T3 items)
    {
        this.userId = userId;
        this.resInfo = resInfo;
        this.items = items;
    }

    public T1 userId { get; }
    public T2 resInfo { get; }
    public T3 items { get; }
}

/// <summary>A request that carries nothing but the call itself (the membership plans).</summary>
public sealed class UserRequest
{
}

/// <summary>The share code that the membership dialog redeems for the user.</summary>
public sealed class Pair<T1, T2>
{
    /// <summary>
    /// The code is kept together with the user it is redeemed for; neither value is checked here.
    /// </summary>
    public Pair(T1 userId, T2 code)
    {
        this.userId = userId;
        this.code = code;
    }

    public T1 userId { get; }
    public T2 code { get; }
}

public sealed class Triple2<T1, T2, T3>
{
    public Triple2(T1 userId, T2 userPic, T3 nickName)
    {
        this.userId = userId;
        this.userPic = userPic;
        this.nickName = nickName;
    }

    public T1 userId { get; }
    public T2 userPic { get; }
    public T3 nickName { get; }
}

public sealed class CommentPostRequest<T1, T2, T3, T4>
{
    /// <summary>
    /// The constructor parameters share their names with the properties, capital letters included,
    /// so the this. prefix is what sends each assignment to the property and not back to the
    /// parameter.
    /// </summary>
    public CommentPostRequest(T1 SubjectId, T2 Content, T3 UserId, T4 ImageFile)
    {
        this.SubjectId = SubjectId;
        this.Content = Content;
        this.UserId = UserId;
        this.ImageFile = ImageFile;
    }

    public T1 SubjectId { get; }
    public T2 Content { get; }
    public T3 UserId { get; }
    public T4 ImageFile { get; }
}

public sealed class LikeRequest<T1, T2>
{
    /// <summary>
    /// This is the same SubjectId and UserId pair as CommentPostRequest, without the content or the
    /// image.
    /// </summary>
    public LikeRequest(T1 SubjectId, T2 UserId)
    {
        this.SubjectId = SubjectId;
        this.UserId = UserId;
    }

    public T1 SubjectId { get; }
    public T2 UserId { get; }
}

public sealed class ReportRequest<T>
{
    public ReportRequest(T SubjectId) { this.SubjectId = SubjectId; }

    public T SubjectId { get; }
}

public sealed class PageQuery<T1, T2>
{
    /// <summary>
    /// pageIndex is stored exactly as the caller passes it; this class does not set whether it
    /// counts from 0 or 1.
    /// </summary>
    public PageQuery(T1 tagName, T2 pageIndex)
    {
        this.tagName = tagName;
        this.pageIndex = pageIndex;
    }

    public T1 tagName { get; }
    public T2 pageIndex { get; }
}

public sealed class UserImageRecord<T1, T2>
{
    /// <summary>
    /// fileName is held as given, with no handling of its path or extension here.
    /// </summary>
    public UserImageRecord(T1 userId, T2 fileName)
    {
        this.userId = userId;
        this.fileName = fileName;
    }

    public T1 userId { get; }
    public T2 fileName { get; }
}
