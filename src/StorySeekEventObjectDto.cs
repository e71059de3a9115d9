using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 拡大画面オブジェクトのイベント用Dto
/// </summary>
public class StorySeekEventForwardObjectDto : IStorySeekEventObjectDto
{
    /// <summary>
    /// 拡大画面オブジェクトID
    /// </summary>
    public int mForwardObjectId { get; set; }

    /// <summary>
    /// 拡大画面Group番号
    /// </summary>
    public int ForwardGroupId { get; set; }

    /// <summary>
    /// オブジェクト種類
    /// </summary>
    public StorySeekEvent.ObjectType ObjectType { get; set; }

    /// <summary>
    /// オブジェクトの画像ファイル名
    /// </summary>
    public string TextureName { get; set; }

    /// <summary>
    /// 証拠ID
    /// </summary>
    public int EvidenceId { get; set; }

    /// <summary>
    /// オブジェクト名
    /// </summary>
    public string ObjectName { get; set; }
    
    /// <summary>
    /// オブジェクトの深度
    /// </summary>
    public int Depth { get; set; }

    /// <summary>
    /// X座標
    /// </summary>
    public float PositionX { get; set; }

    /// <summary>
    /// Y座標
    /// </summary>
    public float PositionY { get; set; }

    /// <summary>
    /// オブジェクトの回転角度
    /// </summary>
    public float Rotation { get; set; }

    /// <summary>
    /// 取ったアイテムかどうか
    /// </summary>
    public bool IsTakeOut { get; set; }

    /// <summary>
    /// コメントリスト
    /// </summary>
    public List<StorySeekEventMessageDto> MessageDtoList { get; set; }
}


/// <summary>
/// 通常画面オブジェクトのイベント用Dto
/// </summary>
public class StorySeekEventHomeObjectDto : IStorySeekEventObjectDto
{
    /// <summary>
    /// 通常画面背景オブジェクトID
    /// </summary>
    public int mHomeObjectId { get; set; }

    /// <summary>
    /// 表示位置
    /// </summary>
    public int DisplayPosition { get; set; }

    /// <summary>
    /// オブジェクト種類
    /// </summary>
    public StorySeekEvent.ObjectType ObjectType { get; set; }

    /// <summary>
    /// オブジェクトの画像ファイル名
    /// </summary>
    public string TextureName { get; set; }

    /// <summary>
    /// 証拠ID
    /// </summary>
    public int EvidenceId { get; set; }

    /// <summary>
    /// オブジェクト名
    /// </summary>
    public string ObjectName { get; set; }

    /// <summary>
    /// オブジェクトの深度
    /// </summary>
    public int Depth { get; set; }

    /// <summary>
    /// X座標
    /// </summary>
    public float PositionX { get; set; }

    /// <summary>
    /// Y座標
    /// </summary>
    public float PositionY { get; set; }

    /// <summary>
    /// オブジェクトの回転角度
    /// </summary>
    public float Rotation { get; set; }

    /// <summary>
    /// 取ったアイテムかどうか
    /// </summary>
    public bool IsTakeOut { get; set; }

    /// <summary>
    /// 拡大画面Group番号
    /// </summary>
    public int ForwardGroupId { get; set; }

    /// <summary>
    /// コメントリスト
    /// </summary>
    public List<StorySeekEventMessageDto> MessageDtoList { get; set; }
}

/// <summary>
/// オブジェクトに登録されたコメントイベント用Dto
/// </summary>
public class StorySeekEventMessageDto
{
    /// <summary>
    /// 通常画面背景オブジェクトID
    /// </summary>
    public int mObjectId { get; set; }

    /// <summary>
    /// コメント本文
    /// </summary>
    public string Body { get; set; }

    /// <summary>
    /// ソート用番号
    /// </summary>
    public int SortNumber { get; set; }

    /// <summary>
    /// キャラ名
    /// </summary>
    public string CharaName { get; set; }

    /// <summary>
    /// LWFファイル名
    /// </summary>
    public string LwfFileName { get; set; }
}

/// <summary>
/// 探す画面イベント用Dto
/// </summary>
public class StorySeekEventRoomInfoDto
{
    /// <summary>
    /// 開始位置
    /// </summary>
    public int StartPosition { get; set; }

    /// <summary>
    /// 最後の画面でループを行なうかどうか
    /// </summary>
    public bool IsLoop { get; set; }
}
