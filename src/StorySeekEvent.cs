/*
 * Converts the flat object rows of a seek event into a StorySeekRoomDto. Background rows become
 * angles, item and other rows are attached to the angle with the same DisplayPosition, and items
 * with a ForwardGroupId gain a zoomed angle built from matching forward rows. Messages on an item
 * become one CommentSearchEffect. Every positive evidence ID met while building items is collected
 * in a static list, which Create resets first and hands to EvidenceBarBuildHelper last, so that
 * order inside Create must be kept.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 外から生成すべきクラス類をまとめたクラス
/// </summary>
public static class StorySeekEvent
{
    /// <summary>
    /// 証拠IDのリスト
    /// </summary>
    private static List<int> EvidenceIdList = new List<int>();

    /// <summary>
    /// DtoListからStorySeekRoomDtoを作る
    /// </summary>
    /// <returns></returns>
    public static StorySeekRoomDto Create(StorySeekEventRoomInfoDto roomInfoDto, List<StorySeekEventHomeObjectDto> homeDtoList, List<StorySeekEventForwardObjectDto> forwardDtoList = null)
    {
        // 証拠IDをクリア
        EvidenceIdList = new List<int>();

        StorySeekRoomDto roomDto = new StorySeekRoomDto();
        // The angles must be built before the evidence list is handed over, since CreateItemDto
        // fills EvidenceIdList as a side effect.
        roomDto.HomeDtoList = CreateAngleDtoList(homeDtoList, forwardDtoList, roomDto);
        // StartPosition is 1-based and StartIndex 0-based: StartPosition 1 gives index 0.
        roomDto.StartIndex = roomInfoDto.StartPosition - 1;
        roomDto.IsLoop = roomInfoDto.IsLoop;

        // 証拠バーに証拠IDのリストを渡す
        EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);

        return roomDto;
    }

    /// <summary>
    /// 他のDtoに含まれているアングル別Dtoリストを作る
    /// </summary>
    /// <param name="homeDtoList">通常画像</param>
    /// <param name="forwardDtoList">拡大画像</param>
    /// <param name="roomDto">部屋情報</param>
    /// <returns></returns>
    private static IList<StorySeekHomeAngleDto> CreateAngleDtoList(List<StorySeekEventHomeObjectDto> homeDtoList, List<StorySeekEventForwardObjectDto> forwardDtoList, StorySeekRoomDto roomDto)
    {
        IList<StorySeekHomeAngleDto> angleDtoList = new List<StorySeekHomeAngleDto>();

        List<StorySeekEventHomeObjectDto> backgroundList = homeDtoList.FindAll(elem => elem.ObjectType == ObjectType.Background);
        // Ascending DisplayPosition sets the angle order, e.g. positions 3, 1, 2 yield angles for
        // 1, 2, 3. Two backgrounds sharing a position each become an angle, and both receive that
        // position's items.
        backgroundList.Sort((a, b) => a.DisplayPosition - b.DisplayPosition);

        // 通常画像の背景DtoからHomeAngleDtoに必要なものを抽出し作る
        foreach (var homeDto in backgroundList)
        {
            StorySeekHomeAngleDto angleDto = new StorySeekHomeAngleDto();
            angleDto.Name = homeDto.ObjectName;
            angleDto.Depth = homeDto.Depth;
            angleDto.Rotation = homeDto.Rotation;
            angleDto.Texture = new DlTexture(homeDto.TextureName);

            // 対応するObjectItemをまとめる
            List<StorySeekEventHomeObjectDto> itemDtoList = homeDtoList.FindAll(elem => elem.DisplayPosition == homeDto.DisplayPosition && elem.ObjectType == ObjectType.Item);
            // Items and other objects are matched only by DisplayPosition, so a row whose position
            // has no background row is not placed in any angle.
            itemDtoList.ForEach(itemDto => angleDto.ChildrenItems.Add(CreateHomeItemDto(itemDto, forwardDtoList)));

            // 対応するObjectOtherObjectをまとめる
            List<StorySeekEventHomeObjectDto> otherObjectDtoList = homeDtoList.FindAll(elem => elem.DisplayPosition == homeDto.DisplayPosition && elem.ObjectType == ObjectType.OtherObject);
            otherObjectDtoList.ForEach(otherObjectDto => angleDto.ChildrenOthers.Add(CreateOtherGameObjectBuilder(otherObjectDto)));

            angleDtoList.Add(angleDto);
        }

        return angleDtoList;
    }

    /// <summary>
    /// アイテムに対応した説明を作る
    /// </summary>
    private static StorySeekItemDto CreateHomeItemDto(StorySeekEventHomeObjectDto eventItemDto, List<StorySeekEventForwardObjectDto> forwardDtoList)
    {
        // The base item is built first, so its evidence ID is recorded even when the forward
        // background turns out to be missing.
        StorySeekItemDto itemDto = CreateItemDto(eventItemDto);

        // 子に拡大画像のオブジェクトがある場合
        if (eventItemDto.ForwardGroupId > 0 && forwardDtoList != null)
        {
            // 追加するForwardDtoの変数
            List<StorySeekEventForwardObjectDto> targetForwardDtoList = forwardDtoList.FindAll(elem => elem.ForwardGroupId == eventItemDto.ForwardGroupId);

            // 拡大画像の背景Dtoを作る
            StorySeekEventForwardObjectDto forwardBackgroundDto = targetForwardDtoList.Find(elem => elem.ObjectType == ObjectType.Background);
            // Find takes the first background in the group. With none, the error is logged and the
            // item is returned without NextBackgroundDto; the group's item rows are then never
            // built, so their evidence IDs are not collected.
            if (forwardBackgroundDto == null)
            {
                Debug.LogError("拡大画面の背景オブジェクトが定義されていません");
                return itemDto;
            }

            StorySeekForwardAngleDto angleDto = new StorySeekForwardAngleDto();
            angleDto.Name = forwardBackgroundDto.ObjectName;
            angleDto.Depth = forwardBackgroundDto.Depth;
            angleDto.Position = new VFPosition(forwardBackgroundDto.PositionX, forwardBackgroundDto.PositionY);
            angleDto.Rotation = forwardBackgroundDto.Rotation;
            angleDto.Texture = new DlTexture(forwardBackgroundDto.TextureName);

            // 対応するObjectItemをまとめる
            List<StorySeekEventForwardObjectDto> itemDtoList = targetForwardDtoList.FindAll(elem => elem.ObjectType == ObjectType.Item);
            // Forward items go through CreateItemDto directly, so they can carry evidence and
            // comments but never a further zoom level.
            itemDtoList.ForEach(forwardItemDto => angleDto.ChildrenItems.Add(CreateItemDto(forwardItemDto)));

            // 対応するObjectOtherObjectをまとめる
            List<StorySeekEventForwardObjectDto> otherObjectDtoList = targetForwardDtoList.FindAll(elem => elem.ObjectType == ObjectType.OtherObject);
            otherObjectDtoList.ForEach(otherObjectDto => angleDto.ChildrenOthers.Add(CreateOtherGameObjectBuilder(otherObjectDto)));

            itemDto.NextBackgroundDto = angleDto;
        }

        return itemDto;
    }

    /// <summary>
    /// アイテムを生成する
    /// </summary>
    /// <param name="eventItemDto">通常画像</param>
    private static StorySeekItemDto CreateItemDto(IStorySeekEventObjectDto eventItemDto)
    {
        StorySeekItemDto itemDto = new StorySeekItemDto();
        itemDto.Texture = new DlTexture(eventItemDto.TextureName);
        itemDto.Name = eventItemDto.ObjectName;
        itemDto.Depth = eventItemDto.Depth;
        itemDto.Position = new VFPosition(eventItemDto.PositionX, eventItemDto.PositionY);
        itemDto.Rotation = eventItemDto.Rotation;

        // 証拠が入っていれば追加
        if (eventItemDto.EvidenceId > 0)
        {
            // Only positive IDs count; 0 or below leaves EvidenceId at its default. A repeated ID
            // is added once per occurrence.
            itemDto.EvidenceId = eventItemDto.EvidenceId;
            EvidenceIdList.Add(itemDto.EvidenceId);
        }

        itemDto.IsTakeOut = eventItemDto.IsTakeOut;

        // SearchEffectListを生成
        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();


        // コメントがあれば追加
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        // Without messages the item returns here with SearchEffectList left unset.
        if (eventItemDto.MessageDtoList == null || eventItemDto.MessageDtoList.Count == 0)
        {
            return itemDto;
        }

        // Messages are taken in list order; SortNumber is not read here.
        foreach (StorySeekEventMessageDto messageDto in eventItemDto.MessageDtoList)
        {
            // STEP1：コメント作る
            IVFMessage comment = new VFMessage(messageDto.Body);

            // STEP2：キャラ生成
            IVFMessage charName = null;
            string charaLwfFileName = null;
            bool isCharaFlip = false;

            if (!string.IsNullOrEmpty(messageDto.CharaName))
            {
                // A name equal to this literal uses the shared StorySeekMessage.Heroine message
                // instead of a new VFMessage.
                if (messageDto.CharaName == "ヒロイン")
                {
                    charName = StorySeekMessage.Heroine;
                }
                else
                {
                    charName = new VFMessage(messageDto.CharaName);
                }

                // A LWF file name is kept only when a character name is present, and keeping one
                // always sets the flip flag.
                if (!string.IsNullOrEmpty(messageDto.LwfFileName))
                {
                    charaLwfFileName = messageDto.LwfFileName;
                    isCharaFlip = true;
                }
            }

            // STEP3：commentListに追加
            commentEffect.CommentList.Add(
                new CommentDto(
                    comment,
                    charName,
                    charaLwfFileName,
                    isCharaFlip
                )
            );
        }

        // コメントが0件でなければ
        if (commentEffect.CommentList.Count != 0)
        {
            // searchEffectListに追加
            searchEffectList.Add(commentEffect);
            itemDto.SearchEffectList = searchEffectList;
        }

        return itemDto;
    }

    /// <summary>
    /// 謎イベント用のオブジェクトを生成する
    /// </summary>
    /// <param name="eventObjectDto">イベントオブジェクトDto</param>
    private static IVFGameObjectBuilder CreateOtherGameObjectBuilder(IStorySeekEventObjectDto eventObjectDto)
    {
        // Other objects get Rotation as a Z-axis angle and no box collider, unlike items, which
        // are built as StorySeekItemDto.
        return new VFGameObjectBuilder()
        {
            Texture = new DlTexture(eventObjectDto.TextureName),
            Name = eventObjectDto.ObjectName,
            Depth = eventObjectDto.Depth,
            Position = new VFPosition(eventObjectDto.PositionX, eventObjectDto.PositionY),
            LocalEulerAngles = new Vector3(0f, 0f, eventObjectDto.Rotation),

            // コライダーは付けない
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// オブジェクトの種類。OtherObjectは背景とアイテム以外のオブジェクト
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// These values are compared against each row's ObjectType; 0 is not a member, so a row
        /// left at the default matches none of the filters.
        /// </summary>
        Background = 1,
        Item = 2,
        OtherObject = 3
    }
}
