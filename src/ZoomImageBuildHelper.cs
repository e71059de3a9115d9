/*
 * Shows an image full screen over a story chat or story SNS screen. The image grows from the dto's
 * start position to the centre, can be dragged and pinch-zoomed, and shrinks back toward the start
 * position before the panel destroys itself. CreatePanelBuilder drives the Status states over
 * WaitTime per transition, and its closures share status, timer and progress. The header bar and
 * back button are built only when zoom-up finishes, and they read the static Scenes and Title
 * fields, which the public entry points set just after calling Create. startZoomDown runs the dto
 * callback and advances the SNS or chat tutorial.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 拡大画像のヘルパです。
/// </summary>
public static class ZoomImageBuildHelper
{
    private enum Depth
    {
        Mask,
        Image,
        Bar,
        Title,
        BackButton,
        SaveButton,
    }

    private enum Status
    {
        Idle,
        ZoomUp,
        ZoomUpEnd,
        ZoomDown,
        Destroy
    }

    private delegate float ProgressDelegate();
    /// <summary>
    /// Length in seconds of both the zoom-up and zoom-down animations; progressRate is elapsed time
    /// divided by this value, so 0.1 seconds in gives 0.5.
    /// </summary>
    private const float    WaitTime = 0.2f;

    /// <summary>
    /// These are shared by every zoom popup. A value of 26 selects the chat bar and back-button
    /// sprites, and any other value selects the SNS ones. Title is read when the bar is built, and
    /// Callback is read when zoom-down starts.
    /// </summary>
    private static int Scenes;
    private static string Title;
    private static Action Callback;

    /// <summary>
    /// ストーリーチャットの拡大表示を行います。
    /// </summary>
    public static void CreateOnStoryChat(ZoomImageDto dto)
    {
        // !引数チェック
        if (dto == null)
        {
            // A null dto opens nothing and leaves the static fields from any previous call
            // unchanged.
            return;
        }
        // Create runs before Title, Callback and Scenes are assigned; this order works because
        // those statics are read later, when zoom-up ends in an Update tick or when zoom-down
        // starts.
        CreatePanelBuilder(dto).Create();
        Title = dto.Title;
        Callback = dto.Callback;
        Scenes = 26;
    }

    /// <summary>
    /// ストーリーSNSの拡大表示を行います。
    /// </summary>
    public static void CreateOnStorySns(ZoomImageDto dto)
    {
        // !引数チェック
        if (dto == null)
        {
            return;
        }
        CreatePanelBuilder(dto).Create();
        Title = dto.Title;
        Callback = dto.Callback;
        Scenes = 34;
    }

    private static IVFGameObjectBuilder CreatePanelBuilder(ZoomImageDto dto)
    {
        // Animation state lives in these locals, captured by the closures below, rather than in
        // static fields.
        var status = Status.ZoomUp;
        var startPosition = dto.StartPosition;
        var position = new VFPosition(startPosition.X, startPosition.Y, 0);
        var waitTime = 0f;
        var progressRate = 0f;
        ProgressDelegate progress = () => { return progressRate; };
        GameObject parentObject = null;
        // parentObject is filled in when the panel GameObject is created, and it later becomes the
        // parent of the bar and back button.
        Action<GameObject> setParentObject = (gameObject) => { parentObject = gameObject; };
        Vector3 myScale = Vector3.zero;

        var builder = new VFPanelBuilder(setParentObject);
        builder.NameAndDepth = PanelDepth.ZoomImagePopup;
        // The panel starts at scale zero, so it is invisible until UpdateScale begins growing it.
        builder.LocalScale = Vector3.zero;
        Action startZoomDown = () =>
        {
            // Resetting the timer and progress restarts the clock for the shrink; the dto callback
            // and the tutorial step changes fire at the start of zoom-down, not when the panel is
            // finally destroyed.
            waitTime = 0;
            progressRate = 0;
            status = Status.ZoomDown;
            if (Callback != null) Callback();
            // The two checks are independent, so only the tutorial that matches the current
            // RegStep is advanced; any other step skips both.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
            {
                StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00WaitTutorialFinish);
            }
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
            {
                StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02WaitTutorialFinish);
            }
        };

        builder.Update += () =>
        {
            if (status != Status.Idle)
            {
                // While timing, progressRate rises from 0 toward 1; for example, with frames of
                // about 0.0167 seconds it reaches about 0.5 after six frames.
                if (waitTime < WaitTime)
                {
                    waitTime += Time.deltaTime;
                    progressRate = waitTime / WaitTime;
                }
                else
                {
                    // Once the time is used up, ZoomUp snaps to full size and builds the bar and
                    // back button on parentObject, while ZoomDown snaps to zero scale and moves to
                    // Destroy, which the IsDestroy hook reports. Other states do nothing here.
                    waitTime = WaitTime;
                    switch (status)
                    {
                        case Status.ZoomUp:
                            progressRate = 1f;
                            myScale = new Vector3(progressRate, progressRate);
                            status = Status.ZoomUpEnd;
                            CreateBarBuilder().Create(parentObject);
                            CreateBackButtonBuilder(startZoomDown).Create(parentObject);
                            break;

                        case Status.ZoomDown:
                            progressRate = 0f;
                            myScale = Vector3.zero;
                            status = Status.Destroy;
                            break;
                    }
                }
            }
        };

        builder.UpdatePosition += () =>
        {
            switch (status)
            {
                case Status.ZoomUp:
                case Status.ZoomUpEnd:
                    // During zoom-up the panel moves from the start position to the centre: with a
                    // start of (100, -200) and progressRate 0.25 it sits at (75, -150). ZoomDown
                    // below runs the same line the other way.
                    position.X = startPosition.X * (1f - progressRate);
                    position.Y = startPosition.Y * (1f - progressRate);
                    break;

                case Status.ZoomDown:
                    position.X = startPosition.X * progressRate;
                    position.Y = startPosition.Y * progressRate;
                    break;

                default:
                    break;
            }
            return position;
        };

        builder.UpdateScale += () =>
        {
            switch (status)
            {
                case Status.ZoomUp:
                    myScale = new Vector3(progressRate, progressRate);
                    break;

                // ZoomUpEnd is held for one scale update so that full scale is applied, and then
                // the state rests in Idle until startZoomDown; in Idle and Destroy the last scale
                // is returned unchanged.
                case Status.ZoomUpEnd:
                    myScale = new Vector3(progressRate, progressRate);
                    status = Status.Idle;
                    break;

                case Status.ZoomDown:
                    myScale = new Vector3(1f-progressRate, 1f-progressRate);
                    break;
                
                case Status.Idle:
                default:
                    break;
            }
            return myScale;
        };

        builder.IsDestroy += () => { return status == Status.Destroy; };

        builder.Children.Add(CreateImageBuilder(dto, progress, startZoomDown));
        builder.Children.Add(CreateMaskBuilder(startZoomDown));

        return builder;
    }

    private static IVFGameObjectBuilder CreateImageBuilder(ZoomImageDto dto, ProgressDelegate progress, Action startZoomDown)
    {
        var position = new VFPosition(0f, 0f, 0f);
        // The user's zoom is kept between 1 and 4 times the fitted size; scale and position live
        // in these locals and are returned each frame by UpdateScale and UpdatePosition.
        float ScaleMax = 4f;
        float ScaleMin = 1f;
        float scale = 1f;
        float tmpDiff = 0f;
        UITexture texture = null;
        float textureWidth = 0f;
        float textureHeight = 0f;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Image;
        builder.Texture = dto.Image;
        builder.LocalPosition = position;
        builder.AddSetting += (gameObject) =>
        {
            texture = gameObject.GetComponent<UITexture>();
            // The texture is fitted to the base screen width, with its height following the
            // image's aspect ratio; the resulting width and height are kept as the unscaled size
            // for the bounds checks in Update.
            texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            texture.width = VFSettingManager.Config.BaseWidth;
            textureWidth = texture.width;
            textureHeight = texture.height;
        };

        builder.OnFlick += (direction) =>
        {
            // A downward flick on the image closes it only at minimum scale, so a flick while
            // zoomed in does not close the popup.
            if (scale <= ScaleMin &&
                direction == VFFlickDirection.Bottom)
            {
                startZoomDown();
            }
        };

        builder.OnDrag += (positionList) =>
        {
            // At least two points are needed; the image moves by the difference between the last
            // two, so each drag event applies only the newest step.
            if (null == positionList || positionList.Count <= 1)
            {
                return;
            }
            var cnt = positionList.Count - 1;
            var pre = positionList[cnt-1];
            var now = positionList[cnt];

            var mov_x = now.X - pre.X;
            var mov_y = now.Y - pre.Y;
            position.X += mov_x;
            position.Y += mov_y;
        };

        builder.OnPinch += (diff) =>
        {
            // Pinch deltas are accumulated and applied in whole steps of 5, each worth 0.005 of
            // scale. Example: tmpDiff 7 adds (7 - 2) * 0.005 = 0.025 and keeps 2; for -7, C# gives
            // -7 % 5 = -2, so 0.025 is subtracted and -2 is kept.
            tmpDiff += diff;
            if(Math.Abs(tmpDiff) > 5)
            {
                scale += ( tmpDiff - tmpDiff % 5 ) * 0.005f;
                tmpDiff = tmpDiff % 5;
            }
            if(scale > ScaleMax)
            {
                scale = ScaleMax;
            }
            else if(scale < ScaleMin)
            {
                scale = ScaleMin;
            }
        };

        builder.Update += () =>
        {
            float halfWidth = textureWidth * scale / 2;
            float halfHeight = textureHeight * scale / 2;

            // When the scaled image is wider than the base width, X is limited so no gap opens at
            // either screen edge. Example: with width 640, scale 2 and DisplayRight 320, halfWidth
            // is 640, and X -400 puts the right edge at 240, so X becomes -320. At minimum scale
            // the fitted image stays centred.
            if (textureWidth * scale > VFSettingManager.Config.BaseWidth)
            {
                if (position.X + halfWidth < ScreenUtil.DisplayRight)
                {
                    position.X = ScreenUtil.DisplayRight - halfWidth;
                }
                if (position.X - halfWidth > ScreenUtil.DisplayLeft)
                {
                    position.X = ScreenUtil.DisplayLeft + halfWidth;
                }
            }
            else
            {
                position.X = 0;
            }

            // The same rule applies vertically, but the edges are held against the area between
            // the header and the footer instead of the full display; an image no taller than
            // BaseHeight is centred at Y 0.
            if (textureHeight * scale > VFSettingManager.Config.BaseHeight)
            {
                if (position.Y + halfHeight < ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight)
                {
                    position.Y = ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight - halfHeight;
                }
                if (position.Y - halfHeight > ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight)
                {
                    position.Y = ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight + halfHeight;
                }
            }
            else
            {
                position.Y = 0;
            }
        };
        builder.UpdatePosition += () =>
        {
            return position;
        };
        builder.UpdateScale += () =>
        {
            return new Vector3(scale, scale, 1f);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder(Action startZoomDown)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = ZoomImageAtlas.Mask,
            LocalPosition = new VFPosition(0, -40, 0),
            Height = 780,
            Width = 495,
            SpriteType = UIBasicSprite.Type.Sliced,
            OnFlick = ((direction) =>
            {
                // A downward flick on the mask starts the close at any zoom level; unlike the
                // image, the mask does not check scale.
                if (direction == VFFlickDirection.Bottom)
                {
                    startZoomDown();
                }
            }),
        };
    }

    private static IVFGameObjectBuilder CreateBackButtonBuilder(Action startZoomDown)
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth    = Depth.BackButton;
        buttonBuilder.SpriteType      = UIBasicSprite.Type.Sliced;
        buttonBuilder.Width           = 70;
        if(Scenes == 26)
        {
            buttonBuilder.Sprite = ZoomImageAtlas.ButtonBackStoryChat;
        }
        else
        {
            buttonBuilder.Sprite = ZoomImageAtlas.ButtonBackStorySns;
        }
        buttonBuilder.LocalPosition   = new VFPosition(-205, 329, 0);
        // The button calls the same startZoomDown closure as the flicks, so every close path runs
        // the callback and the tutorial update.
        buttonBuilder.OnClick += startZoomDown;
        return buttonBuilder;
    }

    private static IVFGameObjectBuilder CreateBarBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth          = Depth.Bar;
        if(Scenes == 26)
        {
            builder.Sprite = ZoomImageAtlas.BarChat;
        }
        else
        {
            builder.Sprite = ZoomImageAtlas.BarSns;
        }
        builder.SpriteType            = UIBasicSprite.Type.Sliced;
        builder.Width                 = (int)ScreenUtil.DisplayWidth;
        builder.LocalPosition         = new VFPosition( 0, 329, 0 );
        builder.Children.Add(CreateBarTitleBuilder());
        return builder;
    }

    private static IVFGameObjectBuilder CreateBarTitleBuilder()
    {
        // Title is read here, when zoom-up finishes, not when the popup is requested;
        // ReplaceUserName and AddBoldTags are applied at that point.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Title,
            Message      = new VFMessage(StringUtil.AddBoldTags(StringUtil.ReplaceUserName(Title))),
            Height       = 100,
            Width        = 400,
            Font         = ResourceFont.MainFont,
            FontColor    = Color.white,
            FontSize     = 20,
        };
    }
}
