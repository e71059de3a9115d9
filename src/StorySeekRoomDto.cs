using System.Collections.Generic;

/// <summary>
/// ストーリーパズル部屋Dto
/// </summary>
public class StorySeekRoomDto
{
    /// <summary>
    /// HomeDtoList is left null here and must be assigned by the caller.
    /// </summary>
    public StorySeekRoomDto()
    {
    }

    /// <summary>
    /// HomeリストDto
    /// </summary>
    public IList<StorySeekHomeAngleDto> HomeDtoList { get; set; }

    /// <summary>
    /// ループするか
    /// </summary>
    public bool IsLoop { get; set; }

    /// <summary>
    /// 開始Index
    /// </summary>
    public int StartIndex { get; set; }
}
