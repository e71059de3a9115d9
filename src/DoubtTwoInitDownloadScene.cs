/*
 * Shows the chapter-two initial download screen: a rotating full-screen background and an animated
 * progress bar, then moves to the next scene. The DAO from DaoList delivers DownloadList, Init
 * hands it to DownloadHelper.Start, and the helper's callback UpdateProgress copies its counts
 * into fields. Each frame the progress panel eases DisplayProgressCount and DisplayProgressRate
 * toward those fields. Once both reach the end, it records the elapsed time, may register it
 * through a DAO, and flags the panel for destruction, whose AfterDestroy runs MoveNextScene.
 */
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using VF.Session;
using UnityEngine;

public class DoubtTwoInitDownloadScene : LANNEZO.Core.AbstractVFScene
{

    /// <summary>
    /// Type codes written to SessionManager.Download.DownloadType. At completion any value other
    /// than DownloadTypeDefault triggers the download-time registration call, and that call's
    /// callback resets the field to the default.
    /// </summary>
    public const int DownloadTypeDefault = 0;           //デフォルト
    public const int DownloadTypeEventDl = 2;           //イベント
    public const int DownloadTypeDoubt2InitDl = 3;      //２章初期DL

    public const int DownloadEventIdDefault = 0;

	///<summary>ダウンロードリスト</summary>
	IList<DownloadResource> DownloadList;

	/// <summary>プログレスバーの現在数</summary>
	int ProgressCount;

	/// <summary>プログレスバーの総数</summary>
	int TotalCount;

	/// <summary>プログレスバーのパーセント</summary>
	int ProgressRate;

	/// <summary>プログレスバーのパーセント</summary>
    int DisplayProgressRate;

	/// <summary>プログレスバーの現在数</summary>
    int DisplayProgressCount = 1;

	/// <summary>
	/// Seconds elapsed since Init, summed from Time.deltaTime by downloadTimer. The value is
	/// truncated when stored as DownloadTime, so 12.9 s becomes 12.
	/// </summary>
	float startTime;

	bool timerStop;

    public DoubtTwoInitDownloadScene() {}

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM14; } }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> daoList = new List<IVFDao>();

			// Stores the list delivered by the DAO. Init passes this field to
			// DownloadHelper.Start; a null or empty list with no deletions makes the helper report
			// an empty progress at once, and UpdateProgress then leaves for the next scene.
			daoList.Add(new InitDownloadListDao((IList<DownloadResource> downloadList) => {

				DownloadList = downloadList;

			}));

            return daoList;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
		get
		{
			return new List<IVFPanelBuilder>() { CreateBackgroundPanel(), CreateProgressBarPanel() };
		}
    }



	//初期化
	public override void Init()
	{
		//ダウンロードプレファレンス初期化
		SessionManager.Download.DownloadType = DownloadTypeDefault;
        SessionManager.Download.DownloadEventId = DownloadEventIdDefault;
		SessionManager.Download.DownloadTime = 0;
		startTime = 0;
		VFSceneManager.SceneController.StartCoroutine(downloadTimer());

        // UpdateProgress may be called synchronously from inside Start when there is nothing to
        // do, so the scene can move on before Init returns.
        DownloadHelper.Start(DownloadList,UpdateProgress);
	}


	IEnumerator downloadTimer()
	{
		while(!timerStop){
			startTime += Time.deltaTime;
			yield return null;
		}
	}

    /// <summary>
    /// Copies the helper's shared progress object into fields that the panel Update handlers read
    /// each frame. FileProgressRate covers only the current file, from 0 to 100.
    /// </summary>
    void UpdateProgress(DownloadProgressDto progressDto)
    {
        ProgressCount = progressDto.ProgressCount;

        TotalCount = progressDto.TotalCount;

        ProgressRate = progressDto.FileProgressRate;
        SessionManager.Download.DownloadFileCount = TotalCount;
        // A zero total means the helper counted no deletions or downloads, so the bar animation is
        // skipped and the next scene is entered directly.
        if (TotalCount == 0)
        {
            SessionManager.Download.DownloadType = DownloadTypeDefault;
            MoveNextScene();
        }
    }


    void MoveNextScene()
    {
        // Only raises the stored value: a session value of 200 against a stored 150 saves 200,
        // while a session value of 0 leaves the stored one untouched.
        if (SessionManager.Download.LastUpdate > DownloadPrefs.GetLastUpdate())
        {
            DownloadPrefs.SetLastUpdate(SessionManager.Download.LastUpdate);
        }

        //次シーンへ
        string nextSceneName = SessionManager.Download.NextSceneName;

		if (nextSceneName != null)
		{
            Scene.Move(nextSceneName);
        }
		else
		{
            Scene.DoubtTwoMypage.Move();

		}

        //初期化
        SessionManager.Download.LastUpdate = 0;
        SessionManager.Download.NextSceneName = null;

        // Event background textures are deleted and the list is dropped; in event seasons these
        // are the images the background builder rotates.
        if (SessionManager.Event.TextureList != null)
        {
            foreach (IVFTexture texture in SessionManager.Event.TextureList)
            {
                texture.Delete();
            }
            SessionManager.Event.TextureList = null;
        }
    }

    IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder() {

            NameAndDepth = PanelDepth.Background,

            Children = { CreateBackgroundBuilder() }

        };
    }

    enum Depth
    {
        Background,

        ProgressBarOff,

        ProgressBarOn,

        ProgressLabel,

        CountLabel
    }

    /// <summary>
    /// Building the background also writes the session download type and event id. Event seasons
    /// use DownloadTypeEventDl with the current event id, and other seasons use
    /// DownloadTypeDoubt2InitDl. The completion handler in CreateProgressBarPanel reads this type.
    /// </summary>
    IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        List<IVFTexture> textureList;
        UITexture texture = null;
        // Seconds each image stays up before rotating: 10 normally, 5 during an event.
        float waitTime = 10;
        //イベント中ならイベント画像、そうでないなら通常処理
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            SessionManager.Download.DownloadType = DownloadTypeEventDl;
            SessionManager.Download.DownloadEventId = SessionManager.Event.EventId;
            // A missing list counts as empty: the background then starts blank and does not rotate.
            textureList = SessionManager.Event.TextureList ?? new List<IVFTexture>();
            waitTime = 5;
        } else {
            SessionManager.Download.DownloadType = DownloadTypeDoubt2InitDl;
            SessionManager.Download.DownloadEventId = DownloadEventIdDefault;
            textureList = new List<IVFTexture>(){
                DownloadTexture.DoubtTwoInitBackground01, DownloadTexture.DoubtTwoInitBackground02,
                DownloadTexture.DoubtTwoInitBackground03, DownloadTexture.DoubtTwoInitBackground04,
                DownloadTexture.DoubtTwoInitBackground05, DownloadTexture.DoubtTwoInitBackground06,
                DownloadTexture.DoubtTwoInitBackground07, DownloadTexture.DoubtTwoInitBackground08,
                DownloadTexture.DoubtTwoInitBackground09, DownloadTexture.DoubtTwoInitBackground10,
                DownloadTexture.DoubtTwoInitBackground11, DownloadTexture.DoubtTwoInitBackground12
            };
        }

        int listIndex = 0;

        float timer = 0;

        // Advances to the next image and restarts the interval. The index wraps, so with twelve
        // images index 11 goes to 12 and then back to 0.
        System.Action nextTexture = () =>
        {
            timer = 0;
            listIndex++;
            if (listIndex >= textureList.Count)
            {
                listIndex = 0;
            }
            if (textureList.Count > 0) texture.mainTexture = textureList[listIndex].GetTexture();
        };

        // Built as a button so a tap also advances the image, and every state color is white so
        // pressing adds no tint. The setup callback captures the UITexture that nextTexture writes
        // to.
        return new VFButtonBuilder((GameObject gameObject) =>
        {
            texture = gameObject.GetComponent<UITexture>();

        }) {

            NameAndDepth = Depth.Background,

            Texture = textureList.Count > 0 ? textureList[listIndex] : null,

            Height = (int)ScreenUtil.DisplayHeight,

            Width = (int)ScreenUtil.DisplayWidth,

            Normal = Color.white,
            Hover = Color.white,
            Pressed = Color.white,
            Disabled = Color.white,

            Update = () =>
            {
                timer += Time.deltaTime;
                if (timer >= waitTime)
                {
                    nextTexture();
                }
            },

            OnClick = nextTexture

        };
    }

    /// <summary>
    /// The panel has two Update handlers: one eases the displayed values toward the reported
    /// progress, and the other watches for completion. When isFinish turns true, IsDestroy lets the
    /// panel be destroyed and AfterDestroy calls MoveNextScene.
    /// </summary>
    IVFPanelBuilder CreateProgressBarPanel()
    {
        bool isFinish = false;

        float timer = 0.0f;

        VFPanelBuilder builder = new VFPanelBuilder() {

            NameAndDepth = PanelDepth.ProgressBar,

            Children = {
                CreateProgressOffBuilder(),
                CreateProgressOnBuilder(),
                CreateProgressLabelBuilder(),
                CreateCountLabelBuilder()
            },

            Update = () =>
            {

                //数値が同じ場合
                if (DisplayProgressCount == TotalCount && DisplayProgressRate == 100)
                {
                    return;
                }

                //数値があるの場合、少しずつあげる
                if (DisplayProgressCount < ProgressCount && DisplayProgressRate == 100)
                {
                    // One step per frame. With ProgressCount 3, a displayed count of 1 at rate 100
                    // becomes count 2 at rate 0. The rate then climbs back to 100 before the count
                    // moves again, and on the last file it stops at ProgressRate.
                    DisplayProgressCount++;
                    DisplayProgressRate = 0;
                    return;
                } else if (DisplayProgressCount < ProgressCount || DisplayProgressRate < ProgressRate)
                {
                    DisplayProgressRate++;
                    return;
                }

            }
        };

        builder.Update += () =>
        {

            //100になったら次のシーンへ
            if (DisplayProgressCount != TotalCount || DisplayProgressRate != 100)
            {
                return;
            }

            timer += Time.deltaTime;

            // The full bar stays visible for just over half a second before the panel is flagged
            // to close.
            if (timer > 0.5f)
            {
                isFinish = true;
                //ダウンロード時間を保存
				SessionManager.Download.DownloadTime = (int)startTime;
				timerStop = true;

                // ダウンロード種別がデフォルト以外の場合のみダウンロード時間登録API発行
                if (SessionManager.Download.DownloadType != DownloadTypeDefault)
				{
                    // The callback resets the type, time and file count whatever the result.
                    new DownloadTimeRegistDao((bool downloadResult) => {

						//初期化
                        SessionManager.Download.DownloadType = DownloadTypeDefault;
                        SessionManager.Download.DownloadTime = 0;
						SessionManager.Download.DownloadFileCount = 0;

					}).Execute();

				}
            }

        };

        builder.IsDestroy = () =>
        {
            return isFinish;
        };

        builder.AfterDestroy = MoveNextScene;

        return builder;
    }

    IVFGameObjectBuilder CreateProgressOffBuilder()
    {
        return new VFGameObjectBuilder() {

            NameAndDepth = Depth.ProgressBarOff,

            Texture = DownloadTexture.ProgressBarOff,

            LocalPosition = new VFPosition(0, -390, 0)

        };
    }
    IVFGameObjectBuilder CreateProgressOnBuilder()
    {
        UITexture texture = null;
        return new VFGameObjectBuilder() {

            NameAndDepth = Depth.ProgressBarOn,

            Texture = DownloadTexture.ProgressBarOn,

            LocalPosition = new VFPosition(0, -390, 0),

            AddSetting = (GameObject gameObject) =>
            {
                // AddSetting assigns texture and switches it to a horizontal fill that starts
                // empty. The Update below dereferences texture, so it relies on AddSetting having
                // run first.
                texture = gameObject.GetComponent<UITexture>();
                texture.type = UIBasicSprite.Type.Filled;
                texture.fillDirection = UIBasicSprite.FillDirection.Horizontal;

                texture.fillAmount = 0;
            },

            Update = () =>
            {
                texture.fillAmount = DisplayProgressRate / 100f;
            }

        };
    }
    IVFGameObjectBuilder CreateCountLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder() {

            NameAndDepth = Depth.CountLabel,

            Width = 100,

            Height = 24,

            Font = ResourceFont.MainFont,

            FontSize = 18,

            Alignment = NGUIText.Alignment.Right,

            LocalPosition = new VFPosition(-59, -408, 0),

            UpdateText = () =>
            {
                if (TotalCount == 0)
                {
                    return null;
                }
                return new VFMessage("[e3007e][b]" + DisplayProgressCount + " / " + TotalCount);
            }
        };
        return builder;
    }

    IVFGameObjectBuilder CreateProgressLabelBuilder()
    {
        return new VFLabelBuilder() {

            NameAndDepth = Depth.ProgressLabel,

            Width = 50,

            Height = 24,

            Message = new VFMessage("0%"),

            Font = ResourceFont.MainFont,

            FontSize = 18,

            Alignment = NGUIText.Alignment.Right,

            LocalPosition = new VFPosition(24, -408, 0),

            UpdateText = () =>
            {
                return new VFMessage("[e3007e][b]" + DisplayProgressRate + "%");
            }
        };
    }

}
