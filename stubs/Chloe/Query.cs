// Stand-in for the Chloe package (not served here): the lazy, immutable IQuery implementation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Chloe
{
    internal sealed class Query<T> : IOrderedQuery<T>
    {
        readonly DbContext db;
        readonly Type source;                            // the entity class the rows come from
        readonly LambdaExpression[] conditions;         // ANDed
        readonly Tuple<LambdaExpression, bool>[] orders; // key, descending
        readonly int? take;
        readonly Func<object, T> project;               // null: the rows are the T themselves

        public Query(DbContext db)
            : this(db, typeof(T), new LambdaExpression[0], new Tuple<LambdaExpression, bool>[0], null, null)
        {
        }

        internal Query(DbContext db, Type source, LambdaExpression[] conditions,
            Tuple<LambdaExpression, bool>[] orders, int? take, Func<object, T> project)
        {
            this.db = db;
            this.source = source;
            this.conditions = conditions;
            this.orders = orders;
            this.take = take;
            this.project = project;
        }

        EntityMap Map => EntityMap.Get(source);

        public IQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            RequireRows("Where");
            var more = conditions.Concat(new LambdaExpression[] { predicate }).ToArray();
            return new Query<T>(db, source, more, orders, take, project);
        }

        public IOrderedQuery<T> OrderBy<TKey>(Expression<Func<T, TKey>> keySelector) => AddOrder(keySelector, false);
        public IOrderedQuery<T> OrderByDesc<TKey>(Expression<Func<T, TKey>> keySelector) => AddOrder(keySelector, true);

        IOrderedQuery<T> AddOrder(LambdaExpression key, bool descending)
        {
            RequireRows("OrderBy");
            var more = orders.Concat(new[] { Tuple.Create(key, descending) }).ToArray();
            return new Query<T>(db, source, conditions, more, take, project);
        }

        /// <summary>Projects in .NET after the rows are read; the SQL still reads whole rows.</summary>
        public IQuery<TResult> Select<TResult>(Expression<Func<T, TResult>> selector)
        {
            Func<T, TResult> f = selector.Compile();
            Func<object, T> before = project;
            Func<object, TResult> after = before == null ? (Func<object, TResult>)(o => f((T)o)) : o => f(before(o));
            return new Query<TResult>(db, source, conditions, orders, take, after);
        }

        public IQuery<T> Take(int count)
        {
            int n = take.HasValue ? Math.Min(take.Value, count) : count;
            return new Query<T>(db, source, conditions, orders, n, project);
        }

        public T FirstOrDefault() => Take(1).ToList().FirstOrDefault();

        public List<T> ToList()
        {
            var b = new SqlBuilder();
            // "+col" is the same value without the declared column type, so System.Data.SQLite
            // hands back what is stored (e.g. the text of a DATETIME column) for us to convert.
            string columns = string.Join(", ", Map.Columns.Select(p => "+" + EntityMap.Quote(p.Name) + " AS " + EntityMap.Quote(p.Name)));
            var rows = db.ReadRows(source, Select(b, columns), b.Params);
            return rows.Select(r => project == null ? (T)r : project(r)).ToList();
        }

        public int Count() => Convert.ToInt32(Aggregate("COUNT(*)", new SqlBuilder()));

        public TResult Max<TResult>(Expression<Func<T, TResult>> selector)
        {
            RequireRows("Max");
            var b = new SqlBuilder();
            return (TResult)Values.FromDb(Aggregate("MAX(" + b.Value(selector) + ")", b), typeof(TResult));
        }

        public int? Sum(Expression<Func<T, int?>> selector)
        {
            RequireRows("Sum");
            var b = new SqlBuilder();
            return (int?)Values.FromDb(Aggregate("SUM(" + b.Value(selector) + ")", b), typeof(int?));
        }

        /// <summary>SELECT columns FROM table WHERE ... ORDER BY ... LIMIT ...</summary>
        string Select(SqlBuilder b, string columns)
        {
            string sql = "SELECT " + columns + " FROM " + EntityMap.Quote(Map.Table) + b.Where(conditions);
            if (orders.Length > 0)
                sql += " ORDER BY " + string.Join(", ", orders.Select(o => b.Value(o.Item1) + (o.Item2 ? " DESC" : " ASC")));
            if (take.HasValue)
                sql += " LIMIT " + take.Value;
            return sql;
        }

        object Aggregate(string function, SqlBuilder b)
        {
            // With Take the aggregate runs over the limited rows, so it wraps them as a subquery.
            string sql = take.HasValue
                ? "SELECT " + function + " FROM (" + Select(b, "*") + ")"
                : "SELECT " + function + " FROM " + EntityMap.Quote(Map.Table) + b.Where(conditions);
            return db.Scalar(sql, b.Params);
        }

        void RequireRows(string method)
        {
            if (project != null)
                throw new NotSupportedException("The Chloe stand-in does not support " + method + " after Select.");
        }
    }
}
