// Stand-in for the Chloe package (not served here): the context that runs SQL for entities.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Chloe.Infrastructure;

namespace Chloe
{
    /// <summary>
    /// Runs queries and writes for entity classes. The context asks its factory for one connection
    /// the first time it needs one and keeps it open until Dispose (so "Data Source=:memory:"
    /// works too). Dispose closes it; a later call would make a new one. Not thread-safe.
    /// </summary>
    public abstract class DbContext : IDbContext
    {
        readonly IDbConnectionFactory factory;
        readonly ConditionalWeakTable<object, Dictionary<string, object>> tracked = new ConditionalWeakTable<object, Dictionary<string, object>>();
        IDbConnection connection;

        protected DbContext(IDbConnectionFactory factory)
        {
            if (factory == null) throw new ArgumentNullException("factory");
            this.factory = factory;
            Session = new RawSession(this);
        }

        public IDbSession Session { get; private set; }

        public virtual IQuery<T> Query<T>() => new Query<T>(this);

        /// <summary>Runs the SQL at once; columns fill same-named properties (any case), or T itself if simple.</summary>
        public virtual IEnumerable<T> SqlQuery<T>(string sql, params DbParam[] parameters)
        {
            var ps = FromDbParams(sql, parameters);
            if (Values.IsSimple(typeof(T)))
                return ReadAll(sql, ps, r => (T)Values.FromDb(RawValue(r, 0), typeof(T)));
            return ReadRows(typeof(T), sql, ps).Cast<T>().ToList();
        }

        public virtual T Insert<T>(T entity)
        {
            InsertOne(null, EntityMap.Get(typeof(T)), entity);
            return entity;
        }

        /// <summary>Inserts all rows in one transaction.</summary>
        public virtual void InsertRange<T>(List<T> entities)
        {
            if (entities == null || entities.Count == 0) return;
            var map = EntityMap.Get(typeof(T));
            using (var tx = Connection().BeginTransaction())
            {
                foreach (T entity in entities)
                    InsertOne(tx, map, entity);
                tx.Commit();
            }
        }

        /// <summary>Updates the row with the entity's key: every column, or only the changed ones if tracked.</summary>
        public virtual int Update<T>(T entity)
        {
            var map = EntityMap.Get(typeof(T));
            var key = map.RequireKey();
            Dictionary<string, object> before;
            tracked.TryGetValue(entity, out before);

            var b = new SqlBuilder();
            var sets = new List<string>();
            foreach (var p in map.Columns)
            {
                if (p == key) continue;
                object now = Values.ToDb(p.GetValue(entity));
                object old;
                if (before != null && before.TryGetValue(p.Name, out old) && Equals(old, now)) continue;
                sets.Add(EntityMap.Quote(p.Name) + " = " + b.Param(now));
            }
            if (sets.Count == 0) return 0;
            string sql = "UPDATE " + EntityMap.Quote(map.Table) + " SET " + string.Join(", ", sets)
                + " WHERE " + EntityMap.Quote(key.Name) + " = " + b.Param(key.GetValue(entity));
            int n = Execute(sql, b.Params);
            if (before != null) TrackEntity(entity);
            return n;
        }

        /// <summary>content must be r => new T { Col = value, ... }; values not reading r are computed in .NET.</summary>
        public virtual int Update<T>(Expression<Func<T, bool>> condition, Expression<Func<T, T>> content)
        {
            var init = content.Body as MemberInitExpression;
            if (init == null)
                throw new NotSupportedException("Update expects r => new T { Column = value, ... }.");
            var map = EntityMap.Get(typeof(T));
            var b = new SqlBuilder();
            var sets = new List<string>();
            foreach (MemberAssignment a in init.Bindings)
            {
                var p = map.Column(a.Member.Name);
                if (p == null) throw new NotSupportedException(a.Member.Name + " is not a mapped column of " + typeof(T).Name);
                sets.Add(EntityMap.Quote(p.Name) + " = " + b.Value(content, a.Expression));
            }
            if (sets.Count == 0) return 0;
            string sql = "UPDATE " + EntityMap.Quote(map.Table) + " SET " + string.Join(", ", sets) + b.Where(new[] { condition });
            return Execute(sql, b.Params);
        }

        public virtual int Delete<T>(T entity)
        {
            var map = EntityMap.Get(typeof(T));
            var b = new SqlBuilder();
            string sql = "DELETE FROM " + EntityMap.Quote(map.Table)
                + " WHERE " + EntityMap.Quote(map.RequireKey().Name) + " = " + b.Param(map.Key.GetValue(entity));
            return Execute(sql, b.Params);
        }

        public virtual int Delete<T>(Expression<Func<T, bool>> condition)
        {
            var b = new SqlBuilder();
            string sql = "DELETE FROM " + EntityMap.Quote(EntityMap.Get(typeof(T)).Table) + b.Where(new[] { condition });
            return Execute(sql, b.Params);
        }

        /// <summary>Remembers the entity's column values, so a later Update sends only what changed.</summary>
        public virtual void TrackEntity(object entity)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            var snapshot = EntityMap.Get(entity.GetType()).Columns.ToDictionary(p => p.Name, p => Values.ToDb(p.GetValue(entity)));
            tracked.Remove(entity);
            tracked.Add(entity, snapshot);
        }

        public virtual void Dispose()
        {
            if (connection != null)
                connection.Dispose();
            connection = null;
        }

        // ---- plumbing used by Query<T> and the session ----

        internal List<object> ReadRows(Type type, string sql, List<KeyValuePair<string, object>> ps)
        {
            var settable = EntityMap.Get(type).Settable;
            System.Reflection.PropertyInfo[] byColumn = null; // the property each result column fills, or null
            return ReadAll(sql, ps, r =>
            {
                if (byColumn == null)
                    byColumn = Enumerable.Range(0, r.FieldCount).Select(i => settable.FirstOrDefault(
                        x => string.Equals(x.Name, r.GetName(i), StringComparison.OrdinalIgnoreCase))).ToArray();
                object entity = Activator.CreateInstance(type);
                for (int i = 0; i < byColumn.Length; i++)
                {
                    if (byColumn[i] != null)
                        byColumn[i].SetValue(entity, Values.FromDb(RawValue(r, i), byColumn[i].PropertyType));
                }
                return entity;
            });
        }

        /// <summary>
        /// GetValue, except where System.Data.SQLite fails to convert a value to the column's
        /// declared type (say "2024/5/1 9:05" in a DATETIME column): then the stored value as is.
        /// </summary>
        static object RawValue(IDataReader r, int i)
        {
            try
            {
                return r.GetValue(i);
            }
            catch (Exception e) when (r is SQLiteDataReader && (e is FormatException || e is InvalidCastException))
            {
                var sr = (SQLiteDataReader)r;
                switch (sr.GetFieldAffinity(i))
                {
                    case TypeAffinity.Int64: return sr.GetInt64(i);
                    case TypeAffinity.Double: return sr.GetDouble(i);
                    case TypeAffinity.Text: return sr.GetString(i);
                    default: throw;
                }
            }
        }

        internal object Scalar(string sql, List<KeyValuePair<string, object>> ps)
        {
            using (var cmd = Command(sql, ps))
                return cmd.ExecuteScalar();
        }

        internal int Execute(string sql, List<KeyValuePair<string, object>> ps)
        {
            using (var cmd = Command(sql, ps))
                return cmd.ExecuteNonQuery();
        }

        // The command is left to the reader, which the caller disposes.
        internal IDataReader Reader(string sql, List<KeyValuePair<string, object>> ps) => Command(sql, ps).ExecuteReader();

        /// <summary>DbParam names get "@" unless they already carry a prefix or the SQL uses ":" or "$".</summary>
        internal static List<KeyValuePair<string, object>> FromDbParams(string sql, DbParam[] parameters)
        {
            var list = new List<KeyValuePair<string, object>>();
            foreach (var p in parameters ?? new DbParam[0])
            {
                if (p == null) continue;
                string name = p.Name ?? "";
                if (name.Length == 0 || "@:$".IndexOf(name[0]) < 0)
                    name = (sql.Contains(":" + name) ? ":" : sql.Contains("$" + name) ? "$" : "@") + name;
                list.Add(new KeyValuePair<string, object>(name, p.Value));
            }
            return list;
        }

        IDbConnection Connection()
        {
            if (connection == null)
                connection = factory.CreateConnection();
            if (connection.State != ConnectionState.Open)
                connection.Open();
            return connection;
        }

        IDbCommand Command(string sql, List<KeyValuePair<string, object>> ps, IDbTransaction tx = null)
        {
            var cmd = Connection().CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = tx;
            foreach (var kv in ps)
            {
                var p = cmd.CreateParameter();
                p.ParameterName = kv.Key;
                p.Value = Values.ToDb(kv.Value);
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        List<R> ReadAll<R>(string sql, List<KeyValuePair<string, object>> ps, Func<IDataReader, R> read)
        {
            var list = new List<R>();
            using (var cmd = Command(sql, ps))
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                    list.Add(read(r));
            }
            return list;
        }

        /// <summary>
        /// Inserts every mapped column. An integer key left at 0 is omitted so SQLite assigns it,
        /// and the new rowid is written back to the entity.
        /// </summary>
        void InsertOne(IDbTransaction tx, EntityMap map, object entity)
        {
            var key = map.Key;
            bool autoKey = key != null && IsInteger(key.PropertyType) && Convert.ToInt64(key.GetValue(entity) ?? 0L) == 0;
            var columns = map.Columns.Where(p => !(autoKey && p == key)).ToList();
            var b = new SqlBuilder();
            var values = columns.Select(p => b.Param(p.GetValue(entity))).ToList();
            string sql = "INSERT INTO " + EntityMap.Quote(map.Table)
                + " (" + string.Join(", ", columns.Select(p => EntityMap.Quote(p.Name))) + ") VALUES (" + string.Join(", ", values) + ")";
            using (var cmd = Command(sql, b.Params, tx))
                cmd.ExecuteNonQuery();
            if (autoKey)
            {
                using (var cmd = Command("SELECT last_insert_rowid()", new List<KeyValuePair<string, object>>(), tx))
                    key.SetValue(entity, Values.FromDb(cmd.ExecuteScalar(), key.PropertyType));
            }
        }

        static bool IsInteger(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t == typeof(int) || t == typeof(long) || t == typeof(short);
        }

        sealed class RawSession : IDbSession
        {
            readonly DbContext db;
            public RawSession(DbContext db) { this.db = db; }

            public int ExecuteNonQuery(string sql, params DbParam[] parameters) => db.Execute(sql, FromDbParams(sql, parameters));
            public object ExecuteScalar(string sql, params DbParam[] parameters) => db.Scalar(sql, FromDbParams(sql, parameters));
            public IDataReader ExecuteReader(string sql, params DbParam[] parameters) => db.Reader(sql, FromDbParams(sql, parameters));
        }
    }
}
