using System.Collections.Generic;

/// <summary>
/// Forecast and result ids are drawn side by side by index; the two lists may differ in length.
/// </summary>
public class ForecastResultDto
{
    /// <summary> 予想成功:true </summary>
    public bool IsSuccess { get; set; }

    /// <summary> ユーザの投票項目:charaId </summary>
    public IList<int> UserForecast { get; set; }

    /// <summary> 結果:charaId  </summary>
    public IList<int> Result { get; set; }

    /// <summary> パーフェクト率 </summary>
    public int PerfectRate { get; set; }

    /// <summary> 1/○の○ </summary>
    public int PerfectUserCount { get; set; }
}
