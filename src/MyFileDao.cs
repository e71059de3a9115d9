/*
 * Turns a my-file response into a list of thumbnail DTOs, one for each entry under
 * chara_file_list. It also sets the session's current my-file DTO to the entry whose id equals
 * myfile_id, or to a new empty DTO when none matches.
 */
using System.Collections.Generic;
using System;
using LANNEZO.Core;

public class MyFileDao : AbstractVFHttpConnectDicDao<List<MyFileThumbNailDto>>
{
    public MyFileDao(Action<List<MyFileThumbNailDto>> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi { get { return WebCgi.EventMyFileRequest; } }

    private enum JsonKey
    {
        myfile_id,
        myfile_name,
        chara_file_list,
        m_chara_file_id,
        thumbnail_file_name,
        file_title,
    }

    protected override List<MyFileThumbNailDto> GetResult(VFJsonDictionary result)
    {
        // An empty response returns null before the session is touched, so the previous current
        // DTO stays in place.
        if (result.Count == 0)
        {
            return null;
        }

        List<MyFileThumbNailDto> fileList = new List<MyFileThumbNailDto>();
        VFJsonDictionary charaFileListJson = result.GetJsonDic(JsonKey.chara_file_list);
        if (charaFileListJson != null) 
        {
            // Iterating SortedKeys makes the list order follow the dictionary's sorted keys.
            foreach (string key in charaFileListJson.SortedKeys)
            {
                fileList.Add(CreateOtokoFileThumbNailDto(charaFileListJson.GetJsonDic(key)));
            }
        }
        // Find takes the first match. A missing myfile_id defaults to 0, which matches any entry
        // whose m_chara_file_id was also missing.
        SessionManager.MyFile.CurrentMyFileThumbNailDto = fileList.Find(dto => dto.OtokoFileId == result.GetInt(JsonKey.myfile_id, 0));
        // After a non-empty response, the current DTO is never left null.
        if (SessionManager.MyFile.CurrentMyFileThumbNailDto == null)
        {
            SessionManager.MyFile.CurrentMyFileThumbNailDto = new MyFileThumbNailDto();
        }
        return fileList;
    }
    
    /// <summary>
    /// Missing fields fall back to 0 or an empty string, not null.
    /// </summary>
    private MyFileThumbNailDto CreateOtokoFileThumbNailDto(VFJsonDictionary json)
    {
        return new MyFileThumbNailDto
        {
            OtokoFileId = json.GetInt(JsonKey.m_chara_file_id, 0),
            FileTitle = json.GetString(JsonKey.file_title, string.Empty),
            ThumbNailFileName = json.GetString(JsonKey.thumbnail_file_name, string.Empty)
            
        };
    }
}
