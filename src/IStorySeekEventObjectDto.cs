using System.Collections.Generic;

/// <summary>
/// 調査パート用のオブジェクトインターフェイス
/// </summary>
public interface IStorySeekEventObjectDto
{
    /// <summary>
    /// 使用する画像アセットバンドル名
    /// </summary>
    string TextureName { get; set; }

    /// <summary>
    /// オブジェクトの種類
    /// </summary>
    StorySeekEvent.ObjectType ObjectType { get; set; }

    /// <summary>
    /// 証拠ID
    /// </summary>
    int EvidenceId { get; set; }

    /// <summary>
    /// オブジェクト識別ネーム
    /// </summary>
    string ObjectName { get; set; }

    /// <summary>
    /// 重なり順
    /// </summary>
    int Depth { get; set; }

    /// <summary>
    /// 座標X
    /// </summary>
    float PositionX { get; set; }

    /// <summary>
    /// 座標Y
    /// </summary>
    float PositionY { get; set; }

    /// <summary>
    /// 回転
    /// </summary>
    float Rotation { get; set; }

    /// <summary>
    /// 拡大や移動といった演出が終わってオブジェクトが保持状態になっているか
    /// </summary>
    bool IsTakeOut { get; set; }

    /// <summary>
    /// メッセージ配列
    /// </summary>
    List<StorySeekEventMessageDto> MessageDtoList { get; set; }
}
