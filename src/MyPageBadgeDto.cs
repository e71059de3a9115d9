/*
 * Holds one my-page badge's id, position, file path and type as settable properties.
 */
using LANNEZO.Core;

/// <summary>
/// マイページ新着情報バッジ
/// </summary>
public class MyPageBadgeDto
{
	public int BadgeId
	{
		get;
		set;
	}

    public VFPosition BadgePosition
	{
		get;
		set;
	}
	
	public string BadgeFilePath
	{
		get;
		set;
	}
	
	public BadgeType BadgeType
	{
        get;
        set;
    }
}
