-- The resource DB: the Res and Public tables, one per [Table] entity with its mapped columns.
CREATE TABLE IF NOT EXISTS WordDescribe (Word TEXT PRIMARY KEY, Describe TEXT, FullyContent TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS EnglishLib (topic_id INTEGER PRIMARY KEY, word TEXT, accent TEXT, mean_cn TEXT, freq INTEGER, word_length INTEGER);
CREATE TABLE IF NOT EXISTS UserWordDescript (DescId TEXT PRIMARY KEY, Word TEXT, Descript TEXT, CreateTime TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS CardTemplate (CardId TEXT PRIMARY KEY, Word TEXT, SourceUser TEXT, Template TEXT, SupportNum INTEGER, CreateTime TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS WordLibraryInfo (LibraryId TEXT PRIMARY KEY, LibraryName TEXT, Language TEXT, SourceUser TEXT, CreateTime TEXT, SynchVersion INTEGER, WordNum INTEGER, Descript TEXT, IsNew INTEGER, SpecialType INTEGER);
CREATE TABLE IF NOT EXISTS WordLibraryDetails (WordId TEXT PRIMARY KEY, Word TEXT, LibraryId TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS WordMind (MindId TEXT PRIMARY KEY, Word TEXT, SourceUser TEXT, Mind TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS ResLibrary (ResId TEXT PRIMARY KEY, ResName TEXT, Title TEXT, Sort INTEGER, IsEnable INTEGER, ResType TEXT, Remark TEXT, CreateTime TEXT, SynchVersion INTEGER);
CREATE TABLE IF NOT EXISTS ResLibraryItem (ItemId TEXT PRIMARY KEY, ItemName TEXT, ResId TEXT, Answer TEXT, Content TEXT, Mind TEXT, HoverTip TEXT, CreateTime TEXT, SynchVersion INTEGER, Ext1 TEXT, Ext2 TEXT, Ext3 TEXT, Ext4 TEXT, Ext5 TEXT);
-- The word roots (MdDictRoot's own columns; OriginId: 0 word, 1 article, 4 look-alike words), read by RootLoader.
CREATE TABLE IF NOT EXISTS MdDictRoot (RootId TEXT PRIMARY KEY, RootName TEXT, RootType INTEGER, Describe TEXT, Details TEXT, CreateTime TEXT, Remark TEXT, Extend1 TEXT, OriginId INTEGER);
