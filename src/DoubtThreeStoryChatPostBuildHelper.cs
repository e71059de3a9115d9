using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
///     二人ストーリ投稿生成ヘルパ
/// </summary>
public static class DoubtThreeStoryChatPostBuildHelper
{
    /// <summary>
    ///		NGUIの許容している表示幅を取得
    /// </summary>
    private static readonly float DisplayWidth = VFSettingManager.Config.Scale.DrawWidth;

    #region Constant
    /// <summary>
    ///     バルーンの余白
    /// </summary>
    private const int BalloonPadding = 40;

    /// <summary>
    ///     投稿パネル間のマージン
    /// </summary>
    private const int PostMargin = 20;

    /// <summary>
    ///     日付表示領域の高さ
    /// </summary>
    private const int DateHeight = 20;

    /// <summary>
    ///     ふれんど名表示のフォントサイズ
    /// </summary>
    private const int FriendNameLabelSize = 15;

    /// <summary>
    ///     バルーン画像の幅
    /// </summary>
    private const int BalloonWidth = 299;

    /// <summary>
    ///     バルーン画像X座標
    /// </summary>
    private const float BalloonPosX = 20.5f;

    /// <summary>
    ///     スタンプ幅
    /// </summary>
    private const int StampWidth = 297;

    /// <summary>
    ///     スタンプX座標
    /// </summary>
    private const float StampPosX = 70;

    /// <summary>
    ///     サムネイル幅
    /// </summary>
    private const int ThumbnailWidth = 260;

    /// <summary>
    ///     サムネイル座標
    /// </summary>
    private const float ThumbnailPosX = 20;

    /// <summary>
    ///     投稿と時刻の距離
    /// </summary>
    private const int DistancePostToTime = 30;
    #endregion

    /// <summary>
    ///     チャットルームに投稿しているプレイヤの投稿
    /// </summary>
    public static VFGameObjectBuilder CreateMyMessagePanelBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        List<IVFGameObjectBuilder> children = new List<IVFGameObjectBuilder>();
        // The icon and time read currentDto.Height during their setup, so they follow the balloon
        // whose text sets it.
        children.Add(CreateMyBalloonBuilder(currentDto));
        children.Add(CreateMyIconBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));

        return CreatePostPanel(currentDto, children);
    }

    /// <summary>
    ///		チャットルームに投稿しているプレイヤの写真投稿
    /// </summary>
    public static VFGameObjectBuilder CreateMyPhotoPanelBuilder(DoubtThreeStoryChatPostDto currentDto, ZoomImageDto zoomImageDto, Action onClick)
    {
        List<IVFGameObjectBuilder> children = new List<IVFGameObjectBuilder>();
        children.Add(CreateMyThumnailBuilder(currentDto, zoomImageDto, onClick));
        children.Add(CreateTimeBuilder(currentDto));
        return CreatePostPanel(currentDto, children);
    }

    /// <summary>
    ///     チャットルームに投稿しているプレイヤのスタンプ投稿
    /// </summary>
    public static VFGameObjectBuilder CreateMyStampPanelBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        List<IVFGameObjectBuilder> children = new List<IVFGameObjectBuilder>();
        children.Add(CreateMyStampBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));
        return CreatePostPanel(currentDto, children);
    }

    /// <summary>
    ///     チャットルームに投稿しているプレイヤ以外の投稿
    /// </summary>
    public static VFGameObjectBuilder CreateOtherMessagePanelBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        List<IVFGameObjectBuilder> children = new List<IVFGameObjectBuilder>();
        children.Add(CreateOtherBalloonBuilder(currentDto));
        children.Add(CreateOtherNameBuilder(currentDto));
        // The name adds 15 to Height before the icon and time read it, so this order matters.
        children.Add(CreateOtherIconBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));
        return CreatePostPanel(currentDto, children);
    }

    /// <summary>
    ///		チャットルームに投稿しているプレイヤ以外の写真投稿
    /// </summary>
    public static VFGameObjectBuilder CreateOtherPhotoPanelBuilder(DoubtThreeStoryChatPostDto currentDto, ZoomImageDto zoomImageDto, SearchEffectBuilder searchEffectBuilder, Action onClick)
    {
        List<IVFGameObjectBuilder> children = new List<IVFGameObjectBuilder>();
        children.Add(CreateOtherThumnailBuilder(currentDto, zoomImageDto, searchEffectBuilder, onClick));
        children.Add(CreateOtherNameBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));
        return CreatePostPanel(currentDto, children);
    }

    /// <summary>
    ///     チャットルームに投稿しているプレイヤ以外のスタンプ投稿
    /// </summary>
    public static VFGameObjectBuilder CreateOtherStampPanelBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        List<IVFGameObjectBuilder> children = new List<IVFGameObjectBuilder>();
        children.Add(CreateOtherStampBuilder(currentDto));
        children.Add(CreateOtherNameBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));
        return CreatePostPanel(currentDto, children);
    }

    /// <summary>
    ///     最新の投稿に対する既読表示
    /// </summary>
    public static IVFGameObjectBuilder CreateReadMarkBuilder(DoubtThreeStoryChatPostDto readMarkPost)
    {
        // Uses the time position with the read mark margin of 20, which puts it below the time
        // label.
        return new VFLabelBuilder(null)
        {
            NameAndDepth = StoryChatDepth.ReadMark,
            Message = Message.StoryChatReadMark,
            Font = ResourceFont.MainFont,
            FontSize = 14,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ResizeFreely,
            LocalPosition = CalcTimePosition(readMarkPost, true)
        };
    }

    /// <summary>
    ///     最新の投稿に対する既読表示
    /// </summary>
    public static IVFGameObjectBuilder CreateGroupReadMarkBuilder(DoubtThreeStoryChatPostDto readMarkPost)
    {
        float timer = 0;
        return new VFLabelBuilder(null)
        {
            NameAndDepth = StoryChatDepth.ReadMark,
            Font = ResourceFont.MainFont,
            FontSize = 14,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ResizeFreely,
            LocalPosition = CalcTimePosition(readMarkPost, true),
            UpdateText = () =>
            {
                // Null leaves the label text unchanged. A maximum of zero also stops here for a
                // count of zero or more, so the division below is not reached with a zero divisor.
                if (readMarkPost.NowReadMarkCount >= readMarkPost.MaxReadMarkCount)
                {
                    return null;
                }

                if (readMarkPost.IsRead)
                {
                    // An already read post jumps straight to the full count without stepping.
                    readMarkPost.NowReadMarkCount = readMarkPost.MaxReadMarkCount;
                    return new VFMessage("Read " + readMarkPost.MaxReadMarkCount);
                }

                timer += Time.deltaTime;
                // Marks step evenly across ReadTime. With ReadTime 3 and MaxReadMarkCount 3, the
                // count rises at 1, 2 and 3 seconds, at most one step per frame.
                if (timer >= readMarkPost.ReadTime / readMarkPost.MaxReadMarkCount * (readMarkPost.NowReadMarkCount + 1))
                {
                    readMarkPost.NowReadMarkCount++;
                    return new VFMessage("Read " + readMarkPost.NowReadMarkCount);
                }
                return null;
            }
        };
    }

    /// <summary>
    ///     投稿パネルを作る
    /// </summary>
    /// <returns>投稿パネル</returns>
    /// <param name="children">Children.</param>
    private static VFGameObjectBuilder CreatePostPanel(DoubtThreeStoryChatPostDto currentDto, List<IVFGameObjectBuilder> children)
    {
        float progressRate = 0f;
        UISprite sprite = null;
        float timer = 0;
        if (currentDto.IsDateDisplay)
        {
            // The date area goes last, so its setup adds its 30 on top of the content height and
            // can place itself at the top edge.
            children.Add(CreateDateBackBuilder(currentDto));
        }
        int actualChildrenNum = 0;
        int childrenNum = children.Count;
        VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject =>
        {
            sprite = gameObject.GetComponent<UISprite>();
            sprite.alpha = currentDto.IsRead ? 1 : 0;
        });

        builder.NameAndDepth = StoryChatDepth.Post;
        // Placeholder. The real dimensions are set once all children have been created.
        builder.Height = 1;
        builder.Width = (int)VFSettingManager.Config.Scale.DrawWidth;
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            foreach (var child in children)
            {
                // Each child reports here once created. Only when the count reaches childrenNum,
                // which already includes the optional date area, is the panel sized, so by then
                // every child has added its share to currentDto.Height.
                child.Create(gameObject, (childObject) =>
                {
                    actualChildrenNum++;
                    if (childrenNum == actualChildrenNum)
                    {
                        UISprite targetSprite = gameObject.GetComponent<UISprite>();
                        // The sprite width comes from the config at each call, while the collider
                        // uses DisplayWidth read once when the type loads.
                        targetSprite.SetDimensions((int)VFSettingManager.Config.Scale.DrawWidth, Math.Abs(currentDto.Height));
                        BoxCollider collider = gameObject.GetComponent<BoxCollider>();
                        collider.size = new Vector3(DisplayWidth, Math.Abs(currentDto.Height));
                        if (!currentDto.IsRead)
                        {
                            // From here on Height is negative for unread posts, which is why the
                            // size, collider and time calculations use its absolute value.
                            // Example: StartPositionY 0 and Height 100 give a centre of 50 when
                            // read and -50 when unread.
                            currentDto.Height = -currentDto.Height;
                        }

                        builder.LocalPosition = new VFPosition(0, CalcCenterPositionY(currentDto.StartPositionY, currentDto.Height), 0);

                        currentDto.LocalPos = builder.LocalPosition; // スクロール用に記憶
                    }
                });
            }    
        };

        builder.Update += () =>
        {
            if (currentDto.IsRead)
            {
                return;    
            }
            // Unread panels start at alpha 0 and fade to 1 over 0.2 seconds; at 0.1 seconds alpha
            // is 0.5. Read panels keep the alpha set at creation.
            timer += Time.deltaTime;
            if (timer >= 0.2f)
            {
                timer = 0.2f;
            }
            progressRate = timer / 0.2f;
            sprite.alpha = progressRate * 1;
        };
        return builder;
    }

    /// <summary>
    ///     中心のY座標を計算する
    /// </summary>
    /// <returns>The center position y.</returns>
    /// <param name="previousPosY">Previous position y.</param>
    /// <param name="height">Height.</param>
    private static float CalcCenterPositionY(float previousPosY, float height)
    {
        return ((previousPosY  + (height / 2)) );
    }

    /// <summary>
    ///     日付表示領域を作る
    /// </summary>
    private static IVFGameObjectBuilder CreateDateBackBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.DateBack;
        builder.Height = DistancePostToTime; // 背景は表示しないが一応、日付テキストの背景と同じ幅と高さを指定しておく
        builder.Width = 100; // 日付テキストは幅が決まっているので、図らず日付テキストの幅と同じになる
        builder.LocalPosition = new VFPosition (0, Math.Abs(currentDto.Height), 0);
        builder.Children.Add(CreateDateBuilder(currentDto));
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            currentDto.Height += builder.Height;
            // Example: Height 120 becomes 150 and the date area is placed at (150 - 30) / 2 = 60.
            builder.LocalPosition = new VFPosition(0, (currentDto.Height - builder.Height) / 2, 0);
        };
        return builder;
    }

    /// <summary>
    ///     日付を作る
    /// </summary>
    private static IVFGameObjectBuilder CreateDateBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.DateLabel;
        builder.Message = new VFMessage(currentDto.PostDate);
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.black;
        builder.FontSize = FriendNameLabelSize;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.LocalPosition =	new VFPosition (0,-5,0);
        builder.AddSetting += (gameObject) =>
        {
            // A date of "0" keeps its 30-unit area but hides the text.
            if (currentDto.PostDate == "0")
            {
                gameObject.GetComponent<UILabel>().alpha = 0;
            }
        };

        return builder;
    }

    /// <summary>
    ///     日付表示有無に応じて自身を移動させる
    /// </summary>
    private static VFPosition AdjustByDateDisplay(DoubtThreeStoryChatPostDto currentDto, VFPosition plainPosition)
    {
        if (currentDto.IsDateDisplay)
        {
            // With a date shown, every element moves down 20 units to clear the date area.
            return new VFPosition(plainPosition.X, plainPosition.Y - ThumbnailPosX, 0);
        }

        return plainPosition;
    }

    /// <summary>
    ///     親を辿ってローカル座標を合計した座標を取得する
    /// </summary>
    private static Vector3 GetAbsolutePosition(Transform transform)
    {
        // Only local positions are summed; parent scale and rotation are not applied.
        return transform.parent == null ? transform.localPosition : transform.localPosition + GetAbsolutePosition(transform.parent);
    }

    /// <summary>
    ///     時刻表示座標を計算する
    /// </summary>
    private static VFPosition CalcTimePosition(DoubtThreeStoryChatPostDto currentDto, bool isReadMark)
    {
        float spriteX = 0;
        int spriteWidth = 0;
        float bottomMergine = 0;
        // 吹き出しの位置情報
        if (currentDto.Thumbnail != null)
        {
            spriteX = ThumbnailPosX;
            spriteWidth = ThumbnailWidth;
        }
        else if (currentDto.Stamp != null)
        {
            spriteX = StampPosX;
            spriteWidth = StampWidth;
        }
        else
        {
            spriteX = BalloonPosX;
            spriteWidth = BalloonWidth;
        }

        // 日付表示位置調整
        if (currentDto.MaxReadMarkCount <= 0)
        {
            bottomMergine = DistancePostToTime; // アイコンの分を足す
        }
        else
        {
            // Own posts leave 45 so the time sits above the read mark, which uses 20.
            bottomMergine = currentDto.Friend == null ? 45 : 30; // 既読表示の分

            if (isReadMark)
            {
                bottomMergine = ThumbnailPosX; // 既読表示
            }
        }

        // Places the time 30 units beyond the near edge of the content. Balloon: 20.5 - 149.5 - 30
        // = -159. Thumbnail: 20 - 130 - 30 = -140. Stamp: 70 - 148.5 - 30 = -108.5. Posts by
        // others mirror X.
        float newPosX = spriteX - (spriteWidth / 2f) - DistancePostToTime;
        // Measured up from the panel's bottom edge. With Height 100 and a margin of 30, Y is -20.
        float newPosY = -System.Math.Abs(currentDto.Height) / 2f + bottomMergine;
        return new VFPosition(currentDto.Friend == null ? newPosX : -newPosX, newPosY, 0);
    }
    #region 私の投稿
    /// <summary>
    ///     自分のアイコンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateMyIconBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Icon;
        builder.Texture = currentDto.Icon;
        builder.Width = 60;
        builder.Height = 60;
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            // Example: Height 110 gives Y = (20 + 110 - 60) / 2 - 20 = 15.
            builder.LocalPosition = new VFPosition(197, (PostMargin + currentDto.Height - builder.Height) / 2 - ThumbnailPosX, 0);
            builder.LocalPosition = AdjustByDateDisplay(currentDto, builder.LocalPosition);
        };
        return builder;
    }

    /// <summary>
    ///     自分のメッセージを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateMyTextBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Content;
        builder.Message = currentDto.Text;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.Width = 240;
        builder.MaxLine = 10;
        builder.LocalPosition = new VFPosition(-10, 0, 0);
        builder.AddSetting += (gameObject) =>
        {
            var bg = builder.Parent.GetComponent<UISprite>();
            bg.type = UIBasicSprite.Type.Sliced;
            bg.SetDimensions((int)bg.localSize.x, ((int)(builder.Height * builder.LocalScale.y) + BalloonPadding));
            // This assigns rather than adds, so own text posts start the height count here.
            // Example: a label 50 high at scale 1 gives a 90-unit balloon and a Height of 110.
            currentDto.Height = (int)(builder.Height * builder.LocalScale.y) + BalloonPadding + PostMargin;
        };
        return builder;
    }

    /// <summary>
    ///     自分のバルーンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateMyBalloonBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Balloon;
        builder.Sprite = StoryChatAtlas.Mine;
        builder.SpriteType = UIBasicSprite.Type.Sliced;	// 画像の長さによって長さを変更。
        builder.Width = BalloonWidth; // アイコンの長さと同じにしとく

        builder.LocalPosition = AdjustByDateDisplay(currentDto, new VFPosition(BalloonPosX, 0, 0)); ;
        builder.Children.Add(CreateMyTextBuilder(currentDto));
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };
        return builder;
    }
    #endregion
    /// <summary>
    ///     時刻を作る
    /// </summary>
    private static IVFGameObjectBuilder CreateTimeBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        VFLabelBuilder builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.DateLabel;
        if (currentDto.PostTime != null) // 写真投稿時は投稿者以外の未読状態ではnullになる
        {
            builder.Message = new VFMessage(currentDto.PostTime);
        }
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 14;
        builder.FontColor = Color.black;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += (gameObject) =>
        {
            VFPosition timePosition = CalcTimePosition(currentDto, false);

            builder.LocalPosition = AdjustByDateDisplay(currentDto, timePosition);
        };
        return builder;
    }

    /// <summary>
    ///     自分のサムネイルを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateMyThumnailBuilder(DoubtThreeStoryChatPostDto currentDto, ZoomImageDto zoomImageDto, Action onClick)
    {
        GameObject thumbnail = null;
        var builder = new VFButtonBuilder((gameObject) =>
        {
            // Captured when the button object is made; the click handlers read it.
            thumbnail = gameObject;
        });
        builder.NameAndDepth = StoryChatDepth.Content;
        builder.Texture = currentDto.Thumbnail;
        builder.Width = ThumbnailWidth;
        builder.LocalPosition = AdjustByDateDisplay(currentDto, new VFPosition(ThumbnailPosX, 0, 0));
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            currentDto.LocalPos = builder.LocalPosition; // スクロール用に記憶
            // Own photos and stamps set Height to the image height plus 20, while photos and
            // stamps by others add the image height plus 40.
            currentDto.Height = builder.Height + PostMargin;
        };
        builder.OnClick += onClick;
        builder.OnClick += () =>
        {
            // Own photos zoom only when a zoom DTO is given. The zoom starts from the thumbnail's
            // summed position.
            if (zoomImageDto != null)
            {
                Vector3 newLocalPosition = GetAbsolutePosition(thumbnail.transform);
                zoomImageDto.StartPosition = new VFPosition(newLocalPosition.x, newLocalPosition.y, 0);
                ZoomImageBuildHelper.CreateOnStoryChat(zoomImageDto);
            }
        };
        return builder;
    }

    /// <summary>
    ///     自分のスタンプを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateMyStampBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Content;
        builder.Texture = currentDto.Stamp;
        builder.Width = StampWidth;
        builder.LocalPosition = AdjustByDateDisplay(currentDto, new VFPosition(StampPosX, 0, 0));
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            currentDto.LocalPos = builder.LocalPosition; // スクロール用に記憶
            currentDto.Height = builder.Height + PostMargin;
        };
        return builder;
    }
    #region 他人の投稿
    /// <summary>
    ///     他人のアイコンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherIconBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Icon;
        builder.Texture = currentDto.Icon;
        builder.Width = 60;
        builder.Height = 60;
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            // Example: Height 125 gives Y = (5 + 125 - 60) / 2 - 20 = 15.
            builder.LocalPosition = new VFPosition(-199, (5 + currentDto.Height - builder.Height) / 2 - ThumbnailPosX, 0);
            builder.LocalPosition = AdjustByDateDisplay(currentDto, builder.LocalPosition);
        };
        return builder;
    }

    /// <summary>
    ///     他人の名前を作る
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherNameBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Name;
        builder.Message = new VFMessage(currentDto.Friend);
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.black;
        builder.FontSize = FriendNameLabelSize;
        builder.AddSetting += (gameObject) =>
        {
            // Example: Height 110 gives Y = 130 / 2 - 15 + 5 = 55. Height then grows by 15 for the
            // name line.
            var targetPos = new VFPosition(-120, (PostMargin + currentDto.Height) / 2f - FriendNameLabelSize + 5, 0);
            builder.LocalPosition = AdjustByDateDisplay(currentDto, targetPos);
            currentDto.Height = currentDto.Height + FriendNameLabelSize;
        };
        return builder;
    }

    /// <summary>
    ///     他人のバルーンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherBalloonBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Balloon;
        builder.Sprite = StoryChatAtlas.Others;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        VFPosition newPosition = new VFPosition(-BalloonPosX, 0, 0);

        builder.Width = BalloonWidth; // アイコンの長さと同じにしとく
        builder.Children.Add(CreateOtherTextBuilder(currentDto));
        builder.LocalPosition = AdjustByDateDisplay(currentDto, newPosition); ;
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };
        return builder;
    }

    /// <summary>
    ///     他人のメッセージを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherTextBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Content;
        builder.Message = currentDto.Text;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.Width = 240;
        builder.MaxLine = 10;
        builder.LocalPosition = new VFPosition(10, 0, 0);
        builder.AddSetting += (gameObject) =>
        {
            var bg = builder.Parent.GetComponent<UISprite>();
            bg.type = UIBasicSprite.Type.Sliced;
            bg.SetDimensions((int)bg.localSize.x, ((int)(builder.Height * builder.LocalScale.y) + BalloonPadding));
            // This adds to Height. A label 50 high at scale 1 adds 110.
            currentDto.Height += (int)(builder.Height * builder.LocalScale.y) + BalloonPadding + PostMargin;
        };
        return builder;
    }

    /// <summary>
    ///     他人のサムネイルを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherThumnailBuilder(DoubtThreeStoryChatPostDto currentDto, ZoomImageDto zoomImageDto, SearchEffectBuilder searchEffectBuilder, Action onClick)
    {
        GameObject thumbnail = null;
        var builder = new VFButtonBuilder((gameObject) =>
        {
            thumbnail = gameObject;
        });
        builder.NameAndDepth = StoryChatDepth.Image;
        builder.Texture = currentDto.Thumbnail;
        builder.Width = ThumbnailWidth;
        var targetPos = new VFPosition(-ThumbnailPosX, 2, 0);
        builder.LocalPosition = AdjustByDateDisplay(currentDto, targetPos);
        builder.AddSetting += (gameObject) =>
        {
            //写真投稿にもpost部位を追加
            currentDto.Height += builder.Height + BalloonPadding;
            gameObject.AddComponent<UIDragScrollView>();

            // 黒い表示を回避
            UIButton button = gameObject.GetComponent<UIButton>();        
            // Keeps the texture untinted while hovered or pressed.
            button.hover = Color.white;        
            button.pressed = Color.white;
        };
        builder.OnClick += onClick;
        builder.OnClick += () =>
        {
            // Without an Image, a tap runs only the caller's callback, which is subscribed before
            // this handler.
            if (currentDto.Image != null)
            {
                Vector3 newLocalPosition = GetAbsolutePosition(thumbnail.transform);
                zoomImageDto.StartPosition = new VFPosition(newLocalPosition.x, newLocalPosition.y, 0);
                ZoomImageBuildHelper.CreateOnStoryChat(zoomImageDto);
                // The search effect plays only for unread posts.
                if (!currentDto.IsRead)
                {
                    searchEffectBuilder.Create();
                }

                // Tapping the photo in this step moves the tutorial on to the wait-for-trigger
                // stage.
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
                {
                    StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02WaitTriggerPicTap);
                }
            }
        };
        // チュートリアル中
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
        {
            // This runs when the builder is made, not on tap. Each photo by others built during
            // TUTORIAL_TD02 creates the tutorial and sets it to TD02Popup1.
            StoryChatTutorialHelper.Create();
            StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02Popup1);
        }

        return builder;
    }

    /// <summary>
    ///     他人のスタンプを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherStampBuilder(DoubtThreeStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Image;
        builder.Texture = currentDto.Stamp;
        builder.Width = StampWidth;
        var targetPos = new VFPosition(-StampPosX, 2, 0);
        builder.LocalPosition = AdjustByDateDisplay(currentDto, targetPos);
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            currentDto.Height += builder.Height + BalloonPadding;
        };
        return builder;
    }
    #endregion
}
