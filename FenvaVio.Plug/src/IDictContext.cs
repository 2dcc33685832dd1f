/*
 * Bundles three services behind settable properties: a roller controller, a word session and a
 * database session whose IDbSession gives the user database, a read-only user connection and the
 * word database.
 */
using FenvaVio.Plug.Model.Spirit4;

namespace FenvaVio.Plug
{
    public interface IDictContext
    {
        IRollerControler RollerControler { get; set; }

        IWordSession WordSession { get; set; }

        IDbSession DbSession { get; set; }

    }

    public interface IDbSession
    {
        System.Data.Common.DbConnection GetUserDbConnection();

        System.Data.Common.DbConnection GetUserDbConnectionOnlyRead();

        System.Data.Common.DbConnection GetWordDbConnection();
    }
}
