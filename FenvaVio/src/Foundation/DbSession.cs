/*
 * The program's two SQLite databases. AppPaths holds their paths (from App.config, relative to the
 * program's folder); ConnectionFactory opens one of them and, when its file is missing, creates it
 * from the shipped schema; DbSession is the ORM context over one such connection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Chloe;
using Chloe.Infrastructure;

/// <summary>
/// An ORM context over SQLite whose connections come from the factory it is given, so one class
/// serves either database.
/// </summary>
public sealed class DbSession : Chloe.SQLite.SQLiteContext
{
    public DbSession(IDbConnectionFactory factory) : base(factory)
    {
    }

    /// <summary>Deletes the rows of table whose column is one of values.</summary>
    public int DeleteWhereIn(string table, string column, List<string> values)
    {
        // An empty list deletes nothing, and no statement is sent.
        if (values.Count == 0)
        {
            return 0;
        }
        // Each value gets its own parameter: values ["a", "b"] give "IN (@p0,@p1)" with p0 = "a"
        // and p1 = "b", so the values are bound rather than written into the SQL text.
        var names = values.Select((v, i) => "@p" + i).ToList();
        var ps = values.Select((v, i) => new DbParam("p" + i, v)).ToArray();
        return Session.ExecuteNonQuery("DELETE FROM " + table + " WHERE " + column + " IN (" + string.Join(",", names) + ")", ps);
    }

    public int ahx(string table, string column, List<string> values) { return DeleteWhereIn(table, column, values); }
}

public static class AppPaths
{
    /// <summary>
    /// Both paths are worked out once, when the class is first used; an App.config setting wins
    /// over the default under spirit4.
    /// </summary>
    public static string UserDbPath = Resolve(ConfigurationManager.AppSettings["UserDb"] ?? "spirit4\\user.db");

    public static string ResDbPath = Resolve(ConfigurationManager.AppSettings["ResDb"] ?? "spirit4\\res.db");

    private static string Resolve(string path)
    {
        // Backslashes become the platform's separator before the path is joined to the program
        // folder.
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.Replace('\\', Path.DirectorySeparatorChar));
    }

    public static ConnectionFactory auc() { return ConnectionFactory.CreateConnection(); }
}

public sealed class ConnectionFactory : IDbConnectionFactory
{
    /// <summary>
    /// The lock is static, so factories for both databases share it and only one schema creation
    /// runs at a time.
    /// </summary>
    private static readonly object schemaLock = new object();
    private readonly string path;
    private readonly string schema;

    private ConnectionFactory(string path, string schema)
    {
        this.path = path;
        this.schema = schema;
    }

    /// <summary>The user DB.</summary>
    public static ConnectionFactory CreateConnection() { return new ConnectionFactory(AppPaths.UserDbPath, "UserDb.sql"); }

    public static ConnectionFactory auc() { return CreateConnection(); }

    /// <summary>The resource DB.</summary>
    public static ConnectionFactory CreateResConnection() { return new ConnectionFactory(AppPaths.ResDbPath, "ResDb.sql"); }

    IDbConnection IDbConnectionFactory.CreateConnection()
    {
        lock (schemaLock)
        {
            // The file check sits inside the lock, so only the first caller creates the file and
            // runs the schema; later callers find the file already there.
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Opening the connection creates the empty SQLite file; then the embedded schema
                // script is read whole and run through one command.
                using (var conn = Open())
                using (var cmd = conn.CreateCommand())
                using (var reader = new StreamReader(typeof(ConnectionFactory).Assembly.GetManifestResourceStream(schema)))
                {
                    cmd.CommandText = reader.ReadToEnd();
                    cmd.ExecuteNonQuery();
                }
            }
        }
        // Each call returns a new open connection, which the caller then owns.
        return Open();
    }

    private SQLiteConnection Open()
    {
        var conn = new SQLiteConnection("Data Source=" + path);
        conn.Open();
        return conn;
    }
}
