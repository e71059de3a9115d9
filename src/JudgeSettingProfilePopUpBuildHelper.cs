/*
 * Builds and runs the profile popup where the user sets a birth date, picks a job from a scrolling
 * list and types a short job detail. All state lives in static fields, and Profile is replaced on
 * each Create call. The builders' click, change and update callbacks read and write Profile while
 * the popup is open. On confirmation, the values are checked, copied into
 * SessionManager.CommentSend, and an update request is sent. The NG word list used by that check
 * is loaded once from StreamingAssets by a coroutine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using LANNEZO.Core;

public static class JudgeSettingProfilePopUpBuildHelper
{
    private const string SYS_CHAR_SET = "UTF-8";
    /// <summary>職業リストのスクロールView不要フラグ</summary>
	private static bool IsDestroyScroll = false;
    /// <summary>
    /// Kept static so that the loaded word list can be read after the coroutine finishes.
    /// </summary>
    private static CSVReader CsvReader;
    private static IList<string> NgWordList;
    private static SettingProfileDto Profile = null;

    enum Depth
    {
        Mask,
        PopupBackground,
        PopUpInside,
        ProfilePopUpText,
        Charm,
        Button,
        CloseButton,
        OKButton,
        Label,
        JobInfoSelect,
        JobInfoInput,
        ScrollViewParent,
    }

    enum JsonKey
    {
        year,
        month,
        day,
    }

    enum ScrollKey
    {
        Background,
        Button,
        Label
    }

    // プロフィール設定ポップアップ作成
    // ------------------------------------------------------------------------

    public static void Create(SettingProfileDto profile)
    {
        // A null argument is replaced with an empty DTO.
        Profile = profile ?? new SettingProfileDto();

        //NGワードリスト作成
        if (NgWordList == null || NgWordList.Count == 0)
        {
            // The load runs as a coroutine and is not awaited, so the panel is built at once. The
            // list stays null until loading finishes, and a non-empty list is never reloaded.
            VFSceneManager.SceneController.StartCoroutine(LoadNgWordText());
        }

        CreatePanel().Create();
    }

    private static IVFPanelBuilder CreatePanel()
    {
        // This local is captured by both lambdas. Calling close flips it, and the panel's
        // IsDestroy then reports true. The close button and a successful confirmation are the two
        // paths that call close.
        var isPanelDestroy = false;
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommentSendPopUp,
            Children =
            {
                CreateMaskBuilder(),
                CreateProfileEditBuilder(() => isPanelDestroy = true)
            }
        };
        builder.IsDestroy += () => isPanelDestroy;
        return builder;
    }

    // 透明マスクの作成
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }

    // 生年月日・職業入力ポップアップ作成
	private static VFGameObjectBuilder CreateProfileEditBuilder(Action close)
	{
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBackground,
            Texture = JudgeCommentSendTexture.ProfilePopUpBackground,
            Position = new VFPosition(0f, 20f),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateCharmObjectBuilder(),
                CreateProfilePopupTextBuilder(),
                CreateJobInfoInputBuilder(),
                CreateSettingButtonBuilder(close),
                CreateCloseButton(close),
                CreateBirthBackgroundBuilder(100, new VFPosition(-95f, 110f)),
                CreateBirthYearLabelBuilder(),
                CreateBirthBackgroundBuilder(60, new VFPosition(10f, 110f)),
                CreateBirthMonthLabelBuilder(),
                CreateBirthBackgroundBuilder(60, new VFPosition(93f, 110f)),
                CreateBirthDayLabelBuilder(),
                CreateSelectJobBackgroundBuilder()
            }
        };
	}

    // 左下マスコットの作成
    // ------------------------------------------------------------------------

    private static IVFGameObjectBuilder CreateCharmObjectBuilder()
    {
        // Setting the pivot to Top anchors the mascot sprite by its top edge, so LocalPosition
        // places that edge.
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            LocalPosition = new VFPosition(-147.5f, 211f),
            Animation = new CharmRightAnimation()
        };
    }

    // 生年月日BGの作成
    // ------------------------------------------------------------------------

    /// <summary>
    /// 生年月日のBGを作成する
    /// </summary>
    /// <param name="width">横幅</param>
    /// <param name="position">座標</param>
    /// <returns>生年月日BGのビルダー</returns>
    private static IVFGameObjectBuilder CreateBirthBackgroundBuilder(int width, VFPosition position)
    {
        // Three of these are made, one for the year, month and day fields. Pressing any of them
        // opens the same date picker, which sets all three parts at once.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Position = position,
            Width = width,
            Texture = JudgeCommentSendTexture.EditPullDown,
            SpriteType = UIBasicSprite.Type.Sliced,
            OnClick = () =>
            {
                // DatePicker起動
                CreateDatePickerBuilder().Create();
            }
        };

        builder.AddSetting += gameobject => {
            var texture = gameobject.GetComponent<UITexture>();
            // The left 5 and right 27 pixels stay unstretched on the sliced texture, so the
            // 100-wide and 60-wide backgrounds keep the same edges and arrow.
            texture.border = new Vector4(5, 0, 27, 0);
        };

        return builder;
    }

    // 生年月日 年(文字)
    // ------------------------------------------------------------
    //生年月日 年(文字)作成
    private static IVFGameObjectBuilder CreateBirthYearLabelBuilder()
    {
        // The initial text and UpdateText use the same rule: the year is shown only when
        // CheckBirthdayInput passes, so a year of "0" shows nothing. The month and day labels
        // below follow the same pattern.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = CheckBirthdayInput() ? new VFMessage(Profile.BirthYear) : null,
            FontSize = 18,
            Position = new VFPosition(-106.5f, 110f),
            Width = 100,
            Height = 18,
            UpdateText = () =>
            {
                //プロフィールから年月日が取得できない場合は非表示にする
                if (!CheckBirthdayInput())
                {
                    return null;
                }

                return new VFMessage(Profile.BirthYear);
            }
        };
    }

    // 生年月日 月(文字)
    // ------------------------------------------------------------
    //生年月日 月(文字)作成
    private static IVFGameObjectBuilder CreateBirthMonthLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = CheckBirthdayInput() ? new VFMessage(Profile.BirthMonth) : null,
            FontSize = 18,
            Position = new VFPosition(0.5f, 110f),
            Width = 60,
            Height = 18,
            UpdateText = () =>
            {
                //プロフィールから年月日が取得できない場合は非表示にする
                if (!CheckBirthdayInput())
                {
                    return null;
                }

                return new VFMessage(Profile.BirthMonth);
            }
        };
    }

    // 生年月日 日(文字)
    // ------------------------------------------------------------
    //生年月日 日(文字)作成
    private static IVFGameObjectBuilder CreateBirthDayLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = CheckBirthdayInput() ? new VFMessage(Profile.BirthDay) : null,
            FontSize = 18,
            Position = new VFPosition(82f, 110f),
            Width = 60,
            Height = 18,
            UpdateText = () =>
            {
                //プロフィールから年月日が取得できない場合は非表示にする
                if (!CheckBirthdayInput())
                {
                    return null;
                }

                return new VFMessage(Profile.BirthDay);
            }
        };
    }

    // 生年月日 DatePicker起動
    // ------------------------------------------------------------
    //DatePicker起動
    private static IVFGameObjectBuilder CreateDatePickerBuilder()
    {
        // A false result, such as a cancelled picker, leaves Profile unchanged. Otherwise the
        // year, month and day are stored as the strings found under the JsonKey names. The labels
        // and the confirm button read these through their update callbacks.
        return new DatePickerBuilder
        {
            Callback = (result, json) =>
            {
                if (!result)
                {
                    return;
                }

                Profile.BirthYear = json.GetString(JsonKey.year);
                Profile.BirthMonth = json.GetString(JsonKey.month);
                Profile.BirthDay = json.GetString(JsonKey.day);
            }

        };
    }

    // 職業入力欄
    // ------------------------------------------------------------------------

    /// <summary>
    /// 特技プルダウンボタン作成
    /// </summary>
    /// <returns>特技プルダウンボタンビルダー</returns>
    private static IVFGameObjectBuilder CreateSelectJobBackgroundBuilder()
    {
        // When the pulldown is clicked, a new scroll list is built under builder.Parent. The flag
        // must be reset to false before building, or the new list's IsDestroy predicate would
        // already be true.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Position = new VFPosition(0f, -5f),
            SpriteType = UIBasicSprite.Type.Sliced,
            Texture = JudgeCommentSendTexture.EditPullDown,
            Width = 228,
            Children = { CreateSelectJobNameLabelBuilder() },
        };

        builder.AddSetting += gameobject => {
            var texture = gameobject.GetComponent<UITexture>();
            texture.border = new Vector4(5, 0, 27, 0);
        };

        builder.OnClick += () =>
        {
            //リストを選択したあとでも、プルダウンボタンを押したら表示するように
            IsDestroyScroll = false;
            CreateScrollViewParentBuilder().Create(builder.Parent);
        };

        return builder;
    }

    //特技リスト作成
    private static IVFGameObjectBuilder CreateSelectJobNameLabelBuilder()
    {
        // UpdateText shows the job name only after a pick from the list has set IsDestroyScroll.
        // Before that it returns null. The initial Message covers a job that was already in the
        // profile when the popup opened.
        var builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            FontSize = 22,
            Height = 22,
            Width = 220,
            UpdateText = () =>
            {
                //リストを選択していない場合はnull
                if (!IsDestroyScroll || Profile.SelectJob == null)
                {
                    return null;
                }

                return new VFMessage(Profile.SelectJob.JobName);
            }
        };

        if (Profile.SelectJob != null)
        {
            builder.Message = new VFMessage(Profile.SelectJob.JobName);
        }

        return builder;
    }

    /// <summary>
    /// 職業選択View作成
    /// </summary>
    /// <returns>職業選択Viewビルダー</returns>
    private static IVFGameObjectBuilder CreateScrollViewParentBuilder()
    {
        // The IsDestroy lambda reads the static flag each time it is evaluated, so choosing a job
        // removes this whole list.
        return new VFGameObjectBuilder()
        {
            LocalPosition = new VFPosition(0f, -140f),
            NameAndDepth = Depth.ScrollViewParent,
            Children = { CreatePopUpScrollBuilder() },
            IsDestroy = () => IsDestroyScroll
        };
    }

    private static IVFGameObjectBuilder CreatePopUpScrollBuilder()
    {
        // The creation callback calls ResetPosition on the UIScrollView, which scrolls a newly
        // built list back to its start.
        var builder = new VFScrollViewBuilder(gameobject => gameobject.GetComponent<UIScrollView>().ResetPosition())
        {
            NameAndDepth = PanelDepth.CommentSendPopUpScrollView,
            Width = 234,
            Height = 300,
            DisableDragIfFits = true,
            DragEffect = UIScrollView.DragEffect.Momentum,
            Offset = new Vector2(0f, 0f)
        };

        // The index is declared outside the loop so that its final value, equal to JobList.Count,
        // can size the background after the loop.
        int i;
        for (i = 0; i < Profile.JobList.Count; i++)
        {
            builder.Children.Add(CreateSelectButtonBuilder(i));
        }

        // The background is added after the buttons and is sized from the item count. For example,
        // with 4 jobs the buttons sit at y 0, -35, -70 and -105, and the background is 35 × 4 =
        // 140 high.
        builder.Children.Add(CreateSelectBgBuilder(i));
        return builder;
    }

    /// <summary>
    /// 職業リストの背景を作成する
    /// </summary>
    /// <param name="lastIndex">リスト数を渡す</param>
    private static IVFGameObjectBuilder CreateSelectBgBuilder(int lastIndex)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = ScrollKey.Background,
            Texture = JudgeCommentSendTexture.ScrollBackground,
            Width = 228,
            Height = 35 * lastIndex,
            SpriteType = UIBasicSprite.Type.Sliced
        };

        builder.AddSetting += gameobject => {
            var texture = gameobject.GetComponent<UITexture>();
            // A 10-pixel border on every side keeps the corners unstretched for any list height.
            texture.border = new Vector4(10, 10, 10, 10);
        };

        return builder;
    }

    /// <summary>
    /// 特技選択用ボタン作成
    /// </summary>
    /// <param name="index">特技IDのindex</param>
    /// <returns>特技選択用ボタンビルダー</returns>
    private static IVFGameObjectBuilder CreateSelectButtonBuilder(int index)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = ScrollKey.Button,
            Width = 228,
            Height = 35,
            Position = new VFPosition(0f, -35f * index),
            Children = { CreateSelectLabelBuilder(index) }
        };

        // A divider is added under every item except the last. With 4 jobs, items 0 to 2 get a
        // white line and item 3 does not.
        if((index + 1) < Profile.JobList.Count)
            builder.Children.Add(CreateWhiteLineBuilder());

        // The lambda captures this call's own index parameter, so each button selects its own job.
        // Setting the flag first both closes the list and lets the pulldown label show the new
        // choice.
        builder.OnClick += () =>
        {
            IsDestroyScroll = true;
            Profile.SelectJob = Profile.JobList[index];
        };

        return builder;
    }

    /// <summary>
    /// 特技選択ラベル作成
    /// </summary>
    /// <param name="index">特技IDのindex</param>
    /// <returns>特技選択用ボタンビルダー</returns>
    private static IVFGameObjectBuilder CreateSelectLabelBuilder(int index)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ScrollKey.Label,
            Message = new VFMessage(Profile.JobList[index].JobName),
            FontSize = 20,
            Height = 20
        };
    }

    private static IVFGameObjectBuilder CreateWhiteLineBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ScrollKey.Label,
            Texture = new VFTexture("whiteBG.png"),
            LocalPosition = new VFPosition(0f, -16f),
            Width = 220,
            Height = 1
        };
    }

    // 職業詳細
    // ------------------------------------------------------------------------
    /// <summary>
    /// 特技詳細記入欄作成
    /// </summary>
    /// <returns>特技詳細記入欄ビルダー</returns>
    private static IVFGameObjectBuilder CreateJobInfoInputBuilder()
    {
        // CharacterLimit 10 matches the 10-character limit in ValidateJobInfo. Each change is
        // written straight to Profile.JobDetail, so the confirm button always checks the current
        // text.
        var inputBuilder = new VFInputBuilder
        {
            LocalPosition = new VFPosition(0f, -97f),
            NameAndDepth = Depth.JobInfoInput,
            Width = 220,
            Height = 18,
            FontSize = 18,
            CharacterLimit = 10,
            MaxLine = 1,
            CaretColor = Color.gray,
            SelectionColor = Color.white
        };

        if (!string.IsNullOrEmpty(Profile.JobDetail))
        {
            inputBuilder.Message = new VFMessage(Profile.JobDetail);
        }

        inputBuilder.OnChange += message =>
        {
            Profile.JobDetail = message.Message;
        };

        return inputBuilder;
    }

    // 決定ボタン
    // ------------------------------------------------------------------------

    private static IVFGameObjectBuilder CreateSettingButtonBuilder(Action close)
    {
        // The texture and IsEnabled are re-evaluated through callbacks. The button only becomes
        // active once a birth date is set and a job has been picked.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Texture = CheckBirthdayInput() ? JudgeCommentSendTexture.SettingButtonOn : JudgeCommentSendTexture.SettingButtonOff,
            LocalPosition = new VFPosition(5f, -192f),
            SE = ResourceSE.SE_01,
            Disabled = Color.white,
            OnClick = () =>
            {
                // A missing birth date shows an alert and keeps the popup open.
                if (!CheckBirthdayInput())
                {
                    //生年月日の入力がない場合のアラートを表示
                    PopupBuildHelper.CreateCommonAlertPopup(Message.UserBirthdayArea);
                    return;
                }

                //職業情報のバリデーション
                List<string> errorList = ValidateJobInfo(Profile.JobDetail ?? string.Empty);
                if (errorList.Count == 0)
                {
                    SessionManager.CommentSend.Job = Profile.SelectJob;
                    // The three strings are joined with no separator, so the result depends on
                    // whether the month and day strings carry leading zeros.
                    SessionManager.CommentSend.BirthDate = Profile.BirthYear + Profile.BirthMonth + Profile.BirthDay;
                    
                    if (!string.IsNullOrEmpty(Profile.JobDetail))
                    {
                        SessionManager.CommentSend.Job = Profile.SelectJob;
                        SessionManager.CommentSend.JobDetail = Profile.JobDetail;
                    }
                    else
                    {
                        //※初期化が必要
                        SessionManager.CommentSend.Job = Profile.SelectJob;
                        // The detail is cleared explicitly when empty so that text from an earlier
                        // submission is not sent again.
                        SessionManager.CommentSend.JobDetail = string.Empty;
                    }

                    //更新APIリクエスト実行
                    new UpdateProfileDao(result => JudgeSettingProfileFinishPopUpBuildHelper.Create(result)).Execute();

                }
                else
                {
                    //バリテーションエラーがある場合
                    PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(errorList[0]));
                    // Only the first error is shown, and the popup stays open.
                    return;
                }

                close();
            },
            IsEnabled = () => CheckBirthdayInput() && Profile.SelectJob != null,
            UpdateTexture = () => CheckBirthdayInput() && Profile.SelectJob != null ? JudgeCommentSendTexture.SettingButtonOn : JudgeCommentSendTexture.SettingButtonOff
        };

        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }

    // 閉じるボタン
    // ------------------------------------------------------------------------

    private static VFButtonBuilder CreateCloseButton(Action close)
    {
        // Pressing close calls the same close action as the confirm path, which marks the panel
        // for destruction without saving anything.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(0f, -278f),
            SE = ResourceSE.SE_02,
            OnClick = close
        };

        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }

    // テキスト
    // ------------------------------------------------------------------------

    private static IVFGameObjectBuilder CreateProfilePopupTextBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ProfilePopUpText,
            LocalPosition = new VFPosition(2f, 203f),
        };

        //生年月日が登録済みかどうかで文言を変える
        if (CheckBirthdayInput())
        {
            builder.Texture = JudgeCommentSendTexture.ProfilePopUpTextChange;
        }
        else
        {
            builder.Texture = JudgeCommentSendTexture.ProfilePopUpTextBlank;
        }

        return builder;
    }

    // ------------------------------------------------------------------------
    // 特技詳細選択欄のNGワードチェック
    // ------------------------------------------------------------------------

    //NGワードリスト取得
    private static System.Collections.IEnumerator LoadNgWordText()
    {
        //CSV読み込み
        string ng_word_filepath = Path.Combine(Application.streamingAssetsPath, "ng_word.txt");

        // The reader is stored in a static field so that its data can be read after the load
        // coroutine yields back.
        CsvReader = new CSVReader();

        // Waits for NGWordLoad to finish reading the file as UTF-8 before the data is fetched.
        // Without this wait, GetCSVData would run before the file had been read.
        yield return VFSceneManager.SceneController.StartCoroutine(CsvReader.NGWordLoad(ng_word_filepath, SYS_CHAR_SET));

        NgWordList = CsvReader.GetCSVData();

    }

    //NGワードチェック
    private static List<string> ValidateJobInfo(string jobInfo)
    {
        // The checks are exclusive and run in order: length first, then special characters, then
        // NG words. Only a value that passes the first two is checked against the word list.
        var errorList = new List<string>();

        // \ 半角スペース 全角スペース :をエスケープ文字に
        var regexSpecial = @"[\\ 　:\.^\$\*\?\|\(\)\[\]\{\}\+\-,;_&#'""]";
        if (jobInfo.Length > 10)
        {
            //職業詳細の文字数チェック
            errorList.Add("職業詳細は10文字以内で入力してください");
        }
        else if (Regex.IsMatch(jobInfo, regexSpecial))
        {
            //職業詳細の特殊文字チェック
            errorList.Add("職業詳細に特殊な文字が含まれています");
        }
        else
        {
            //NGワードチャック
            //特殊文字チェックエラーの際は、NGワードチェックは実行させず
            AotSafe.ForEach(NgWordList, ng_word =>
            {
                //NGワードチェック
                if (jobInfo.IndexOf(ng_word) > -1)
                {
                    // Every NG word found inside the text adds one entry, so the list can hold
                    // repeated messages. The caller only shows the first.
                    errorList.Add("職業詳細にNGワードが含まれています");
                }
            });
        }

        return errorList;
    }

    //生年月日が入力されているか
    private static bool CheckBirthdayInput()
    {
        // The check passes only when all three parts parse to non-zero numbers. For example, year
        // "0" or month "0" makes it fail. int.Parse throws on text that is not a number.
        return !(int.Parse(Profile.BirthYear) == 0 || int.Parse(Profile.BirthMonth) == 0 || int.Parse(Profile.BirthDay) == 0);
    }
}
