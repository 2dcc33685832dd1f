// Stand-in for the Chloe package (not served here): the SQLite flavour of the context.
using System.Data;
using System.Data.SQLite;
using Chloe.Infrastructure;

namespace Chloe.SQLite
{
    /// <summary>
    /// A context on SQLite. Take either a connection factory (Chloe's usual shape: the context
    /// asks it for one connection and keeps it) or a plain System.Data.SQLite connection string.
    /// All SQL is plain SQLite; DateTime is stored as text "yyyy-MM-dd HH:mm:ss.fff", bool as 0/1.
    /// </summary>
    public class SQLiteContext : DbContext
    {
        public SQLiteContext(IDbConnectionFactory factory)
            : base(factory)
        {
        }

        public SQLiteContext(string connectionString)
            : base(new ConnectionStringFactory(connectionString))
        {
        }

        sealed class ConnectionStringFactory : IDbConnectionFactory
        {
            readonly string connectionString;

            public ConnectionStringFactory(string connectionString)
            {
                this.connectionString = connectionString;
            }

            public IDbConnection CreateConnection()
            {
                return new SQLiteConnection(connectionString);
            }
        }
    }
}
