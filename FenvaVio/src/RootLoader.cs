/*
 * The word roots of the resource DB's MdDictRoot table, for the word-root page: wx() reads them all,
 * in the table's order, with the progress fields left for UserWordService.afn to fill.
 */
using System.Collections.Generic;
using System.Linq;
using FenvaVio.Plug.Model.Local;

public sealed class RootLoader
{
    public List<MdDictRoot> wx()
    {
        using (DbSession db = AppHost.GetInstance().GetResourceDb())
        {
            return db.SqlQuery<MdDictRoot>("SELECT RootId, RootName, RootType, Describe, Details, CreateTime, Remark, Extend1, OriginId FROM MdDictRoot ORDER BY rowid").ToList();
        }
    }
}
