/*
 * Sets up the appeal-time base scene. Init either starts the opening animation or builds the top
 * screen. PanelList supplies a header, a footer, a full-screen mask and, outside fever, a banner.
 * When the start animation is pending, a coroutine creates those panels 3 s later instead of
 * returning them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class AppealTimeBaseScene : AbstractVFScene
{
	private enum Depth
	{
		Mask = 0
	}

	protected override IList<IVFDao> DaoList
	{
		get {
			IList<IVFDao> daoList = null;
			// During fever no banner dao list is built, and the getter returns null.
			if(!SessionManager.AppealTime.FeverStartFlag){
				daoList = BannerBuildHelper.GetDaoList(AddDaoList, new BannerType[] { BannerType.FooterAndroid });
			}
			return daoList;
		}
	}

	public override IVFResourceBGM BGM
	{
		get { return ResourceBGM.BGM08; }
	}

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			var panelList = new List<IVFPanelBuilder>();

			panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
			panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
			panelList.Add(CreateMaskPanel());
			
			if(!SessionManager.AppealTime.FeverStartFlag){
				panelList.Add(BannerBuildHelper.CreateBannerPanel(new BannerType[] { BannerType.FooterAndroid }));
			}

			// This getter clears IsStartAnimation, so Init sees the flag only if it runs first.
			// Returning null leaves panel creation to the delayed coroutine.
			if (SessionManager.AppealTime.IsStartAnimation) {
				SessionManager.AppealTime.IsStartAnimation = false;
				VFSceneManager.SceneController.StartCoroutine(CreatePanelList(panelList));
				return null;
			}
			return panelList;
		}
	}

	public override void Init()
	{
		AppealTimeHelper.IsTop = false;
		// The mask starts off, at zero scale, until other code sets this flag.
		SessionManager.AppealTime.MaskValidFlag = false;

		if(SessionManager.Story.IsFromBetweenStory){
			SessionManager.Story.IsFromBetweenStory = false;
		}

		if(SessionManager.AppealTime.IsStartAnimation){
			AppealTimeAnimationBuildHelper.LoadAndStartInitialAnimation();
		}else{
			AppealTimeTopBuildHelper.Create();
		}
	}

	/// <summary>
	/// Creates the mask panel.
	/// </summary>
	/// <returns>The mask panel.</returns>
	private IVFPanelBuilder CreateMaskPanel()
	{
		return new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.AppealTimeTotalMask,
			Children = { CreateMaskBuilder() }
		};
	}

	/// <summary>
	/// ローディングマスク
	/// </summary>
	/// <returns>The mask builder.</returns>
	private IVFGameObjectBuilder CreateMaskBuilder()
	{
		// At zero scale the full-screen mask is hidden. UpdateScale returns (1,1,1) while
		// MaskValidFlag is true and (0,0,0) otherwise.
		Vector3 scale = Vector3.zero;
		VFGameObjectBuilder builder = new VFGameObjectBuilder();

		builder.NameAndDepth = Depth.Mask;
		builder.LocalScale = scale;

		builder.LocalPosition = new VFPosition(VFPositionType.Center, (UISpriteData)null, 0);
		builder.Height = (int)ScreenUtil.DisplayHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;

		//透明マスク
		builder.UpdateScale += () =>
		{
			if (SessionManager.AppealTime.MaskValidFlag)
			{
				scale = Vector3.one;
			}
			else
			{
				scale = Vector3.zero;
			}
			
			return scale;
		};

		return builder;
	}
	
	private IEnumerator CreatePanelList(IList<IVFPanelBuilder> panelList)
	{
		// The wait is 3.0 s here, against 2.5 s before the animation helper creates the selection
		// screen, each counted from the start of its own coroutine.
		yield return new WaitForSeconds (3.0f);
		foreach (var panel in panelList) {
			panel.Create();
		}
	}
}
