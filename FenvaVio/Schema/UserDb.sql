-- The user DB: the Spirit4 tables, one per [Table] entity with its mapped columns.
CREATE TABLE IF NOT EXISTS NoteBook (NoteId TEXT PRIMARY KEY, NoteName TEXT, IsReview INTEGER, ReviewPlan TEXT, ReviewSeq INTEGER, IsDefault INTEGER, CreateTime TEXT, SynchVersion INTEGER, MaxReviewCount INTEGER, DayLearnTarget INTEGER, IsOpenType INTEGER);
CREATE TABLE IF NOT EXISTS UserWord (UserWordId TEXT PRIMARY KEY, Word TEXT, NoteId TEXT, Descript TEXT, AddTime TEXT, RollerCount INTEGER, ForgetConut INTEGER, ReviewCount INTEGER, SynchVersion INTEGER, ErrorCount INTEGER, StyleConfig TEXT, Labels TEXT, LatelyTime TEXT, IsFamiliar INTEGER);
CREATE TABLE IF NOT EXISTS ReviewPlan (ReviewId TEXT PRIMARY KEY, UserWordId TEXT, Word TEXT, CreateTime TEXT, ReviewTime TEXT, FactReviewTime TEXT, ReviewType INTEGER, Result INTEGER, NoteId TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS LearnPlan (PlanId TEXT PRIMARY KEY, PlanName TEXT, LibraryId TEXT, LibraryName TEXT, DayGoalNum INTEGER, IsEnable INTEGER, ShowTimes TEXT, LearnSeq INTEGER, SynchVersion INTEGER, CreateTime TEXT);
CREATE TABLE IF NOT EXISTS LearnPlanResult (ResultId TEXT PRIMARY KEY, PlanId TEXT, WordId TEXT, Word TEXT, CreateTime TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS WordLibrary (LibraryId TEXT PRIMARY KEY, LibraryName TEXT, Language TEXT, Author TEXT, CreateTime TEXT, WordNum INTEGER, Descript TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS WordLibraryItem (WordId TEXT PRIMARY KEY, LibraryId TEXT, Word TEXT, UserDesc TEXT, WordMind TEXT, CardInfo TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS WordExtend (WExtId TEXT PRIMARY KEY, Word TEXT, UserDesc TEXT, WordMind TEXT, CardInfo TEXT, Split TEXT, Ext1 TEXT, Ext2 TEXT, Ext3 TEXT, Ext4 TEXT, Ext5 TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS UserScore (RowId TEXT PRIMARY KEY, StatisticDate TEXT, Score INTEGER, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS MyResLibrary (ResId TEXT PRIMARY KEY, ResName TEXT, Title TEXT, Sort INTEGER, IsEnable INTEGER, ResType TEXT, Remark TEXT, CreateTime TEXT, SynchVersion INTEGER, OfficialResId TEXT, VersionCode TEXT, ItemType TEXT);
-- CustomGroup is read and written by the raw SQL of ResLibraryRepository only.
CREATE TABLE IF NOT EXISTS MyResLibraryItem (ItemId TEXT PRIMARY KEY, ItemName TEXT, ResId TEXT, UserId TEXT, Answer TEXT, Content TEXT, Mind TEXT, HoverTip TEXT, CreateTime TEXT, SynchVersion INTEGER, Ext1 TEXT, Ext2 TEXT, Ext3 TEXT, Ext4 TEXT, Ext5 TEXT, CustomGroup TEXT DEFAULT '');
CREATE TABLE IF NOT EXISTS WordViewLog (LogId TEXT PRIMARY KEY, UserWordId TEXT, Word TEXT, ViewResult INTEGER, CreateTime TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS UserWordMark (MarkId TEXT PRIMARY KEY, UserWordId TEXT, MarkType TEXT, Ext1 TEXT, Ext2 TEXT, SynchVersion INTEGER, CreateTime TEXT, UserId TEXT, NoteId TEXT);
CREATE TABLE IF NOT EXISTS DeleteObject (DeleteId TEXT PRIMARY KEY, DeleteType TEXT, DeleteKey TEXT, Extend TEXT, CreateTime TEXT, SynchVersion INTEGER);
-- The entries of the user's word books (AppHost.hif), kept by BookStatistics.
CREATE TABLE IF NOT EXISTS UserBookDict (BookDictId TEXT PRIMARY KEY, BookId TEXT, UserId TEXT, DictName TEXT, IsLearned INTEGER, LearnTime TEXT, UpdateTime TEXT);
-- my_learning_details is written by the raw SQL of AnswerChoices only.
CREATE TABLE IF NOT EXISTS my_learning_details (StartTime TEXT, EnterTime TEXT);
-- The user's progress on each word root (MdUserRoot), read by UserWordService.afn.
CREATE TABLE IF NOT EXISTS MdUserRoot (URID TEXT PRIMARY KEY, UserId TEXT, RootId TEXT, ReviewCount INTEGER, ViewCount INTEGER, UpdateTime TEXT, ReviewTime TEXT);
