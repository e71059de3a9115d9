/*
 * Names the fixed temporary file rs.tmp in StreamingAssets, unlike ResourceSqlite.Tmp's persistent
 * directory. The private constructor leaves Tmp, which builds a new instance on each access, as
 * the only entry.
 */
using LANNEZO.Core;
/// <summary>
/// Sqlite取得用
/// </summary>
public class ResourceTmpSqlite : AbstractVFResource
{
    private string _Name;

    private ResourceTmpSqlite(string name)
    {
        this._Name = name;
    }

    public static IVFResource Tmp
    {
        get { return new ResourceTmpSqlite("rs.tmp"); }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.StreamingAssets; }
    }

    protected override string Name
    {
        get { return _Name; }
    }
}
