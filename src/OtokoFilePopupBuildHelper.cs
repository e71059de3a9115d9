/*
 * Builds the popup for one file entry as a tree of builders: a panel holding a full-screen mask
 * and a background. The background's children are labels, buttons and comment boxes, all filled
 * from the same dto. Create stores the entry's id in the session, builds the tree, then frees
 * unused assets. The panel closes when a flag captured in CreatePanelBuilder is set by the close
 * button. The voice button shares its audio source, timer and mask flag across its click,
 * sprite-update and setup closures. The my-page set and reset buttons ask for confirmation, then
 * call the server and may download a result.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public static class OtokoFilePopupBuildHelper
{
    /// <summary>
    /// Each value is passed as NameAndDepth to one child builder. StoryButton is shared by the
    /// story button and the no-story icon, and VoiceButton by the voice button and the no-voice
    /// icon; only one of each pair is added. GetConditionLabel is reused by the condition,
    /// character-comment and heroine-comment labels.
    /// </summary>
    private enum Depth
    {
        Mask = 0,
        CloseButton = 1,
        PopupBg = 2,
        Thumbnail = 3,
        TitleLine = 4,
        FileNumberLine = 5,
        RarityLine = 6,
        GetConditionBase = 7,
        CharaCommentBase = 8,
        CharaCommentName = 9,
        HeroineCommentBase = 10,
        FileButton = 11,
        StillButton = 12,
        StoryButton = 13,
        VoiceButton = 14,
        MyPageFileButton = 15,
        ResetMyPageFileButton = 16,
        FileTitleLabel = 17,
        FileNumberLabel = 18,
        RarityLabel = 19,
        GetConditionLabel = 20,
        CharaCommentLabel = 21,
        HeroineCommentLabel = 22,
        CharaCommentNameText = 23,
        VoiceMask = 24,
    }

    public static void Create(OtokoFileDto dto, Action closeAction = null)
    {
        // A null dto returns at once, so neither the session id nor any popup is touched.
        if (dto == null)
            return;

        // The session id is set before building because the my-page button reads
        // SessionManager.OtokoFile.OtokoFileId at click time rather than dto.OtokoFileId.
        SessionManager.OtokoFile.OtokoFileId = dto.OtokoFileId;

        CreatePanelBuilder(dto, closeAction).Create();

        // This runs as soon as the tree is built, not when the popup closes.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    //=================================
    // パネル
    //=================================

    private static IVFGameObjectBuilder
        CreatePanelBuilder(OtokoFileDto dto, Action closeAction)
    {
        // Shared by the close lambda, which sets it, and by the panel's IsDestroy check, which
        // reads it. Pressing close therefore flips the flag that the panel polls.
        bool isDestroy = false;
        Action close = () => isDestroy = true;

        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.OtokoFilePopup,
        };

        // Only gained entries get the mask and popup body; otherwise the panel is built with no
        // children.
        if (dto.IsGained)
        {
            builder.Children.Add(CreateMaskBuilder());
            // Delegate combination calls close first, then closeAction. A null closeAction leaves
            // just close.
            builder.Children.Add(CreatePopupBackgroundBuilder(dto, close + closeAction));
        }

        // The panel's destroy check reads the captured flag, so it only turns true after the close
        // button runs.
        builder.IsDestroy += () => isDestroy;
        return builder;
    }

    //=================================
    // マスク
    //=================================

    private static IVFGameObjectBuilder
        CreateMaskBuilder()
    {
        // The mask is sized from ScreenUtil to cover the screen behind the popup, using a sliced
        // sprite so it stretches to any size.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    //=================================
    // ポップアップ背景
    //=================================

    private static VFGameObjectBuilder CreatePopupBackgroundBuilder(OtokoFileDto dto, Action close)
    {
        //ポップアップベース
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PopupBg,
            Texture = dto.PopupBase,
            Position = new VFPosition(0, 25),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateTitleLineBuilder(),
                CreateFileTitleLabelBuilder(dto.FileTitle),
                CreateFileNumberImageBuilder(),
                CreateFileNumberLabelBuilder(dto.FileNumber),
                CreateRarityImageBuilder(),
                CreateRarityLabelBuilder(dto.Rarity),
                CreateFileButtonBuilder(dto),
                CreateStillButtonBuilder(dto),
            }
        };

        // The set and reset my-page buttons are added only outside the Event season.
        if (SessionManager.Story.SeasonId != SeasonId.Event)
        {
            builder.Children.Add(CreateMyPageFileIconBuilder(dto));
            builder.Children.Add(CreateResetMyPageFileIconBuilder(dto));
        }

        // A StoryId of 0 means there is no story, so a plain icon replaces the button at the same
        // position.
        if (dto.StoryId != 0)
        {
            builder.Children.Add(CreateStoryButtonBuilder(dto));
        }
        else
        {
            builder.Children.Add(CreateNoStoryIconBuilder());
        }

        // A null or empty voice file name gets the no-voice icon, so the voice button is only
        // built with a real file name.
        if (!string.IsNullOrEmpty(dto.VoiceFileName))
        {
            builder.Children.Add(CreateVoiceButtonBuilder(dto.VoiceFileName));
        }
        else
        {
            builder.Children.Add(CreateNoVoiceIconBuilder());
        }

        // These are appended after the fixed children. The close button and the thumbnail come
        // last.
        builder.Children.Add(CreateGetConditionBaseBuilder(dto.GetConditionTitle, dto.GetConditionCaption));
        builder.Children.Add(CreateCharacterCommentBaseBuilder(dto.CharacterComment, dto.CharacterCommentBaseTexture, dto.CharacterCommentNameText));
        builder.Children.Add(CreateHeroineCommentBaseBuilder(dto.HeroineComment, dto.HeroineCommentBaseTexture));
        builder.Children.Add(CreateCloseButtonBuilder(close));

        //サムネイル
        builder.Children.Add(CreateThumbnailBuilder(dto.OtokoFileImageName));

        return builder;
    }

    //=================================
    // サムネイル
    //=================================

    private static VFGameObjectBuilder CreateThumbnailBuilder(string imageName)
    {
        // The white texture shows until the downloaded image replaces it. AddSetting runs once the
        // object exists, so the UITexture can be fetched there. The download coroutine runs on the
        // scene controller because this static class has no MonoBehaviour to start it.
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Thumbnail,
            Texture = new VFTexture("whiteBG.png"),
            Height = 285,
            Width = 190,
            AddSetting = go =>
            {
                string path = SrcServer.OtokoFile.Path + "/" + imageName;
                var thumbnailTexture = go.GetComponent<UITexture>();
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(path, thumbnailTexture));
            },
            Position = new VFPosition(-93, 137)
        };
        return builder;
    }

    //=================================
    // タイトルライン
    //=================================

    private static IVFGameObjectBuilder CreateTitleLineBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.TitleLine,
            Sprite = OtokoFileAtlas.TitleLine,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 380,
            Position = new VFPosition(0, 291)
        };
    }

    //=================================
    // ファイルタイトル
    //=================================

    private static IVFGameObjectBuilder
        CreateFileTitleLabelBuilder(IVFMessage fileTitle)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.FileTitleLabel,
            Position = new VFPosition(0f, 304f),
            Message = fileTitle,
            Alignment = NGUIText.Alignment.Center,
            Width = 360,
            Height = 18,
            FontSize = 18,
        };
    }

    //=================================
    // ファイル枚数
    //=================================

    private static IVFGameObjectBuilder CreateFileNumberImageBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.FileNumberLine,
            Sprite = OtokoFileAtlas.FileNumber,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 174,
            Position = new VFPosition(98f, 258f),
        };
    }

    private static IVFGameObjectBuilder CreateFileNumberLabelBuilder(int fileNumber)
    {
        // The "000" format zero-pads to at least three digits: 7 shows as 007, 42 as 042 and 1234
        // as 1234.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.FileNumberLabel,
            Position = new VFPosition(100f, 258f),
            Message = new VFMessage(fileNumber.ToString("000")),
            Alignment = NGUIText.Alignment.Left,
            Width = 100,
            Height = 30,
            FontSize = 30,
        };
    }

    //=================================
    // レアリティ
    //=================================

    private static IVFGameObjectBuilder CreateRarityImageBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.RarityLine,
            Sprite = OtokoFileAtlas.Rarity,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 174,
            Position = new VFPosition(98, 218),
        };
    }

    private static IVFGameObjectBuilder CreateRarityLabelBuilder(int rarity)
    {
        // The rarity is shown as a five-character row of filled and empty stars built by
        // CreateRarityStar.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.RarityLabel,
            Position = new VFPosition(130, 219),
            Message = new VFMessage(CreateRarityStar(rarity)),
            Alignment = NGUIText.Alignment.Left,
            Width = 100,
            Height = 20,
            FontSize = 20,
            FontColor = SiteSettings.SiteColorMain
        };
    }

    //=================================
    // コンテンツ
    //=================================

    private static IVFGameObjectBuilder CreateFileButtonBuilder(OtokoFileDto dto)
    {
        // IsEnabled is a lambda, so it reads dto.OtokoFileImageName when evaluated. The button is
        // disabled for an empty or null name, which would leave nothing to open.
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.FileButton,
            Sprite = OtokoFileAtlas.FileButton,
            Position = new VFPosition(56, 98),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            IsEnabled = () => !string.IsNullOrEmpty(dto.OtokoFileImageName),
            OnClick = () => FileAndStillPopupBuildHelper.
                CreateFilePopup(dto.OtokoFileImageName, dto.PopupBase)
        };
    }

    private static IVFGameObjectBuilder CreateStillButtonBuilder(OtokoFileDto dto)
    {
        // Like the file button, but it is keyed on StillFileName and opens the still popup.
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.StillButton,
            Sprite = OtokoFileAtlas.StillButton,
            Position = new VFPosition(142, 98),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            IsEnabled = () => !string.IsNullOrEmpty(dto.StillFileName),
            OnClick = () => FileAndStillPopupBuildHelper.
                CreateStillPopup(dto.StillFileName, dto.PopupBase)
        };
    }

    private static IVFGameObjectBuilder CreateMyPageFileIconBuilder(OtokoFileDto dto)
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.MyPageFileButton,
            Sprite = OtokoFileAtlas.KisekaeButton,
            Position = new VFPosition(56, 25),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = () =>
            {
                // Picks the confirmation text by the current season. DoubtPart and any unlisted
                // season both use the first season's message.
                string message = string.Empty;
                switch (SessionManager.Story.SeasonId)
                {
                    case SeasonId.DoubtPart:
                        message = dto.DoubtOneMypageSettingMessage;
                        break;
                    case SeasonId.DoubtTwo:
                        message = dto.DoubtTwoMypageSettingMessage;
                        break;
                    case SeasonId.DoubtThree:
                        message = dto.DoubtThreeMypageSettingMessage;
                        break;
                    default:
                        message = dto.DoubtOneMypageSettingMessage;
                        break;
                }
                // The id comes from the session value written in Create, not from the dto captured
                // here.
                SettingCharaFile(SessionManager.OtokoFile.OtokoFileId, message);
            }
        };
    }

    private static IVFGameObjectBuilder CreateResetMyPageFileIconBuilder(OtokoFileDto dto)
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.ResetMyPageFileButton,
            Sprite = OtokoFileAtlas.ResetButton,
            Position = new VFPosition(142, 25),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = () =>
            {
                // DoubtPart uses the first reset message; every other season, DoubtThree included,
                // uses the second.
                string resetMessage = SessionManager.Story.SeasonId == SeasonId.DoubtPart ? dto.DoubtOneMypageResetMessage : dto.DoubtTwoMypageResetMessage;
                // An id of 0 is sent for reset, in place of a real file id.
                SettingCharaFile(0, resetMessage);
            }
        };
    }

    /// <summary>
    /// Shows a yes/no popup; only Yes triggers the server call. On Yes it writes the season and
    /// file id into the session, then runs SettingCharaFileDao. The session's own comment marks
    /// WebParamOtokoFileId as the id sent when setting the my-page file.
    /// </summary>
    private static void SettingCharaFile(int chara_file_id, string message)
    {
        PopupBuildHelper.CreateCommonYesNoPopup
        (
                new VFMessage(message),
                PopUpAtlas.ButtonPopupYes,
                PopUpAtlas.ButtonPopupNO,
                () =>
                {
                    // The session fields are filled before the DAO is created and executed.
                    SessionManager.OtokoFile.SeasonId = (int)SessionManager.Story.SeasonId;
                    SessionManager.OtokoFile.WebParamOtokoFileId = chara_file_id;
                    var dao = new SettingCharaFileDao
                   (
                   result =>
                   {
                       // A non-null result is handed to VFDownloadDao first. The completion popup
                       // then appears from its callback, whatever its arguments. A null result
                       // skips the download and shows the popup at once.
                       if (result != null)
                       {
                           new VFDownloadDao(result, (resorce, ret) =>
                           {
                               // After the download, the persistent "still" directory gets the
                               // backup attribute through NoBackUpHelper.
                               var dir = new VFDownloadDirectory(VFDownloadDirectory.Persistent, "still");
                               NoBackUpHelper.SetBackupAttribute(dir.Path);
                               PopupBuildHelper.CreateCommonOKPopup(Message.SettingComplete, null, null, PopUpAtlas.CommonMaskBackground);
                           }).Execute();
                       }
                       else
                       {
                           PopupBuildHelper.CreateCommonOKPopup(Message.SettingComplete, null, null, PopUpAtlas.CommonMaskBackground);
                       }
                   }
                    );
                    dao.Execute();
                },
                null,
                PopUpAtlas.CommonMaskBackground
        );
    }

    /// <summary>
    /// Sets the event story-read flag and the zukan file id in the session before
    /// SecondDownloadBuildHelper.DownloadOtokoFile takes over with the dto.
    /// </summary>
    private static IVFGameObjectBuilder CreateStoryButtonBuilder(OtokoFileDto dto)
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.StoryButton,
            Sprite = OtokoFileAtlas.StoryButton,
            Position = new VFPosition(142, 171),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = () =>
            {
                SessionManager.Story.IsEventAllRouteClearStoryRead = true;
                SessionManager.OtokoZukan.OtokoFileId = dto.OtokoFileId;
                SecondDownloadBuildHelper.DownloadOtokoFile(dto);
            }
        };
    }

    /// <summary>
    /// A plain sprite with no click handler, placed where the story button would go.
    /// </summary>
    private static IVFGameObjectBuilder CreateNoStoryIconBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.StoryButton,
            Sprite = OtokoFileAtlas.NoStoryIcon,
            Position = new VFPosition(142, 171)
        };
    }

    /// <summary>
    /// A plain sprite with no click handler, placed where the voice button would go.
    /// </summary>
    private static IVFGameObjectBuilder CreateNoVoiceIconBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.VoiceButton,
            Sprite = OtokoFileAtlas.NoVoiceIcon,
            Position = new VFPosition(56, 171)
        };
    }

    /// <summary>
    /// The three locals are shared by the click, UpdateSprite and AddSetting closures of this one
    /// button.
    /// </summary>
    private static IVFGameObjectBuilder CreateVoiceButtonBuilder(string voiceFileName)
    {
        // Set true to end the current voice mask panel and reset to false before a new one is
        // made.
        bool isMaskDestroy = false;
        // Stays null until AddSetting runs.
        AudioSource audioSource = null;
        // Counts seconds of playback for the animation. A nonzero value after playback stops is
        // what marks playback as just finished.
        float timer = 0f;

        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.VoiceButton,
            Sprite = OtokoFileAtlas.VoiceButtonDefault,
            Position = new VFPosition(56, 171),
            IsEnabled = () => !string.IsNullOrEmpty(voiceFileName),
            OnClick = () =>
            {
                // AddSetting creates audioSource, so clicks before it runs do nothing. A click
                // while the clip is still loading also does nothing.
                if (audioSource != null && audioSource.clip != null)
                {
                    // The flag is cleared first; otherwise a mask created on a replay would see
                    // the previous true value and be destroyed at once.
                    isMaskDestroy = false;
                    CreateVoiceMaskPanelBuilder(() => isMaskDestroy).Create();
                    // This is cleared again in UpdateSprite once playback ends.
                    SessionManager.OtokoFile.IsBgmOff = true;
                    audioSource.Play();
                }
            },
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            //ボタン状態に合わせて画像を更新
            UpdateSprite = () =>
            {
                // While playing, the timer steps through four frames at 0.5-second intervals. For
                // example, a timer of 1.2 falls under 1.5 and returns VoiceButton2.
                if (audioSource.isPlaying)
                {
                    timer += Time.deltaTime;
                    if (timer < 0.5f)
                        return OtokoFileAtlas.VoiceButton0;
                    else if (timer < 1f)
                        return OtokoFileAtlas.VoiceButton1;
                    else if (timer < 1.5f)
                        return OtokoFileAtlas.VoiceButton2;
                    else if (timer < 2f)
                        return OtokoFileAtlas.VoiceButton3;
                    else
                    {
                        // Once the timer passes 2 seconds it wraps to 0, so the four-frame cycle
                        // repeats for longer clips.
                        timer = 0;
                        return OtokoFileAtlas.VoiceButton0;
                    }
                }
                else
                {
                    //停止しているが、timerが０ではない場合（再生終了直後）
                    if (timer != 0)
                    {
                        // The first update after playback stops ends the voice mask panel, turns
                        // the BGM flag back off and restores the default sprite. Resetting the
                        // timer keeps this from repeating.
                        isMaskDestroy = true;
                        SessionManager.OtokoFile.IsBgmOff = false;
                        timer = 0;
                        return OtokoFileAtlas.VoiceButtonDefault;
                    }
                    //停止していて、timerが０の場合
                    else
                        return null;
                }
            }
        };

        //音声ファイル用AudioSourceコンポーネントをセット
        builder.AddSetting += go =>
        {
            // The AudioSource is added to the button's own object.
            audioSource = go.AddComponent<AudioSource>();
            // With playOnAwake off, the clip plays only through audioSource.Play in OnClick.
            audioSource.playOnAwake = false;
            var uri = SrcServer.OtokoFile.Path + "/" + voiceFileName;
            // The clip loads in the background; audioSource.clip stays null until LoadAudio
            // assigns it.
            VFSceneManager.SceneController.StartCoroutine(LoadAudio(uri, audioSource));
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateGetConditionBaseBuilder(IVFMessage title, IVFMessage caption)
    {
        // The two labels use LocalPosition, so they are placed relative to this base rather than
        // to the popup.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.GetConditionBase,
            Sprite = OtokoFileAtlas.GetCondition,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 378,
            Position = new VFPosition(0, -166),
            Children =
            {
                CreateGetConditionTitleLabelBuilder(title),
                CreateGetConditionCaptionLabelBuilder(caption),
            }
        };
    }

    private static IVFGameObjectBuilder CreateGetConditionTitleLabelBuilder(IVFMessage message)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.GetConditionLabel,
            LocalPosition = new VFPosition(41, 16.5f),
            Message = message,
            Alignment = NGUIText.Alignment.Left,
            Width = 256,
            Height = 16,
            FontSize = 16,
            FontColor = SiteSettings.SiteColorMain
        };
    }

    private static IVFGameObjectBuilder CreateGetConditionCaptionLabelBuilder(IVFMessage message)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.GetConditionLabel,
            LocalPosition = new VFPosition(41, -9),
            Message = message,
            Alignment = NGUIText.Alignment.Left,
            Width = 256,
            Height = 32,
            FontSize = 16,
        };
    }

    private static IVFGameObjectBuilder CreateCharacterCommentBaseBuilder(IVFMessage charaComment, IVFTexture texture, IVFMessage charaCommentName)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.CharaCommentBase,
            Texture = texture,
            Width = 378,
            Height = 128,
            Position = new VFPosition(0, -54),
            Children =
            {
                CreateCharaCommentLabelBuilder(charaComment),
                CreateCharacterCommentNameTextBuilder(charaCommentName),
            },
            AddSetting = gameobject =>
            {
                // The dto texture is switched to sliced with fixed borders so it stretches to
                // 378×128 as a nine-slice.
                var uiTexture = gameobject.GetComponent<UITexture>();
                uiTexture.type = UIBasicSprite.Type.Sliced;
                uiTexture.border = new Vector4(56, 14, 14, 40);
            }
        };
    }

    private static IVFGameObjectBuilder CreateCharacterCommentNameTextBuilder(IVFMessage commentNameText)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.CharaCommentNameText,
            LocalPosition = new VFPosition(44, -48f),
            Message = commentNameText,
            Alignment = NGUIText.Alignment.Right,
            Width = 256,
            Height = 20,
            FontSize = 16,
            MaxLine = 1,
        };
    }

    private static IVFGameObjectBuilder CreateCharaCommentLabelBuilder(IVFMessage message)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.GetConditionLabel,
            LocalPosition = new VFPosition(-4, 12),
            Message = message,
            Alignment = NGUIText.Alignment.Left,
            Width = 320,
            Height = 48,
            FontSize = 16,
            AddSetting = gameObject =>
            {
                //pivot設定
                var label = gameObject.GetComponent<UILabel>();
                // A top pivot anchors the label at its top edge, so extra lines grow downward from
                // the LocalPosition.
                label.pivot = UIWidget.Pivot.Top;
            }
        };
    }

    private static IVFGameObjectBuilder CreateHeroineCommentBaseBuilder(IVFMessage heroineComment, IVFTexture texture)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.HeroineCommentBase,
            Texture = texture,
            Width = 378,
            Position = new VFPosition(0, -263),
            Children =
            {
                CreateHeroineCommentLabelBuilder(heroineComment),
            },
            AddSetting = gameobject =>
            {
                // Same sliced setup as the character comment, with its own borders for this
                // texture at width 378.
                var uiTexture = gameobject.GetComponent<UITexture>();
                uiTexture.type = UIBasicSprite.Type.Sliced;
                uiTexture.border = new Vector4(100, 0, 12, 0);
            }
        };
    }

    private static IVFGameObjectBuilder CreateHeroineCommentLabelBuilder(IVFMessage message)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.GetConditionLabel,
            LocalPosition = new VFPosition(43, 34),
            Message = message,
            Alignment = NGUIText.Alignment.Left,
            Width = 256,
            Height = 68,
            FontSize = 16,
            AddSetting = gameObject =>
            {
                //pivot設定
                var label = gameObject.GetComponent<UILabel>();
                // A top pivot keeps multi-line heroine text anchored at its upper edge.
                label.pivot = UIWidget.Pivot.Top;
            }
        };
    }

    //=================================
    // 閉じるボタン
    //=================================

    private static VFButtonBuilder CreateCloseButtonBuilder(Action close)
    {
        // OnClick is the combined delegate from CreatePanelBuilder, so one press sets the destroy
        // flag and then runs any caller action.
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5, -374),
            SE = ResourceSE.SE_02,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = close,
        };
    }

    //=================================
    // ボイス用マスク
    //=================================

    private static IVFGameObjectBuilder CreateVoiceMaskPanelBuilder(Func<bool> isDestroy)
    {
        // The mask panel polls the given function and is destroyed once it returns true, which
        // UpdateSprite arranges when playback ends.
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.CommonPopup,
            IsDestroy = isDestroy,
            Children =
            {
                CreateVoiceMaskBuilder(),
            }
        };
    }

    private static IVFGameObjectBuilder CreateVoiceMaskBuilder()
    {
        // No sprite or texture is set; only the screen-sized bounds are given.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.VoiceMask,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    //=================================
    // その他
    //=================================

    private static string CreateRarityStar(int rarity)
    {
        // Writes five characters, filled for each index below rarity. Rarity 3 gives ★★★☆☆, 0 or
        // less gives five empty stars, and 5 or more gives five filled.
        var builder = new System.Text.StringBuilder();
        for (int i = 0; i < 5; i++)
        {
            if (i < rarity)
                builder.Append('★');
            else
                builder.Append('☆');
        }
        return builder.ToString();
    }

    private static IEnumerator LoadAudio(string audioUrl, AudioSource audioSource)
    {
        // The using block disposes the WWW after the clip is taken from it. Until this coroutine
        // finishes, clip stays null and voice clicks are ignored.
        using (var www = new WWW(audioUrl))
        {
            while (!www.isDone)
                yield return www;

            // The clip is read only after isDone, so a partly loaded clip is never assigned.
            audioSource.clip = www.GetAudioClipCompressed();
        }
    }
}
