/*
 * Builds the judge approach selection screen from two database reads and lets the player pick a
 * choice that continues the story. The two DAOs in DaoList hand their results to DaoCallback and
 * DaoCallback2, which fill the fields that the panel builders read. Until the choice list is
 * loaded, the animation panel and main panel builders return null. The animation panel plays a
 * character intro effect and is removed once that animation ends, through IsAnimationPanelDestroy.
 * Every choice except the last becomes an icon button, and the last becomes the back-to-prologue
 * button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeApproachSelectionScene : AbstractVFScene
{
    /// <summary>
    /// Fixed slots for the approach icons, indexed by choice position; Create fills it before any
    /// icon builder is made.
    /// </summary>
    List<VFPosition> IconPositionList;

	/// <summary>
	/// Receives each approach icon GameObject as its builder runs; Create replaces it with a new
	/// empty list on each call.
	/// </summary>
	List<GameObject> IconGameObjectList;

	DoubtStartAnimationController DoubtStartController;

	JudgeApproachSelectionDto ApproachSelectionDto;

	IList<JudgeApproachSelectionChoiceDto> ApproachSelectionChoiceDtoList;

	/// <summary>
	/// Read by the animation panel's IsDestroy and set true when the effect animation ends, so the
	/// panel is removed after one playthrough.
	/// </summary>
	bool IsAnimationPanelDestroy = false;

	/// <summary>
	/// Both DAOs read the same resource, and each reports through its own callback, which stores
	/// the result in the field the builders below read.
	/// </summary>
	protected override IList<IVFDao> DaoList {
		get {
			IList<IVFDao> daoList = new List<IVFDao> ();
			daoList.Add (new JudgeApproachSelectionDao (ResourceSqlite.JudgeApproachSelection, DaoCallback));
			daoList.Add (
				new JudgeApproachSelectionChoiceDao (ResourceSqlite.JudgeApproachSelection, DaoCallback2)
			);
			return daoList;
		}
	}

	public override IVFResourceBGM BGM {
		get {
			return ResourceBGM.BGM08;
		}
	}

	#region IVFScene implementation

	/// <summary>
	/// CreateAnimationPanel and Create both return null while ApproachSelectionChoiceDtoList is
	/// still null.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList {
		get {
			return new List<IVFPanelBuilder> {
				HeaderBuildHelper.CreateCommonHeaderPanel (),
				FooterBuildHelper.CreateFooterPanel (FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsEnableState),
				CreateAnimationPanel (),
				Create ()
			};
		}
	}
	#endregion

	enum Depth {
		Base,
		ThemeImage,
		ApproachIcon,
		CharalineupImage,
		BackToPrologueButton
	}


	/// <summary>
	/// Assembles the background panel from three fixed images, one icon per choice except the last,
	/// and the last choice as the back button. For example, with five choices, indices 0 to 3
	/// become icons in the four slots and index 4 becomes the back button.
	/// </summary>
	public IVFPanelBuilder Create ()
	{
		if (ApproachSelectionChoiceDtoList == null) {
			return null;
		}
		IconGameObjectList = new List<GameObject> ();
		// There are only four slots, so the layout holds at most four approach choices besides the
		// final one.
		IconPositionList = new List<VFPosition> () {
			new VFPosition (-114, 55, 0),
			new VFPosition (118, 55, 0),
			new VFPosition (-114, -37, 0),
			new VFPosition (118, -37, 0)
		};
		IVFPanelBuilder panel = new VFPanelBuilder (null) {
			NameAndDepth = PanelDepth.Background,
			Children = {
				CreateBackgroundBuilder (),
				CreateThemeBuilder (),
				CreateCharaLineupBuilder (),
			}
		};
		List<IVFGameObjectBuilder> iconList = CreateApproachIconBuilderList (ApproachSelectionChoiceDtoList);
		foreach (var item in iconList) {
			panel.Children.Add (item);
		}
		// The final element is kept out of the icon loop and is used for the back button instead.
		panel.Children.Add (CreateBackToPrologueButtonBuilder (ApproachSelectionChoiceDtoList [ApproachSelectionChoiceDtoList.Count - 1]));

		return panel;
	}

	void DaoCallback (JudgeApproachSelectionDto dto)
	{
		this.ApproachSelectionDto = dto;
	}

	void DaoCallback2 (IList<JudgeApproachSelectionChoiceDto> dtoList)
	{
		this.ApproachSelectionChoiceDtoList = dtoList;
	}


	IEnumerator AnimationCoroutine ()
	{
		yield return new WaitForSeconds (0.5f);
	}

	IVFGameObjectBuilder CreateBackgroundBuilder ()
	{
		return new VFGameObjectBuilder (null) {
			NameAndDepth = Depth.Base,
			Texture = ApproachSelectionDto.BackgroundImageFile,
			LocalPosition = new VFPosition (0, 0, 0)
		};
	}

	IVFGameObjectBuilder CreateThemeBuilder ()
	{
		return new VFGameObjectBuilder (null) {
			NameAndDepth = Depth.ThemeImage,
			LocalPosition = new VFPosition (0, 198, 0),
			Texture = ApproachSelectionDto.ThemeImageFile
		};
	}

	IVFGameObjectBuilder CreateCharaLineupBuilder ()
	{
		return new VFGameObjectBuilder (null) {
			NameAndDepth = Depth.CharalineupImage,
			LocalPosition = new VFPosition (0, -237, 0),
			Texture = ApproachSelectionDto.CharalineupImageFile
		};
	}

	List<IVFGameObjectBuilder> CreateApproachIconBuilderList (IList<JudgeApproachSelectionChoiceDto> dtoList)
	{
		List<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder> ();
		// charaNum excludes the final choice, which Create turns into the back button.
		int charaNum = dtoList.Count - 1;
		for (int i = 0; i < charaNum; i++) {
			list.Add (CreateApproachIconBuilder (dtoList [i], charaNum, i));
		}
		return list;
	}

	IVFGameObjectBuilder CreateApproachIconBuilder (JudgeApproachSelectionChoiceDto dto,int charaNum, int charaIndex)
	{
		// The creation callback records each icon's GameObject in IconGameObjectList.
		return new VFButtonBuilder (delegate(GameObject gameObject) {
			IconGameObjectList.Add (gameObject);
		}) {
			NameAndDepth = Depth.ApproachIcon,
			Texture = dto.ChoiceButtonFileName,
			LocalPosition = IconPositionList[charaIndex],
			SE = ResourceSE.SE_01,
			OnClick = delegate() {
				// The choice id is written to both the judge session and the story session before
				// ContinueStory runs.
				SessionManager.Judge.JudgeApproachSelectionChoiceId = dto.ChoiceId;
				SessionManager.Story.ChoiceNumber = dto.ChoiceId;
				StoryManager.ContinueStory();
			}
		};
	}

	/// <summary>
	/// Same click behaviour as the icons, but placed by Position rather than LocalPosition, and its
	/// GameObject is not recorded in IconGameObjectList.
	/// </summary>
	IVFGameObjectBuilder CreateBackToPrologueButtonBuilder(JudgeApproachSelectionChoiceDto dto){

		return  new VFButtonBuilder (null) {
			NameAndDepth = Depth.BackToPrologueButton,
			Texture = dto.ChoiceButtonFileName,
			Position = new VFPosition (194, 324, 0),
			SE = ResourceSE.SE_01,
			OnClick = delegate() {
				SessionManager.Judge.JudgeApproachSelectionChoiceId = dto.ChoiceId;
				SessionManager.Story.ChoiceNumber = dto.ChoiceId;
				StoryManager.ContinueStory();
			}
		};
	}

	/// <summary>
	/// Otherwise returns a panel holding the intro effect, which is destroyed once
	/// IsAnimationPanelDestroy turns true.
	/// </summary>
	IVFPanelBuilder CreateAnimationPanel ()
	{
		if (ApproachSelectionChoiceDtoList == null) {
			return null;
		}
		return new VFPanelBuilder (null) {
			NameAndDepth = PanelDepth.AnimationPanel,
			IsDestroy =  delegate {
				return IsAnimationPanelDestroy;
			},
			Children =
				{CreateEffectPrefab(ApproachSelectionChoiceDtoList)}
		};

	}

	IVFGameObjectBuilder CreateEffectPrefab(IList<JudgeApproachSelectionChoiceDto> dtoList){
		VFPrefabBuilder prefabBuilder = new VFPrefabBuilder (null);
		List<Texture2D> charaImageList = new List<Texture2D> ();
		List<Texture2D> nameImageList = new List<Texture2D>();
		List<string> colorCodeList = new List<string> ();
		// Choices whose CharaNameFileName is null are skipped. The three lists grow together, so
		// index i describes the same character in each.
		for(int i=0;i<dtoList.Count;i++){
			if(dtoList[i].CharaNameFileName!= null){
				charaImageList.Add(dtoList[i].CharaStandingPoseFileName.GetTexture());
				nameImageList.Add(dtoList[i].CharaNameFileName.GetTexture());
				colorCodeList.Add(dtoList[i].CharaColorCode);
			}
		}
		prefabBuilder.Prefab = new JudgeApproachCharaEffectPrefab (); 
		// Runs once the prefab GameObject exists. It hooks the end of the animation to the destroy
		// flag and hands over the collected images, colours and theme image. All of these settings
		// are in place before PlayStart is called.
		prefabBuilder.AddSetting += delegate(GameObject gameObject) {
			VFAnimationController animationController = gameObject.GetComponentInChildren<VFAnimationController>();
			animationController.OnAnimationEnd =	delegate {
				IsAnimationPanelDestroy = true;
			};
			JudgeApproachCharaAnimationController characonmtroller = gameObject.GetComponentInChildren<JudgeApproachCharaAnimationController>();
			characonmtroller.CharaImageList = charaImageList;
			characonmtroller.NameImageList = nameImageList;
			characonmtroller.ColorCodeList = colorCodeList;
			characonmtroller.ThemeImage = ApproachSelectionDto.ThemeImageFile.GetTexture();
			characonmtroller.PlayStart();
		};
		prefabBuilder.Name = "StartAnimationRoot";
		return prefabBuilder;
	}
}
