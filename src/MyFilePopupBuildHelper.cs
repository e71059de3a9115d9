/*
 * Shows the my-file picker popup: the current my file at the top, a scrollable grid of thumbnails
 * below it, and a set button that registers the selected file. Create fetches the thumbnail list
 * through MyFileDao and builds a new instance in the callback, so each panel has its own selection
 * state. The background's AddSetting records its object and starts a coroutine that fills the
 * scroll view in rows of three. Tapping a thumbnail rebuilds the current-file area in confirm or
 * current style and switches between the set-on and set-off buttons. Setting sends
 * MyFileUpdateDao, replaces the session's current DTO, redraws the frames and passes the new
 * thumbnail file name to the ranking callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

public class MyFilePopupBuildHelper
{
    /// <summary>
    /// The current style uses CurrentTitleColor; ChangeCurrentMyfile switches to ConfirmTitleColor
    /// when the tapped file differs from the session's current one.
    /// </summary>
    private const string CurrentTitleColor = "#815516";
    private const string ConfirmTitleColor = "#3A5D7A";

    private enum Depth
    {
        Mask,
        Background,
        MyFileBackground,
        CurrentMyFileState,
        CurrentMyFileImage,
        FileTitleLabel,
        SetMyFileOnButton,
        SetMyFileOffButton,
        FileThumbNailViewBase,
        FileThumbNail,
        CurrentMyFileFrame,
        CurrentSelectedFrame,
        CloseButton
    }

    /// <summary>
    /// Filled by each set button's AddSetting. ChangeSetMyFileButton indexes both keys, so both
    /// buttons must exist before it runs, and Dictionary.Add throws if the same depth is added
    /// twice in one instance.
    /// </summary>
    private Dictionary<Depth, GameObject> SetMyFileButtonObjects = new Dictionary<Depth, GameObject>();

    private List<MyFileThumbNailDto> MyFileThumbNailDtoList;

    /// <summary>
    /// Null until the first thumbnail tap. It keeps the last tapped DTO after setting.
    /// </summary>
    private MyFileThumbNailDto CurrentSelectedThumbNailDto;

    private GameObject MyFileBackgroundObject;

    private GameObject CurrentMyFileBaseObject;

    private GameObject ThumbNailScrollViewObject;

    /// <summary>
    /// The selection frame on the last tapped thumbnail; its parent is that thumbnail's button,
    /// where the set button places the new current frame.
    /// </summary>
    private GameObject CurrentSelectedFrameObject;

    /// <summary>
    /// The latest current-file frame, stored by CreateCurrentMyFileFrameBuilder's AddSetting
    /// whether it was built in the grid or after setting.
    /// </summary>
    private GameObject CurrentMyFileFrameObject;

    /// <summary>
    /// Read by the panel's IsDestroy; the close button sets it.
    /// </summary>
    private bool IsRootPanelDestroy = false;
    
    private Action<string> RankingMyFileChangeCallback;

    public MyFilePopupBuildHelper(List<MyFileThumbNailDto> dto, Action<string> rankingMyFileChangeCallback)
    {
        MyFileThumbNailDtoList = dto;
        RankingMyFileChangeCallback = rankingMyFileChangeCallback;
    }

    public static void Create(Action<string> rankingMyFileChangeCallback)
    {
        // Clears the session's update-request flag each time the popup opens; the set button
        // raises it again when it sends an update.
        SessionManager.MyFile.isUpdateRequest = false;
        new MyFileDao((List<MyFileThumbNailDto> result) =>
        {
            new MyFilePopupBuildHelper(result, rankingMyFileChangeCallback).CreatePanel().Create();
        }).Execute();
    }

    IVFGameObjectBuilder CreatePanel()
    {
        IsRootPanelDestroy = false;
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Name = "MyFilePopup",
            Children =
            {
                CreateMask(),
                CreateBackground(),
            },
        };
        builder.IsDestroy += () => IsRootPanelDestroy;
        return builder;
    }

    VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100,
        };
    }

    VFGameObjectBuilder CreateBackground()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(0, 11, 0),
            Children =
            {
                CreateMyFileBackground(),
                CreateCloseButton()
            },
            Animation = new PopupAnimation()
        };
    }

    VFGameObjectBuilder CreateMyFileBackground()
    {
        IVFSprite fileStateSprite;
        // A null thumbnail file name on the session's current DTO counts as no my file set. The
        // session must hold a DTO here, because it is read without a null check.
        if (SessionManager.MyFile.CurrentMyFileThumbNailDto.ThumbNailFileName != null)
        {   //カレントマイファイルあり
            fileStateSprite = EventRankingAtlas.ObjectMyfileCurrentBase;
        }
        else
        {   //カレントマイファイルなし
            fileStateSprite = EventRankingAtlas.ObjectMyfileNoSettingsBase;
        }

        var builder = new VFGameObjectBuilder(gameobject =>
        {
            // When this object is built, set-off is shown and set-on hidden, so nothing can be set
            // until a thumbnail other than the current file is tapped; SetMyFileButtonObjects must
            // already hold both buttons.
            ChangeSetMyFileButton(false);
        })
        {
            NameAndDepth = Depth.MyFileBackground,
            Texture = new DlTexture("bg_myfile.png"),
            Children =
            {
                CreateCurrentMyFileBase(SessionManager.MyFile.CurrentMyFileThumbNailDto, fileStateSprite, CurrentTitleColor),
                CreateSetMyFileButton(Depth.SetMyFileOnButton, EventRankingAtlas.ButtonMyfileSetOn),
                CreateSetMyFileButton(Depth.SetMyFileOffButton, EventRankingAtlas.ButtonMyfileSetOff)
            },
            AddSetting = gameobject =>
            {
                MyFileBackgroundObject = gameobject;
                // The grid is built in a coroutine so a long list is spread over frames; it is
                // parented to this background object.
                VFSceneManager.SceneController.StartCoroutine(CreateFileThumbNailScrollViewBuilder(gameobject));
            }
        };
        return builder;
    }

    VFGameObjectBuilder CreateCurrentMyFileBase(MyFileThumbNailDto dto, IVFSprite fileStateSprite, string titleColor = null)
    {
        var builder = new VFGameObjectBuilder
        {
            Name = "CurrentMyFileBase",
            LocalPosition = new VFPosition(0, -84, 0),
            AddSetting = (gameobject)=> CurrentMyFileBaseObject = gameobject
        };

        // The image and the title label are added only when the DTO has them; the state sprite is
        // always added.
        if (dto.ThumbNailFileName != null)
            builder.Children.Add(CreateCurrentMyFileImageBuilder(dto));

        builder.Children.Add(CreateCurrentMyFileStateBuilder(dto, fileStateSprite));

        if (dto.FileTitle != null)
            builder.Children.Add(CreateFileTitleLabelBuilder(dto, titleColor));

        return builder;
    }

    VFGameObjectBuilder CreateCurrentMyFileImageBuilder(MyFileThumbNailDto dto)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CurrentMyFileImage,
            Texture = new DlTexture(dto.ThumbNailFileName),
            LocalPosition = new VFPosition(-100, 190, 0),
            Width = 106,
            Height = 106
        };
    }

    IVFGameObjectBuilder CreateCurrentMyFileStateBuilder(MyFileThumbNailDto dto, IVFSprite fileStateSprite)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CurrentMyFileState,
            Sprite = fileStateSprite,
            LocalPosition = new VFPosition(0, 201, 0)
        };
    }

     IVFGameObjectBuilder CreateFileTitleLabelBuilder(MyFileThumbNailDto dto, string titleColor)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.FileTitleLabel,
            LocalPosition = new VFPosition(57.5f, 190, 0),
            Message = new VFMessage(dto.FileTitle),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            FontColor = VFStringUtil.HexToColor(titleColor),
            Width = 194,
            Height = 150,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 5,
            Overflow = UILabel.Overflow.ClampContent
        };
    }

    VFButtonBuilder CreateSetMyFileButton(Depth depth, IVFSprite buttonSprite)
    {
        var builder = new VFButtonBuilder
       {
            NameAndDepth = depth,
            Sprite = buttonSprite,
            LocalPosition = new VFPosition(5, -273,0),
            SE=ResourceSE.SE_01,
            OnClick = ()=>{
                //OKボタンを押したら
                if (depth == Depth.SetMyFileOnButton)
                {
                    SessionManager.MyFile.isUpdateRequest = true;
                    new MyFileUpdateDao((bool isUpdateSuccess) =>
                    {
                        if(isUpdateSuccess == false){ Debug.LogError("マイファイルのアップデートに失敗しました ");}
                    }).Execute();

                    //カレントマイファイルを更新
                    SessionManager.MyFile.CurrentMyFileThumbNailDto = CurrentSelectedThumbNailDto;

                    //セットするボタンをOFFにする
                    ChangeSetMyFileButton(false);

                    //カレントマイファイル背景をリセットする
                    DestroyCurrentMyFileBaseObject();
                    // Rebuilt under MyFileBackgroundObject in current style, because the selected
                    // DTO is now the session's current file.
                    CreateCurrentMyFileBase(CurrentSelectedThumbNailDto, EventRankingAtlas.ObjectMyfileCurrentBase, CurrentTitleColor).Create(MyFileBackgroundObject);

                    //カレントマイファイルフレームをリセットする
                    if (CurrentMyFileFrameObject != null)
                    {
                        GameObject.Destroy(CurrentMyFileFrameObject);
                        CurrentMyFileFrameObject = null;
                    }
                    // The new current frame goes on the selected thumbnail's button, found as the
                    // parent of the selection frame, so a thumbnail must have been tapped first.
                    CreateCurrentMyFileFrameBuilder().Create(CurrentSelectedFrameObject.transform.parent.gameObject);

                    //ランキング側のマイファイル画像を更新する
                    RankingMyFileChangeCallback(CurrentSelectedThumbNailDto.ThumbNailFileName);
                }
            },
            IsEnabled = () => depth == Depth.SetMyFileOnButton,
            Disabled = Color.white
       };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Keyed by depth, so each instance holds one on button and one off button.
        builder.AddSetting += (gameobject) => SetMyFileButtonObjects.Add(depth, gameobject);
        return builder;
    }

    void ChangeSetMyFileButton(bool isEnable)
    {
        SetMyFileButtonObjects[Depth.SetMyFileOnButton].SetActive(isEnable);
        SetMyFileButtonObjects[Depth.SetMyFileOffButton].SetActive(!isEnable);
    }

    IEnumerator CreateFileThumbNailScrollViewBuilder(GameObject PanelRootObject)
    {
        var builder = new VFScrollViewBuilder
        {
            Depth = PanelDepth.CommonPopup.GetHashCode() + 1,
            Name = "ScrollView",
            LocalPosition = new VFPosition(33.2f, -40f, 0),
            Width = VFSettingManager.Config.BaseWidth,
            Height = 247,
            Softness = new Vector2(4, 4),
            Offset = new Vector2(0, -33.2f),
            DragEffect = UIScrollView.DragEffect.Momentum,
            AddSetting = (gameobject) => ThumbNailScrollViewObject = gameobject
        };
        builder.Create(PanelRootObject);

        // index is the 1-based position in the list; row and column place the items three per row.
        int index = 1;
        int row = 0;
        int column = 0;
        foreach (var dto in MyFileThumbNailDtoList)
        {
            // Yields for one frame before items 21, 42, 63 and so on, so at most about twenty
            // thumbnails are created per frame.
            if (index % 21 == 0) yield return null;

            IVFGameObjectBuilder scrollBackground = null;
            // A row background is attached to the first item of each row (index 1, 4, 7 and so
            // on). With 8 items, index 7 gives 8 - 7 = 1 < 3, so that row gets the last-row size.
            if (index % 3 == 1)
            { //3個間隔で背景を設定する
                bool isLastRow = (MyFileThumbNailDtoList.Count - index) < 3;
                scrollBackground = CreateScrollBackground(isLastRow);
            }
            else
            {
                scrollBackground = null;
            }

            // Columns are 119 apart starting at x = -150, and rows are 109 apart going down: index
            // 5 is row 1, column 1, at (-31, -109).
            var position = new VFPosition(column * 119 - 150, row * -109, 0);
            CreateOtokoFileThumbNailBuilder(dto, position, scrollBackground);

            column++;
            if (index % 3 == 0)
            {
                row++;
                column = 0;
            }
            index++;
        }
    }

    void CreateOtokoFileThumbNailBuilder(MyFileThumbNailDto dto, VFPosition position, IVFGameObjectBuilder scrollBackground)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.FileThumbNail,
            Name = dto.ThumbNailFileName + " OtokoFileId" + dto.OtokoFileId,
            LocalPosition = position,
            SE = ResourceSE.SE_01,
            Width = 106,
            Height = 106,
        };

        if(!string.IsNullOrEmpty(dto.ThumbNailFileName))
        { //DTOにThumbNailファイル名があるときだけBuilderに設定する（画像がないときは真っ白になるので）
            // CreateDlTexture adds .png when the name lacks it.
            builder.Texture = CreateDlTexture(dto.ThumbNailFileName);
        }

        // Compared against the session's current file, so the current frame appears on that
        // thumbnail when the grid is built.
        if (dto.OtokoFileId == SessionManager.MyFile.CurrentMyFileThumbNailDto.OtokoFileId)
        {   //現在登録されているマイファイルのときはカレントマイファイルのフレームを表示する
            builder.Children.Add(CreateCurrentMyFileFrameBuilder());
        }

        if (scrollBackground != null)
        {
            builder.Children.Add(scrollBackground);
        }

        // The click lambda captures this local, which AddSetting fills when the button is created,
        // so the click receives the created object even though it is unknown when OnClick is
        // assigned.
        GameObject gameobject = null;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.AddSetting += (GameObject childGameObject) =>
        { //スクロールビューに含まれるボタンのときはドラッグ可能にする
            childGameObject.AddComponent<UIDragScrollView>();
            gameobject = childGameObject;
        };
        builder.OnClick += () => ChangeCurrentMyfile(dto, gameobject);
        // Each thumbnail is parented to the scroll view that was created at the start of the
        // coroutine.
        builder.Create(ThumbNailScrollViewObject);
    }

    IVFGameObjectBuilder CreateCurrentMyFileFrameBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CurrentMyFileFrame,
            Sprite = EventRankingAtlas.ObjectMyfileSelectedFrame,
            Height = 106,
            Width = 106,
            LocalPosition = new VFPosition(-1, 1, 0),
            HasBoxCollider = false,
            AddSetting = (gameobject) => CurrentMyFileFrameObject = gameobject
        };
    }

    IVFGameObjectBuilder CreateCurrentSelectedFrameBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CurrentSelectedFrame,
            Sprite = EventRankingAtlas.ObjectMyfileCurrentSelectedFrame,
            Height = 106,
            Width = 106,
            LocalPosition = new VFPosition(-1, 1, 0),
            HasBoxCollider = false,
            AddSetting = (gameobject) => CurrentSelectedFrameObject = gameobject
        };
    }

    IVFGameObjectBuilder CreateScrollBackground(bool isLastRow)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FileThumbNailViewBase,
            LocalPosition = new VFPosition(164.0f, -1.5f, 0.0f),
            Height = 109,
            Width = (int)ScreenUtil.DisplayWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
            AddSetting = (gameobject) => gameobject.AddComponent<UIDragScrollView>()
        };

        //最終段の位置とサイズを調整
        if(isLastRow)
        {
            builder.LocalPosition = new VFPosition(164, 0, 0);
            builder.Height = 106;
        }
        return builder;
    }

    void ChangeCurrentMyfile(MyFileThumbNailDto dto, GameObject selectedObject)
    {
        // Tapping the thumbnail that is already selected only logs a message and changes nothing.
        if( CurrentSelectedThumbNailDto != null && dto.OtokoFileId == CurrentSelectedThumbNailDto.OtokoFileId)
        {
            Debug.Log("同じサムネイルが選択されました");
            return;
        }

        //現在選択したマイファイルDTOに更新する
        CurrentSelectedThumbNailDto = dto;

        //現在選択を更新する
        if (CurrentSelectedFrameObject != null)
        {
            GameObject.Destroy(CurrentSelectedFrameObject);
            CurrentSelectedFrameObject = null;
        }
        // The selection frame becomes a child of the tapped button.
        CreateCurrentSelectedFrameBuilder().Create(selectedObject);

        //カレントマイファイル背景をリセットする
        DestroyCurrentMyFileBaseObject();
        bool isEnable = false;
        IVFSprite setState = EventRankingAtlas.ObjectMyfileCurrentBase;
        string titleColor = CurrentTitleColor;
        // A file other than the session's current one enables set-on and uses the confirm base
        // with ConfirmTitleColor; tapping the current file shows the current style with set-off.
        if (dto.OtokoFileId != SessionManager.MyFile.CurrentMyFileThumbNailDto.OtokoFileId)
        {
            isEnable = true;
            setState = EventRankingAtlas.ObjectMyfileComfirmBase;
            titleColor = ConfirmTitleColor;
        }
        ChangeSetMyFileButton(isEnable);
        CreateCurrentMyFileBase(dto, setState, titleColor).Create(MyFileBackgroundObject);
    }

    void DestroyCurrentMyFileBaseObject()
    {
        // Callers rebuild the current-file area right after this.
        GameObject.Destroy(CurrentMyFileBaseObject);
        CurrentMyFileBaseObject = null;
    }

    DlTexture CreateDlTexture(string filename)
    {
        // Contains matches anywhere in the name: "thumb" becomes "thumb.png", and "a.png.bak" is
        // left as it is.
        return new DlTexture(filename.Contains(".png") ? filename : filename + ".png");
    }

    VFButtonBuilder CreateCloseButton()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
            LocalPosition = new VFPosition(5, -352, 0),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = () =>
            {
                // Only raises the flag; the panel is removed through its IsDestroy check.
                IsRootPanelDestroy = true;
            }
        };
    }
}
