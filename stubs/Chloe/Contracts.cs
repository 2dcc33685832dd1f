// Stand-in for the Chloe package (not served here): the public interfaces and DbParam.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;

namespace Chloe.Infrastructure
{
    /// <summary>Makes connections for a context; it should return a new connection on each call.</summary>
    public interface IDbConnectionFactory
    {
        IDbConnection CreateConnection();
    }
}

namespace Chloe
{
    /// <summary>A named SQL parameter. The name may be given with or without its "@" prefix.</summary>
    public class DbParam
    {
        public DbParam(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public interface IDbContext : IDisposable
    {
        IDbSession Session { get; }
        IQuery<T> Query<T>();
        IEnumerable<T> SqlQuery<T>(string sql, params DbParam[] parameters);
        T Insert<T>(T entity);
        void InsertRange<T>(List<T> entities);
        int Update<T>(T entity);
        int Update<T>(Expression<Func<T, bool>> condition, Expression<Func<T, T>> content);
        int Delete<T>(T entity);
        int Delete<T>(Expression<Func<T, bool>> condition);
        void TrackEntity(object entity);
    }

    /// <summary>Raw SQL against the context's connection.</summary>
    public interface IDbSession
    {
        int ExecuteNonQuery(string sql, params DbParam[] parameters);
        object ExecuteScalar(string sql, params DbParam[] parameters);
        /// <summary>The caller must dispose the reader; that also closes the connection it opened.</summary>
        IDataReader ExecuteReader(string sql, params DbParam[] parameters);
    }

    /// <summary>
    /// A lazy query over one table. Nothing runs until ToList, FirstOrDefault, Count, Max or Sum.
    /// After Select only Take and the terminal calls are allowed.
    /// </summary>
    public interface IQuery<T>
    {
        IQuery<T> Where(Expression<Func<T, bool>> predicate);
        IOrderedQuery<T> OrderBy<TKey>(Expression<Func<T, TKey>> keySelector);
        IOrderedQuery<T> OrderByDesc<TKey>(Expression<Func<T, TKey>> keySelector);
        IQuery<TResult> Select<TResult>(Expression<Func<T, TResult>> selector);
        IQuery<T> Take(int count);
        T FirstOrDefault();
        List<T> ToList();
        int Count();
        TResult Max<TResult>(Expression<Func<T, TResult>> selector);
        int? Sum(Expression<Func<T, int?>> selector);
    }

    /// <summary>A query with a sort order; further OrderBy calls add later sort keys.</summary>
    public interface IOrderedQuery<T> : IQuery<T>
    {
    }
}
