/*
 * Wraps a single settable list of doubt-part status DTOs.
 */
using System.Collections.Generic;

/// <summary>
/// ＳｔａｔｕｓＰｏｐｕｐのデータ転送用クラス
/// </summary>
public class StatusPopupDto
{
    public List<StatusPopupDoubtPartStatusDto> DoubtPartStatusList { get; set; }
}
