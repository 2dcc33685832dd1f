/*
 * Provides DES string encryption with uppercase hex output and its reverse, an uppercase hex
 * SHA-256 digest, a few file and image helpers, and lookups and inserts for resource-library rows.
 * Encrypt and DecryptIfNotEmpty both use the shared defaultKey, and both directions derive the DES
 * key and IV in the same way, so text only round-trips when the same key string is given to each
 * side. The FileHelper methods are independent of each other. Every ResLibraryRepository method
 * works through a DbSession that the caller supplies. The two adding methods first make sure a
 * MyResLibrary row exists for the item type, then insert items under that row's ResId.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Media.Imaging;
using Chloe;
using Ionic.Zip;

/// <summary>
/// DES加密解密、SHA256摘要等常用的方法
/// </summary>
public sealed class CryptoHelper
{

    /// <summary>
    /// Shared key string for Encrypt and DecryptIfNotEmpty; changing it makes previously encrypted
    /// text undecryptable through those two methods.
    /// </summary>
    static string defaultKey = "baff";

    /// <summary>
    /// DES加密字符串
    /// </summary>
    /// <param name="text">待加密字符串</param>
    /// <returns>返回十六进制</returns>
    public static string Encrypt(string text)
    {
        //默认密钥
        string sKey = defaultKey;
        // The result can be decrypted only with DecryptWithKey using this same key, which
        // DecryptIfNotEmpty does.
        return EncryptWithKey(text, sKey);
    }

    /// <summary>
    /// DES加密字符串
    /// </summary>
    /// <param name="text">待加密字符串</param>
    /// <param name="sKey">密码体系</param>
    /// <returns>返回十六进制</returns>
    public static string EncryptWithKey(string text, string sKey)
    {
        //声明一个DES加密服务提供程序
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        //需加密的字符串
        byte[] inputBytes = Encoding.UTF8.GetBytes(text);
        //获得key
        des.Key = Encoding.ASCII.GetBytes(Md5Helper.HexDigest(sKey).ToUpper().Substring(0, 8));
        //获得向量
        des.IV = Encoding.ASCII.GetBytes(Md5Helper.HexDigest(sKey).ToUpper().Substring(0, 8));
        //用于数据流的写
        MemoryStream ms = new MemoryStream();
        // The cipher uses the provider's default CBC mode and PKCS7 padding, so the output is
        // always a whole number of 8-byte blocks. For example, 5 UTF-8 bytes pad to 8 bytes, and 8
        // bytes pad to 16.
        CryptoStream cstream = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);

        //把待加密字节写入加密流对象
        cstream.Write(inputBytes, 0, inputBytes.Length);

        //把加密流对象中的数据写入内存流对象
        cstream.FlushFinalBlock();

        //把内存流对象的对象转换成字节数组，并循环转换为16进制格式的系列字符串
        StringBuilder strBuilder = new StringBuilder();
        // Each cipher byte becomes two uppercase hex digits, so one 8-byte block yields 16
        // characters; DecryptWithKey parses exactly this format back.
        foreach (byte b in ms.ToArray())
        {
            strBuilder.AppendFormat("{0:X2}", b);
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// 计算字符串的SHA256值
    /// </summary>
    /// <param name="text">需要计算的字符串</param>
    /// <returns>字符串的SHA256值(十六进制字符串)</returns>
    public static string ComputeSha256Hex(string text)
    {
        // A null text throws here, outside the try, so that error is not wrapped by the catch
        // below.
        byte[] inputBytes = Encoding.UTF8.GetBytes(text);

        try
        {
            // SHA-256 always gives 32 bytes, so the result is always 64 uppercase hex characters.
            System.Security.Cryptography.SHA256 sha256 = new System.Security.Cryptography.SHA256CryptoServiceProvider();
            byte[] hashValue = sha256.ComputeHash(inputBytes);
            StringBuilder hexBuilder = new StringBuilder();
            for (int i = 0; i < hashValue.Length; i++)
            {
                hexBuilder.Append(hashValue[i].ToString("X2"));
            }
            return hexBuilder.ToString();
        }
        catch (Exception ex)
        {

            // The original exception is not kept as InnerException; only its message is appended.
            throw new Exception("SHA256加密文件失败！" + ex.Message);
        }
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="text">待解密的字符串</param>
    /// <returns>解密后的字符串，为空时返回空字符串</returns>
    public static string DecryptIfNotEmpty(string text)
    {
        // Null or empty input short-circuits to an empty string, because decrypting an empty
        // cipher buffer would fail on padding.
        return string.IsNullOrEmpty(text) ? string.Empty : DecryptWithKey(text, defaultKey);
    }
    /// <summary>
    /// DES解密字符串
    /// </summary>
    /// <param name="text">待解密的字符串</param>
    /// <param name="sKey">密钥</param>
    /// <returns>返回解密后的字符串 </returns>
    public static string DecryptWithKey(string text, string sKey)
    {
        //声明一个DES加密服务提供程序
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        // Integer division drops a trailing odd character, and each pair must be valid hex or
        // Convert.ToInt32 throws a FormatException.
        int length = text.Length / 2;
        byte[] inputBytes = new byte[length];
        for (int i = 0; i < length; i++)
        {
            int value = Convert.ToInt32(text.Substring(i * 2, 2), 16);
            inputBytes[i] = (byte)value;
        }
        //获得key
        des.Key = Encoding.ASCII.GetBytes(Md5Helper.HexDigest(sKey).ToUpper().Substring(0, 8));
        //获得向量
        des.IV = Encoding.ASCII.GetBytes(Md5Helper.HexDigest(sKey).ToUpper().Substring(0, 8));
        //用于数据流的写
        MemoryStream ms = new MemoryStream();
        CryptoStream cstream = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
        //把待解密字节写入解密流对象
        cstream.Write(inputBytes, 0, inputBytes.Length);
        //把解密流对象中的数据写入内存流对象
        cstream.FlushFinalBlock();
        // The decrypted bytes are read as UTF-8, matching the encoding used by EncryptWithKey.
        return Encoding.UTF8.GetString(ms.ToArray());
    }
}

/// <summary>
/// 文件辅助类
/// </summary>
public sealed class FileHelper
{
    /// <summary>
    /// 检查文件是否有效，文件过小则删除
    /// </summary>
    /// <param name="path"></param>
    public static bool DeleteSmallFile(string path)
    {
        // Returns true only for an existing file over 500 bytes. A missing file returns false, and
        // an existing file of 500 bytes or less is deleted and also returns false.
        bool exists = File.Exists(path);
        if (exists)
        {
            FileInfo info = new FileInfo(path);
            if (info.Length > 500)
            {
                return true;
            }
            else
            {
                // A failed delete is ignored, so false does not guarantee the small file is gone.
                try
                {
                    File.Delete(path);
                }
                catch
                {
                }
                return false;
            }

        }
        else
        {
            return false;
        }
    }
    public static string EnsureDirectory(string folderName)
    {
        string currentDir = Directory.GetCurrentDirectory();
        // Builds the path from the process's current directory with a backslash separator, so the
        // result moves with the working directory. An existing folder is reused.
        if (!Directory.Exists(currentDir + "\\" + folderName))
        {
            Directory.CreateDirectory(currentDir + "\\" + folderName);
        }
        string fullPath = currentDir + "\\" + folderName;
        return fullPath;
    }

    public static System.Windows.Media.ImageSource LoadBitmapImage(string path)
    {
        BitmapImage image = new BitmapImage();
        if (File.Exists(path))
        {
            image.BeginInit();
            // OnLoad reads the whole image during EndInit, which is what allows the stream to be
            // disposed in the finally block.
            image.CacheOption = BitmapCacheOption.OnLoad;
            var stream = new MemoryStream(File.ReadAllBytes(path));
            try
            {
                image.StreamSource = stream;
                image.EndInit();
                // Freezing makes the image read-only and usable from threads other than the one
                // that created it.
                image.Freeze();
            }
            finally
            {
                stream.Dispose();
            }
        }
        // When the file is missing, the returned BitmapImage was never initialized.
        return image;
    }
    /// <summary>
    /// 解压缩文件
    /// </summary>
    /// <param name="filePath">解压缩目标文件完整的文件名</param>
    /// <param name="unZipDir">解压到的文件夹</param>
    /// <returns>是否解压成功</returns>
    public static bool ExtractZipFile(string filePath, string unZipDir)
    {
        // Returns false without throwing when the archive is missing, cannot be opened, or fails
        // to extract.
        bool missing = !File.Exists(filePath);
        if (missing)
        {
            return false;
        }
        ZipFile zip = null;
        try
        {
            zip = new ZipFile(filePath);
        }
        catch
        {
            return false;
        }
        try
        {
            // A null or empty unZipDir resolves to the current directory. The trailing separator
            // ensures the prefix check below matches only paths inside this folder and not a
            // sibling folder with a longer name.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(unZipDir) ? "." : unZipDir);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            foreach (ZipEntry entry in zip)
            {
                // If any entry's resolved path falls outside baseDir, nothing is extracted at all.
                // For example, an entry named ..\a.txt resolves to the parent folder, fails
                // StartsWith, and the method returns false.
                string targetPath = Path.GetFullPath(Path.Combine(baseDir, entry.FileName));
                if (!targetPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                {
                    zip.Dispose();
                    return false;
                }
            }
            // Files that already exist in the target folder are replaced without prompting.
            zip.ExtractAll(unZipDir, ExtractExistingFileAction.OverwriteSilently);

        }
        catch (Exception)
        {
            zip.Dispose();
            return false;
        }
        zip.Dispose();
        // After a successful extraction the archive file itself is removed; a failed delete still
        // reports success.
        try
        {
            File.Delete(filePath);
        }
        catch
        {
        }
        return true;
    }
}

/// <summary>
/// 资源库辅助类
/// </summary>
public sealed class ResLibraryRepository
{
    /// <summary>
    /// 增加一个资源库项目,如果根节点没有创建，那么就创建根节点,如果资源库对应的项目已存在则返回项目，不存在则创建项目
    /// </summary>
    public FenvaVio.Plug.Model.Spirit4.MyResLibraryItem GetOrCreateResLibraryItem(DbSession session, string itemName, string noteId, string itemType)
    {
        // noteBook is only read when a library must be created, so a matching MyNoteBook row must
        // exist in that case.
        var noteBook = session.Query<FenvaVio.Plug.Model.Spirit4.MyNoteBook>().Where(x => x.NoteId == noteId).FirstOrDefault();
        // The library is matched by item type alone, not by noteId; when several match, the one
        // with the lowest Sort is used.
        var library = session.Query<FenvaVio.Plug.Model.Spirit4.MyResLibrary>().Where(x => x.ItemType == itemType).OrderBy(x => x.Sort).FirstOrDefault();
        if (library == null)
        {
            library = new FenvaVio.Plug.Model.Spirit4.MyResLibrary();
            library.CreateTime = DateTime.Now;
            library.IsEnable = true;
            library.Remark = "";
            // A new library's ResId is noteId followed by itemType, and all items inserted below
            // are linked to it.
            library.ResId = noteId + itemType;
            library.ResName = noteBook.NoteName + "_" + FenvaVio.Plug.Model.Spirit4.MyResLibrary.GetItemTypeName(itemType);
            library.ResType = "TreeNodeItem";
            library.Sort = 1;
            library.SynchVersion = SyncClock.ady(true);
            library.Title = noteBook.NoteName;
            library.ItemType = itemType;
            session.Insert(library);
        }
        //查找资源库的单词记忆，如果这个单词已经添加了那么资源库就不用再添加该单词
        var existingItem = session.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>("select * from MyResLibraryItem where ItemName=@ItemName and ResId=@ResId", new DbParam("ItemName", itemName), new DbParam("ResId", library.ResId)).FirstOrDefault();
        // An item with the same name under the same ResId is returned as is, so repeated calls do
        // not insert duplicates.
        if (existingItem != null)
        {
            return existingItem;
        }


        FenvaVio.Plug.Model.Spirit4.MyResLibraryItem msSubResItem = new FenvaVio.Plug.Model.Spirit4.MyResLibraryItem();
        msSubResItem.Answer = "";
        msSubResItem.Content = "";
        msSubResItem.CreateTime = DateTime.Now;
        msSubResItem.HoverTip = "";
        msSubResItem.ItemId = Guid.NewGuid().ToString();
        msSubResItem.ItemName = itemName;
        msSubResItem.Mind = "";
        msSubResItem.ResId = library.ResId;
        // New items start with SynchVersion -1, unlike the library row, which takes its version
        // from SyncClock.ady.
        msSubResItem.SynchVersion = -1;
        msSubResItem.UserId = AppHost.hhv().hid().userId;
        session.Insert(msSubResItem);
        return msSubResItem;
    }



    /// <summary>
    /// 添加单词列表到单词库
    /// </summary>
    public void AddResLibraryItems(DbSession session, List<string> itemNames, string noteId, string itemType)
    {
        var noteBook = session.Query<FenvaVio.Plug.Model.Spirit4.MyNoteBook>().Where(x => x.NoteId == noteId).FirstOrDefault();
        // This uses the same lookup and creation rules as GetOrCreateResLibraryItem, but it loads
        // the existing items only once, for the whole list.
        var library = session.Query<FenvaVio.Plug.Model.Spirit4.MyResLibrary>().Where(x => x.ItemType == itemType).OrderBy(x => x.Sort).FirstOrDefault();
        string sql = "select * from MyResLibraryItem where ResId=@ResId";
        // When no library exists yet, this query runs with a null ResId.
        List<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem> existingItems = session.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>(sql, new DbParam("ResId", library?.ResId)).ToList();
        foreach (var itemName in itemNames)
        {
            // existingItems is not updated after inserts, so a name repeated in itemNames is
            // inserted once per occurrence.
            if (existingItems.Where(x => x.ItemName == itemName).FirstOrDefault() == null)
            {
                // The library is created lazily, only when the first missing name is found; if
                // every name already exists, nothing is inserted.
                if (library == null)
                {
                    library = new FenvaVio.Plug.Model.Spirit4.MyResLibrary();
                    library.CreateTime = DateTime.Now;
                    library.IsEnable = true;
                    library.Remark = "";
                    library.ResId = noteId + itemType;
                    library.ResName = noteBook.NoteName + "_" + FenvaVio.Plug.Model.Spirit4.MyResLibrary.GetItemTypeName(itemType);
                    library.ResType = "TreeNodeItem";
                    library.Sort = 1;
                    library.SynchVersion = SyncClock.ady(true);
                    library.Title = noteBook.NoteName;
                    library.ItemType = itemType;
                    session.Insert(library);
                }
                FenvaVio.Plug.Model.Spirit4.MyResLibraryItem newItem = new FenvaVio.Plug.Model.Spirit4.MyResLibraryItem();
                newItem.Answer = string.Empty;
                newItem.Content = string.Empty;
                newItem.CreateTime = DateTime.Now;
                newItem.HoverTip = string.Empty;
                newItem.ItemId = Guid.NewGuid().ToString();
                newItem.ItemName = itemName;
                newItem.Mind = string.Empty;
                newItem.ResId = library.ResId;
                newItem.SynchVersion = -1;
                newItem.UserId = AppHost.hhv().hid().userId;
                session.Insert(newItem);
            }
        }
    }
    /// <summary>
    /// 获取一个资源库项目，如果不存在，那么返回空
    /// </summary>
    public FenvaVio.Plug.Model.Spirit4.MyResLibraryItem GetItemById(DbSession session, string itemId)
    {
        // Returns null when no row has this ItemId.
        var item = session.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>("select * from MyResLibraryItem where ItemId=@ItemId", new DbParam("ItemId", itemId)).FirstOrDefault();
        return item;
    }

    /// <summary>
    /// 获取一个资源库项目，如果不存在，那么返回空
    /// </summary>
    public FenvaVio.Plug.Model.Spirit4.MyResLibraryItem GetItemByKey(DbSession session, string itemName)
    {
        // Matches by name across all libraries, so when several libraries hold the same name, an
        // arbitrary one of them is returned.
        var item = session.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>("select * from MyResLibraryItem where ItemName=@ItemName", new DbParam("ItemName", itemName)).FirstOrDefault();
        return item;
    }
    /// <summary>
    /// 获取一个资源库项目，如果不存在，那么返回空
    /// </summary>
    public FenvaVio.Plug.Model.Spirit4.MyResLibraryItem GetItemByIdAndFilter(DbSession session, string itemName, string resId)
    {
        string sql = "select * from MyResLibraryItem where ItemName=@ItemName";
        List<DbParam> queryParams = new List<DbParam>();
        queryParams.Add(new DbParam("ItemName", itemName));
        // The ResId filter is optional: with a null or empty resId the search spans every library.
        if (!string.IsNullOrEmpty(resId))
        {
            sql = sql + " and ResId=@ResId";
            queryParams.Add(new DbParam("ResId", resId));
        }
        // Only rows with an empty CustomGroup are returned, whether or not resId was given.
        sql += " and CustomGroup=''";
        var item = session.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>(sql, queryParams.ToArray()).FirstOrDefault();
        return item;
    }
    /// <summary>
    /// 根据分组获取明细资源数据
    /// </summary>
    public List<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem> ListItemsById(DbSession session, string resId)
    {
        // Rows with any non-empty CustomGroup are left out; ListItemsByIdAndType returns those.
        var items = session.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>("select * from MyResLibraryItem where  ResId=@ResId and CustomGroup='' ", new DbParam("ResId", resId)).ToList();
        return items;
    }
    /// <summary>
    /// 根据分组获取明细资源数据
    /// </summary>
    public List<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem> ListItemsByIdAndType(DbSession session, string resId, string customGroup)
    {
        // Rows whose group is '6' are always excluded, so passing "6" as customGroup returns an
        // empty list.
        string sql = "select * from MyResLibraryItem where CustomGroup=@CustomGroup and customGroup<>'6' and ResId=@ResId";
        DbParam[] queryParams = new DbParam[] { new DbParam("ResId", resId), new DbParam("CustomGroup", customGroup) };
        var items = session.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>(sql, queryParams).ToList();
        return items;
    }

    /// <summary>
    /// 使用ResId获取一个资源库项目，如果不存在，那么返回空
    /// </summary>
    public FenvaVio.Plug.Model.Spirit4.MyResLibraryItem GetItemByRef(DbSession session, string resId)
    {
        // There is no ORDER BY, so when a library has several items, which one is returned is not
        // fixed.
        var item = session.SqlQuery<FenvaVio.Plug.Model.Spirit4.MyResLibraryItem>("select * from MyResLibraryItem where ResId=@ResId", new DbParam("ResId", resId)).FirstOrDefault();
        return item;
    }
}
