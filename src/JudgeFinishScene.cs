/*
 * Builds the single popup panel shown when judging has ended, and exits to the my-page scene when
 * its button is pressed. The background is the root child; the banner, the end-time label and the
 * button hang beneath it, so they move with its popup animation. The banner and label read the
 * judge state in SessionManager.Judge at the moment the builders are created, and the button
 * handler clears that state before leaving.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeFinishScene : AbstractVFScene
{
    public JudgeFinishScene()
    {
    }

    /// <summary>
    /// Each read returns a new list that holds a freshly built panel builder, so no builder is
    /// shared between reads.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>()
            {
                CreatePanelBuilder()
            };
        }
    }

    /// <summary>
    /// Values are passed as NameAndDepth for the children of the background.
    /// </summary>
    enum Depth
	{
		Background,
        Banner, 
        Label,
        Button,
	}

    private IVFPanelBuilder CreatePanelBuilder()
	{
		return new VFPanelBuilder()
		{
			NameAndDepth = PanelDepth.PopupControl,
			Children =
			{
				CreateBackgroundBuilder()
			}
		};
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Background,
			Texture = new DlTexture(@"bg_judge_end_popup.png"),
			Animation = new PopupAnimation(),
			LocalPosition = new VFPosition(0f, 26f),
			Children =
			{
				CreateJudgeBannarBuilder(),
                CreateJudgeFinishLabelBuilder(),
                CreateButtonBuilder()
			}
		};
	}

    /// <summary>
    /// Picks the banner image by judge id: CloseJudgeId is used when it is positive, otherwise
    /// JudgeId. For example, a CloseJudgeId of 3 loads
    /// "bar_judge_status_result_detail_common_3.png", and 0 falls back to JudgeId. The banner is
    /// drawn at 84% scale.
    /// </summary>
    private IVFGameObjectBuilder CreateJudgeBannarBuilder()
    {
        return new VFGameObjectBuilder()
        {
            Texture = (SessionManager.Judge.CloseJudgeId > 0) 
                ? new DlTexture(@"bar_judge_status_result_detail_common_" + SessionManager.Judge.CloseJudgeId + ".png")
                : new DlTexture(@"bar_judge_status_result_detail_common_" + SessionManager.Judge.JudgeId + ".png"),
            NameAndDepth = Depth.Banner,
            LocalPosition = new VFPosition(0f, 233f),
            LocalScale = new UnityEngine.Vector3(0.84f, 0.84f)
        };
    }

    private IVFGameObjectBuilder CreateJudgeFinishLabelBuilder()
    {
        // JudgeEndDate is a string parsed with DateTime.Parse, which throws if it is not a
        // readable date. The text is then written as month and day without leading zeros plus
        // 24-hour time, and placed into Message.EventFinish.Message.
        var endDate = DateTime.Parse(SessionManager.Judge.JudgeEndDate);
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Width = 350,
            Height = 100,
            FontSize = 18,
            LocalPosition = new VFPosition(0f, 14f),
            Message = new VFMessage(string.Format(Message.EventFinish.Message, endDate.ToString("M月d日 H:mm")))
        };
    }

    private IVFGameObjectBuilder CreateButtonBuilder()
    {
        // The click handler first clears the flag that shows the post-vote screen and resets the
        // stored story and level-up prefs, then changes scene. The scene move comes last so that
        // the state is already cleared when my page loads.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Texture = new DlTexture("button_popup_mypage_large.png"),
            LocalPosition = new VFPosition(0f, -270f),
            OnClick = () =>
            {
                //投票後画面表示しない
                SessionManager.Judge.IsJudgeSceneDisplay = false;

                //ストーリーdelete
                StorySnsPrefs.ResetPrefs();

                //レベルアップdelete
                EvidenceBarPrefs.ResetPrefs();

                //マイページに戻る遷移
                SceneMoveUtil.MyPageSceneMoveFromJudge();
            }
        };

        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }
}
