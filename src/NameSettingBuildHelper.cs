/*
 * Builds the name entry popup for first registration or for editing, and saves the name. Create
 * copies the session's stored family and given names into static fields, then builds a panel with
 * two text inputs, an OK button and, when editing, a close button. A coroutine loads an NG word
 * list in the background. OK validates both inputs for length, forbidden characters, NG words and,
 * in English, an ASCII-only rule, then asks for confirmation and saves through NameSettingDao. The
 * panel stays up until the static IsDestroy flag is set, which the close button and the
 * save-success paths do.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 名前差し込みの作成を助ける
/// </summary>
public class NameSettingBuildHelper
{
    /// <summary>
    /// Child names and draw order inside the panel; the ordinal of InputBackground (8) is the base
    /// for the input labels' depths.
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBackground,
        Charm,
        OKButton,
        CloseButton,
        RandomButton,
        ItemBackground,
        PleaseInputText,
        InputBackground,
        LastNameInput,
        FirstNameInput
    }

    /// <summary>
    /// Encoding name passed to the NG word loader.
    /// </summary>
    private const string SYS_CHAR_SET = "UTF-8";

    /// <summary>
    /// Static, so the names outlive each instance; they feed both the input defaults and the
    /// confirmation text, and a null session name leaves the earlier value in place.
    /// </summary>
    private static string LastName = string.Empty;
    private static string FirstName = string.Empty;
    /// <summary>
    /// Read by the panel's IsDestroy predicate; CreatePanel clears it, and the close button or a
    /// successful save sets it, which removes the panel.
    /// </summary>
    private static bool IsDestroy = false;

    /// <summary>
    /// Stored when each input object is built; the OK handler reads their UIInput components
    /// through these references.
    /// </summary>
    private GameObject LastNameGameObject;
    private GameObject FirstNameGameObject;
    private CSVReader CsvReader;
    /// <summary>
    /// Assigned only when LoadNgWordText finishes; each entry is matched as a substring of both
    /// names.
    /// </summary>
    private System.Collections.Generic.List<string> NgWordList;
    private bool IsNewRegistration;
    /// <summary>
    /// Maximum characters per name: 10 in English and 5 otherwise. It is set while the dialog is
    /// built and used both as the input's limit and in validation.
    /// </summary>
    private int characterlimit;

    /// <summary>
    /// Entry point; isNewRegist true builds the registration variant, which has no close button and
    /// leads into the story after saving.
    /// </summary>
    public void Create(bool isNewRegist)
    {
        this.IsNewRegistration = isNewRegist;

        // The names must be copied before CreatePanel, because the input defaults are read from
        // these fields while the dialog is built.
        if (SessionManager.UserStatus.UserLastName != null)
        {
            LastName = SessionManager.UserStatus.UserLastName.ToString();
        }

        if (SessionManager.UserStatus.UserFirstName != null)
        {
            FirstName = SessionManager.UserStatus.UserFirstName.ToString();
        }

        CreatePanel().Create(null);
    }

    /// <summary>
    /// パネルを作成する
    /// </summary>
    private IVFPanelBuilder CreatePanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.NameSetting;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateNameEditBackground());

        //NGワードをテキストからロードする
        VFSceneManager.SceneController.StartCoroutine(this.LoadNgWordText());

        // Cleared before the predicate is registered, so a flag left true by an earlier popup does
        // not remove this one at once; the lambda reads the static field each time it is checked.
        IsDestroy = false;
        builder.IsDestroy += () => IsDestroy;

        return builder;
    }

    /// <summary>
    /// マスクを作成する
    /// </summary>
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Full-screen mask sized by ScreenUtil's mask dimensions, centered at the origin behind
        // the dialog.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    /// <summary>
    /// 名前編集の背景を作成する
    /// </summary>
    private VFGameObjectBuilder CreateNameEditBackground()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.PopupBackground;

        // New registration and editing use different background textures; only editing adds a
        // close button further down.
        if (this.IsNewRegistration)
        {
            builder.Texture = HelpAndSettingTexture.BgNameRegister;
        }
        else
        {
            builder.Texture = HelpAndSettingTexture.BgNameEdit;
        }
        builder.Position = new VFPosition(0f, 26f, 0f);
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateCharmObjectBuilder());

        // English puts the given name in the upper field (y 85) and the family name below it (y
        // -2); other languages reverse that order. characterlimit is set here so the input
        // callbacks and validation see the right limit.
        if (VFSettingManager.Config.Language == VFLanguage.English)
        {
            characterlimit = 10;
            builder.Children.Add(CreateUserNameInputBuilder(false, new VFPosition(0f, 85f, 0f), FirstName));
            builder.Children.Add(CreateUserNameInputBuilder(true, new VFPosition(0f, -2f, 0f), LastName));
        }
        else
        {
            characterlimit = 5;
            builder.Children.Add(CreateUserNameInputBuilder(true, new VFPosition(0f, 85f, 0f), LastName));
            builder.Children.Add(CreateUserNameInputBuilder(false, new VFPosition(0f, -2f, 0f), FirstName));
        }

        builder.Children.Add(CreateOKButtonBuilder());

        if (!this.IsNewRegistration)
        {
            builder.Children.Add(CreateCloseButton());
        }

        return builder;
    }

    /// <summary>
    /// ナイトの画像を作成する
    /// </summary>
    private IVFGameObjectBuilder CreateCharmObjectBuilder()
    {
        // The constructor callback sets the pivot to Top, so the Position below places the
        // sprite's top edge.
        return new VFGameObjectBuilder(gameObject =>
        {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = HelpAndSettingAtlas.Charm,
            Position = new VFPosition(147.5f, 238f, 0f),
            Animation = new CharmRightAnimation()
        };
    }

    /// <summary>
    /// 入力欄を作成する
    /// </summary>
    private IVFGameObjectBuilder CreateUserNameInputBuilder(bool isLastName, VFPosition position, string defaultName)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.Position = position;

        if (isLastName)
        {
            builder.NameAndDepth = Depth.LastNameInput;
        }
        else
        {
            builder.NameAndDepth = Depth.FirstNameInput;
        }

        builder.Width = 200;
        int fontSize = 18;
        // Runs when the object is built: it stores the object for the OK handler, then adds a
        // UILabel and a UIInput set up for one clamped, centered, black line.
        builder.AddSetting += gameObject =>
        {
            if (isLastName)
            {
                LastNameGameObject = gameObject;
            }
            else
            {
                FirstNameGameObject = gameObject;
            }

            UILabel label = gameObject.AddComponent<UILabel>();

            // BoxColliderがアタッチされてたらLabel作成時にUIBoxColliderが自動作成される
            BoxCollider collider = gameObject.GetComponent<BoxCollider>();

            // A collider is added only if none exists. With Width set to 200 above, the width
            // stays 200, and a Height still at 0 becomes the font size, 18.
            if (collider == null)
            {
                if (builder.Width == 0)
                {
                    // ラベルの文字数×FontSize がWidthに詰められる
                    builder.Width = label.text.Length * fontSize;
                }

                if (builder.Height == 0)
                {
                    // FontSize分がHeightに詰められる
                    builder.Height = fontSize;
                }

                VFBuildHelper.AddBoxCollider(gameObject, builder.Width, builder.Height);
            }

            // With InputBackground at 8, the family-name label gets depth 9 and the given-name
            // label gets 10.
            if (isLastName)
            {
                label.depth = (int)Depth.InputBackground + 1;
            }
            else
            {
                label.depth = (int)Depth.InputBackground + 2;            
            }

            //ゴシック体
            label.bitmapFont = ResourceFont.MainFont.GetUIFont();
            label.width = builder.Width;
            label.height = builder.Height;
            label.fontSize = fontSize;
            label.fontStyle = UnityEngine.FontStyle.Normal;
            label.color = Color.black;
            label.effectColor = Color.black;
            label.effectStyle = UILabel.Effect.None;
            label.alignment = NGUIText.Alignment.Center;
            label.overflowMethod = UILabel.Overflow.ClampContent;

            UIInput input = gameObject.AddComponent<UIInput>();
            input.label = label;
            // defaultName is the string passed in when this builder was made, so later changes to
            // the static name fields do not reach an input already set up.
            input.value = defaultName;
            input.inputType = UIInput.InputType.Standard;

            //UI定義名前設定_レイアウト修正によるメールアドレス入力
            if (VFSettingManager.Config.Language == VFLanguage.English)
            {
            input.keyboardType = UIInput.KeyboardType.EmailAddress;
            }

            //改行対策
            input.onReturnKey = UIInput.OnReturnKey.Submit;

            // The input caps typing at the same limit that ValidateUserName checks.
            input.characterLimit = characterlimit;
            input.activeTextColor = Color.black;
            input.caretColor = Color.black;
            input.label.color = Color.black;
            input.label.width = builder.Width;
            input.label.maxLineCount = 1;
        };

        return builder;
    }

    /// <summary>
    /// OKボタンを作成する
    /// </summary>
    private IVFGameObjectBuilder CreateOKButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.OKButton;
        builder.Sprite = HelpAndSettingAtlas.NameEditOK;
        builder.Position = new VFPosition(0f, -96f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Validates the current input values and, on failure, shows only the first error. For
        // example, an empty family name shows LastNameNoInputError even if the given name is also
        // wrong. On success the names go into the static fields before the confirmation popup is
        // built, because its labels format those fields.
        builder.OnClick = () =>
        {
            UIInput lastNameInput = LastNameGameObject.GetComponent<UIInput>();
            UIInput firstNameInput = FirstNameGameObject.GetComponent<UIInput>();

            System.Collections.Generic.List<string> errorList = ValidateUserName(lastNameInput.value, firstNameInput.value);

            if (errorList.Count == 0)
            {
                LastName = lastNameInput.value;
                FirstName = firstNameInput.value;

                PopupBuildHelper.CreateCommonYesNoPopup(CreatePopupLabelBuilderList(), PopUpAtlas.ButtonPopupYes, PopUpAtlas.ButtonPopupNO, () =>
                {
                    // Confirmation chosen: the names are put in the session's temporary fields,
                    // and NameSettingDao reports success or failure to the callback.
                    SessionManager.UserStatus.TmpUserLastName = LastName;
                    SessionManager.UserStatus.TmpUserFirstName = FirstName;
                    NameSettingDao dao = new NameSettingDao(result =>
                    {
                        if (result)
                        {
                            // Registration closes the name panel at once and shows the
                            // release-guide popup, whose OK starts the story. Editing refreshes
                            // the header and closes the panel only after the completion popup is
                            // acknowledged.
                            if (IsNewRegistration)
                            {
                                NameSettingBuildHelper.IsDestroy = true;
                                PopupBuildHelper.CreateCommonMiddleOKPopup(CreateDoubtTwoReleaseGuidePopupBuilderList(), PopUpAtlas.ButtonPopupOK, () =>
                                {
                                    StoryManager.StartStory();
                                }, PopUpAtlas.CommonMaskBackground);
                            }
                            else
                            {
                                HeaderBuildHelper.Update();
                                PopupBuildHelper.CreateCommonOKPopup(Message.ChangeCompletion, PopUpAtlas.ButtonPopupOK, () =>
                                {
                                    NameSettingBuildHelper.IsDestroy = true;
                                }, PopUpAtlas.CommonMaskBackground);
                            }
                        }
                        else
                        {
                            // On failure only a log line is written, and the name panel stays
                            // open.
                            Debug.Log("SaveError");
                        }
                    });
                    dao.Execute();
                },
                null,
                PopUpAtlas.CommonMaskBackground);
            }
            else
            {
                PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(errorList[0]), null, PopUpAtlas.CommonMaskBackground);
            }
        };

        return builder;
    }

    /// <summary>
    /// ポップアップの文章リストを作成する
    /// </summary>
    private System.Collections.Generic.IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList()
    {
        System.Collections.Generic.IList<IVFGameObjectBuilder> list = new System.Collections.Generic.List<IVFGameObjectBuilder>();
        list.Add(CreateUserNameLabel());
        list.Add(CreateConfirmLabel());

        return list;
    }

    /// <summary>
    /// ユーザ名のラベルを作成する
    /// </summary>
    private static VFLabelBuilder CreateUserNameLabel()
    {
        // Static because it reads only the static names; it passes VFMessage the confirmation
        // format filled in both orders, family name first and given name first.
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0f, 52f, 0f),
            Message = new VFMessage(string.Format(Message.NameSettingConfirmUserName.Message,LastName,FirstName),string.Format(Message.NameSettingConfirmUserName.Message,FirstName,LastName)),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 8,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    /// <summary>
    /// 確認のラベルを作成する
    /// </summary>
    private VFLabelBuilder CreateConfirmLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0f, 15f, 0f),
            Message = new VFMessage(Message.NameSettingConfirm.Message),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 8,
            FontColor = Color.black
        };
    }

    /// <summary>
    /// ポップアップの文章リストを作成する
    /// </summary>
    private System.Collections.Generic.IList<IVFGameObjectBuilder> CreateDoubtTwoReleaseGuidePopupBuilderList()
    {
        // Three items for the registration-complete popup: two text labels and a stamp image.
        System.Collections.Generic.IList<IVFGameObjectBuilder> list = new System.Collections.Generic.List<IVFGameObjectBuilder>();
        list.Add(CreateDoubtTwoReleaseGuideLabel());
        list.Add(CreateDoubtTwoReleaseCommentsLabel());
        list.Add(CreateStamp());

        return list;
    }

    /// <summary>
    /// ティナ名義2章公開のお知らせラベルを作成する
    /// </summary>
    private static VFLabelBuilder CreateDoubtTwoReleaseGuideLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0f, 124f, 0f),
            Message = Message.DoubtTwoThreeReleaseGuide,
            Width = 305,
            Height = 60,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 8,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    /// <summary>
    /// ティナ名義2章公開のお知らせラベルを作成する
    /// </summary>
    private static VFLabelBuilder CreateDoubtTwoReleaseCommentsLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0f, 44f, 0f),
            Message = Message.DoubtTwoThreeReleaseComments,
            Width = 305,
            Height = 80,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 8,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    /// <summary>
    /// 先輩から敬具の押印を作成する
    /// </summary>
    private VFGameObjectBuilder CreateStamp()
    {
        // Stamp image loaded as a DlTexture by file name, sized 222 by 160.
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, -77f, 0f),
            Height = 160,
            Width = 222,
            Texture = new DlTexture("stamp_doubtyna_respect.png")
        };
    }

    /// <summary>
    /// 閉じるボタンを作成する
    /// </summary>
    private VFButtonBuilder CreateCloseButton()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(0f, -250f, 0f);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Closing only sets the flag; nothing is saved, and the static names keep whatever OK last
        // stored.
        builder.OnClick += () =>
        {
            IsDestroy = true;
        };

        return builder;
    }

    //ロードしたテキストからデータベースを生成する
    private System.Collections.IEnumerator LoadNgWordText()
    {
        // Reads ng_word.txt from StreamingAssets; the inner coroutine is yielded so that the load
        // finishes before GetCSVData is read.
        string ng_word_filepath = System.IO.Path.Combine(Application.streamingAssetsPath, "ng_word.txt");
        CsvReader = new CSVReader();

        yield return VFSceneManager.SceneController.StartCoroutine(CsvReader.NGWordLoad(ng_word_filepath, SYS_CHAR_SET));

        NgWordList = CsvReader.GetCSVData();
    }

    /// <summary>
    /// ユーザ名
    /// </summary>
    /// <param name="lastName">姓</param>
    /// <param name="firstName">名</param>
    /// <returns>エラーメッセージのリスト</returns>
    private System.Collections.Generic.List<string> ValidateUserName(string lastName, string firstName)
    {
        // Each name goes through one chain: empty, longer than characterlimit, any forbidden
        // character, then NG words. The first three checks stop at the first failure. The NG word
        // step adds a message for every listed word found, so one name can add the same message
        // several times.
        System.Collections.Generic.List<string> errorList = new System.Collections.Generic.List<string>();

        // A single matching character anywhere in a name rejects it; the class also includes the
        // backslash.
        string patternString = @"[\\ \u3000\^\.\$\*\?\|\(\)\[\]\{\}\+\-,:;_\&\#\'\""]"; //半角/全角スペース、^  $  *  ? | ( ) [ ] { } + ‐（ハイフン）、(,)(:)(;)(_)(&)(#)(')(")

        //姓入力チェック
        if (lastName == string.Empty)
        {
                errorList.Add(Message.LastNameNoInputError.Message);
        }
        else if (lastName.Length <= 0 || lastName.Length > characterlimit)
        {
            errorList.Add(Message.LastNameCountError.Message);
        }
        else if (System.Text.RegularExpressions.Regex.IsMatch(lastName, patternString))
        {
            errorList.Add(Message.LastNameSettingError.Message);
        }
        else
        {
            AotSafe.ForEach(NgWordList
                , ng_word =>
            {
                // IndexOf does a culture-sensitive substring search; for example, with "ab" in the
                // list, "xaby" is rejected.
                if (lastName.IndexOf(ng_word) > -1)
                {
                    errorList.Add(Message.LastNameNGWordError.Message);
                }
            }
            );
        }

        //名前入力チェック
        if (firstName == string.Empty)
        {
            errorList.Add(Message.FirstNameNoInputError.Message);
        }
        else if (firstName.Length <= 0 || firstName.Length > characterlimit)
        {
            errorList.Add(Message.FirstNameCountError.Message);
        }
        else if (System.Text.RegularExpressions.Regex.IsMatch(firstName, patternString))
        {
            errorList.Add(Message.FirstNameSettingError.Message);
        }
        else
        {
            AotSafe.ForEach(NgWordList
                , ng_word =>
                {
                    if (firstName.IndexOf(ng_word) > -1)
                    {
                        errorList.Add(Message.FirstNameNGWordError.Message);
                    }
                }
            );
        }

        //言語設定によるチェック
        if (VFSettingManager.Config.Language == VFLanguage.English)
        {
            //全角文字のチェック
            if (firstName.Length != System.Text.Encoding.GetEncoding("utf-8").GetByteCount(firstName) ||lastName.Length != System.Text.Encoding.GetEncoding("utf-8").GetByteCount(lastName))
            {
                // English names must be single-byte in UTF-8. "Taro" is 4 characters and 4 bytes
                // and passes, while a two-character kanji name is 6 bytes and adds NameWidthError.
                // This check runs even when earlier errors were found.
                errorList.Add(Message.NameWidthError.Message);
            }
        }
        
        // An empty list means both names passed.
        return errorList;

    }
}
