/// <summary>
/// ランキングのボーダー表示位置(scroll_view_position_type)
/// <para>Mine centres the list on the player's row; Top lays rows out from the top.</para>
/// </summary>
public enum BorderPositionType
{
	Mine = 1,
	Top,
}
