/*
 * The application's one instance and the services it hands out: the signed-in user, the user and
 * server config, the user and resource databases (a new session on each call, since some callers
 * dispose it), the registry of named and typed parts, the per-table sync versions and the small
 * services (sound, speech, links, typing, the word-change event) and the note books kept for the
 * note pickers, the user's word books and the listening categories. The other
 * accessor and getter names the code calls it by forward to one member each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Net;
using FenvaVio.Plug.Model.Other;
using FenvaVio.Plug.Model.RecUser;
using FenvaVio.Plug.Model.Spirit4;
using Milevio.Application.Model;

public sealed class AppHost
{
    private static readonly AppHost instance = new AppHost();

    private UserToken user = SignInStandIn.LocalUser();

    private readonly RuntimeUserConfig config = new RuntimeUserConfig();

    private readonly SystemParam serverConfig = new SystemParam();

    private readonly Dictionary<string, object> named = new Dictionary<string, object>();

    private readonly Dictionary<Type, object> typed = new Dictionary<Type, object>();

    private readonly Dictionary<string, int> syncVersions = new Dictionary<string, int>();

    private readonly EventHub eventHub = new EventHub();

    private readonly LinkHandler linkHandler = new LinkHandler();

    private readonly InputHelper inputHelper = new InputHelper();

    private List<NoteInfo> noteBooks;

    private readonly List<UserBook> userBooks = new List<UserBook>();

    private readonly List<ListenCate> listenCates = new List<ListenCate>();

    private readonly DictTreeResult level = new DictTreeResult();

    private readonly List<FenvaVio.Plug.Model.Community.CommunityGroup> joinedGroups = new List<FenvaVio.Plug.Model.Community.CommunityGroup>();
    private readonly RecInfo recInfo = new RecInfo();

    /// <summary>The user and server config start from the default files beside the program (UserConfig.json, ServerConfig.json).</summary>
    private AppHost()
    {
        LoadDefaults("UserConfig.json", config);
        LoadDefaults("ServerConfig.json", serverConfig);
    }

    /// <summary>Fills the sections of target from the named file; where the file is missing they stay as they are.</summary>
    private static void LoadDefaults(string fileName, object target)
    {
        string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        if (System.IO.File.Exists(path))
        {
            Newtonsoft.Json.JsonConvert.PopulateObject(System.IO.File.ReadAllText(path), target);
        }
    }

    public static AppHost GetInstance() { return instance; }
    public static AppHost hhv() { return instance; }
    public static AppHost Current() { return instance; }
    public static AppHost Instance() { return instance; }
    public static AppHost GetIntence() { return instance; }
    public static AppHost GetCurrent() { return instance; }
    public static AppHost getInstance() { return instance; }
    public static AppHost Singleton() { return instance; }

    /// <summary>The signed-in user; the live object, so callers may change it.</summary>
    public UserToken GetLoginUser() { return user; }
    public UserToken hid() { return user; }
    public UserToken GetUser() { return user; }
    public UserToken GetCurrentUser() { return user; }
    public UserToken GetUserInfo() { return user; }
    public UserToken LoginUser() { return user; }

    public void SetUserToken(UserToken token) { user = token; }

    public RuntimeUserConfig GetSettings() { return config; }
    public RuntimeUserConfig hhx() { return config; }
    public RuntimeUserConfig GetConfig() { return config; }
    public RuntimeUserConfig GetAllConfig() { return config; }
    public RuntimeUserConfig GetUserData() { return config; }

    public SystemParam GetServerConfig() { return serverConfig; }
    public SystemParam hhy() { return serverConfig; }
    public SystemParam GlobalCtrl() { return serverConfig; }

    /// <summary>A new session on the user DB (the Spirit4 tables).</summary>
    public DbSession GetUserDb() { return new DbSession(ConnectionFactory.CreateConnection()); }
    public DbSession hio() { return GetUserDb(); }
    public DbSession hit() { return GetUserDb(); }
    public DbSession GetDb() { return GetUserDb(); }
    public DbSession Db() { return GetUserDb(); }
    public DbSession CreateDbSession() { return GetUserDb(); }
    public DbSession GetDbSession() { return GetUserDb(); }
    public DbSession GetNoteDb() { return GetUserDb(); }
    public DbSession GetPlanDb() { return GetUserDb(); }
    public DbSession GetWordDb() { return GetUserDb(); }
    public DbSession OpenDb() { return GetUserDb(); }
    public DbSession OpenSession() { return GetUserDb(); }
    public DbSession OpenUserDb() { return GetUserDb(); }
    public DbSession GetUserContext() { return GetUserDb(); }
    public DbSession GetDbContext() { return GetUserDb(); }
    public DbSession SpiritContext() { return GetUserDb(); }
    public DbSession NetUserDictDb() { return GetUserDb(); }
    public DbSession NetCommonDict2Db() { return GetUserDb(); }

    /// <summary>A new session on the resource DB (the Res tables).</summary>
    public DbSession GetResourceDb() { return new DbSession(ConnectionFactory.CreateResConnection()); }
    public DbSession hiu() { return GetResourceDb(); }
    public DbSession GetResDb() { return GetResourceDb(); }
    public DbSession GetResDbContext() { return GetResourceDb(); }
    public DbSession GetResContext() { return GetResourceDb(); }
    public DbSession ResContext() { return GetResourceDb(); }
    public DbSession LocalCommonDictDb() { return GetResourceDb(); }
    public DbSession OpenResourceDb() { return GetResourceDb(); }
    public DbSession FenvaVioDb { get { return GetResourceDb(); } }

    public void Register(string name, object part)
    {
        lock (named) { named[name] = part; }
    }

    public void Register<T>(T part)
    {
        lock (typed) { typed[typeof(T)] = part; }
    }

    /// <summary>The part registered under name, or null.</summary>
    public object arv(string name)
    {
        lock (named)
        {
            object part;
            return named.TryGetValue(name, out part) ? part : null;
        }
    }

    private T Resolve<T>() where T : class
    {
        lock (typed)
        {
            object part;
            return typed.TryGetValue(typeof(T), out part) ? (T)part : null;
        }
    }

    /// <summary>The roller host, registered by the main window.</summary>
    public IRollerHost hii() { return Resolve<IRollerHost>(); }
    public IRollerHost GetLogCall() { return hii(); }
    public IRollerHost GetNotifier() { return hii(); }
    public IRollerHost GetRollerHost() { return hii(); }

    /// <summary>The main window, registered by itself.</summary>
    public IMainWindow him() { return Resolve<IMainWindow>(); }

    /// <summary>The sound player, registered by the main window.</summary>
    public SoundPlayer hhw() { return Resolve<SoundPlayer>(); }
    public SoundPlayer GetSoundPlayer() { return hhw(); }

    /// <summary>The desk word player, registered by the main window.</summary>
    public WordPopupWindow hij() { return Resolve<WordPopupWindow>(); }

    public EventHub GetSoftEnvent() { return eventHub; }

    public LinkHandler GetLinkHandler() { return linkHandler; }
    public LinkHandler CommonCtrl() { return linkHandler; }

    public Pronouncer SpeechCtrl() { return Pronouncer.GetInstance(); }

    public InputHelper GetInputHelper() { return inputHelper; }

    /// <summary>
    /// The user's note books with the number of words in each (DictNum), read from the user DB on
    /// first use and then kept, so that the counts callers change in them stay.
    /// </summary>
    public List<NoteInfo> hie()
    {
        if (noteBooks == null)
        {
            using (DbSession db = GetUserDb())
            {
                noteBooks = db.Query<MyNoteBook>().OrderBy(n => n.CreateTime).ToList().Select(n => new NoteInfo
                {
                    NoteId = n.NoteId,
                    NoteName = n.NoteName,
                    CreateTime = n.CreateTime,
                    IsReview = n.IsReview,
                    DictNum = db.Query<UserWord>().Where(w => w.NoteId == n.NoteId).Count()
                }).ToList();
            }
        }
        return noteBooks;
    }

    /// <summary>Drops the kept note books, so that the next hie() reads them and their word counts again (after an import).</summary>
    public void Refresh() { noteBooks = null; }

    /// <summary>
    /// The user's word books and the listening categories (the cloud audio albums) come from the
    /// server with the signed-in user, which this program cannot reach: both start empty. Callers
    /// change the lists in place.
    /// </summary>
    public List<UserBook> hif() { return userBooks; }

    public List<ListenCate> hil() { return listenCates; }

    /// <summary>The user's level and experience, which come from the server with the signed-in user: they start at zero.</summary>
    public DictTreeResult hig() { return level; }

    /// <summary>The community groups the user has joined; they come from the server with the user, so they start empty.</summary>
    public List<FenvaVio.Plug.Model.Community.CommunityGroup> GetJoinedGroups() { return joinedGroups; }

    /// <summary>The user's referral details come from the server with the user: they start empty.</summary>
    public RecInfo hic() { return recInfo; }

    /// <summary>The highest synced version of each table, kept in memory and shared by pull and push.</summary>
    public Dictionary<string, int> GetSyncVersions() { return syncVersions; }
}
