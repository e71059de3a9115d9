/*
 * Turns the main season list response into a MainSeasonListDto and stores the server's last update
 * time in the session. GetResult walks the season_info array once and appends one value per season
 * to each of five lists, so the same index in every list describes the same season.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class MainSeasonListDao : AbstractVFHttpConnectDicDao<MainSeasonListDto>
{
	public MainSeasonListDao(Action<MainSeasonListDto> callback) : base(callback, null)
	{
	}

	protected override IVFCgi Cgi
	{
		get
		{
			return WebCgi.MainSeasonList;
		}
	}

    enum JsonKey
    {
        season_info,
        season_id,
        season_image_file_name,
        summary_image_file_name,
        movie_file_name,
        animation_color_code_name,
        central_positioning_season_id,
        last_update
    }

    protected override MainSeasonListDto GetResult(VFJsonDictionary result)
    {
        MainSeasonListDto dto = new MainSeasonListDto();

        dto.SeasonIdList = new List<int>();
        dto.SeasonImageFileNameList = new List<string>();
        dto.StoryLineImageFileNameList = new List<string>();
        dto.MovieFileNameList = new List<string>();
        dto.AnimationColorCodeNameList = new List<string>();

        VFJsonArray seasons = result.GetJsonArray(JsonKey.season_info);
        for (int count = 0; count < seasons.Count; count++)
        {
            VFJsonDictionary season = seasons.GetJsonDic(count);
            // Missing keys fall back to 0 or an empty string, so every list still gets one entry
            // per season and all lists stay the same length.
            dto.SeasonIdList.Add(season.GetInt(JsonKey.season_id, 0));
            dto.SeasonImageFileNameList.Add(season.GetString(JsonKey.season_image_file_name, string.Empty));
            dto.StoryLineImageFileNameList.Add(season.GetString(JsonKey.summary_image_file_name, string.Empty));
            dto.MovieFileNameList.Add(season.GetString(JsonKey.movie_file_name, string.Empty));
            dto.AnimationColorCodeNameList.Add(season.GetString(JsonKey.animation_color_code_name, string.Empty));
        }

        // The key is first read as a string. If it is absent or empty, the flag stays false and
        // the id stays 0; only a non-empty value is then read as an int.
        if (!string.IsNullOrEmpty(result.GetString(JsonKey.central_positioning_season_id,string.Empty))) {
            dto.CentralPositioningSeasonId = result.GetInt(JsonKey.central_positioning_season_id,0);
            dto.CentralPositioningFlag = true;
        }

        // Writes to shared session state as a side effect; a missing last_update stores 0.
        SessionManager.Download.LastUpdate = result.GetLong(JsonKey.last_update,0);     

        return dto;
    }
}
