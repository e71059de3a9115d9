/*
 * Builds and shows a popup that lists a vote count for each rank. Create runs
 * VoteRankingBorderCheckDao and builds the panel only inside its callback, passing the
 * rank-to-count dictionary it gets down through the builders. CreatePanel places a full-screen
 * mask under a background whose texture and whose close-button and charm positions depend on
 * whether the dictionary has more than three entries. Each entry becomes a frame holding a rank
 * label and a count label. A local flag captured by the close action drives the panel's IsDestroy
 * check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class VoteRankingBorderPopupBuildHelper  {

	/// <summary>
	/// Values follow declaration order, from Mask at 0 to CloseButton at 6, and are used as
	/// NameAndDepth for the popup's parts.
	/// </summary>
	private enum Depth {
		Mask,
		Base,
		Background,
		MotedoFrame,
		RankLabel,
		MotedoLabel,
		CloseButton
	}

	public static void Create() {

		// The DAO is given null, and nothing is built until it calls back with the dictionary.
		new VoteRankingBorderCheckDao(dic => {

			CreatePanel (dic).Create ();

		}).Execute (null);
	}

	private static IVFGameObjectBuilder CreatePanel(IDictionary<int,int> dic) {

		// The close closure and the IsDestroy predicate share this captured flag, so a click on
		// the close button makes IsDestroy report true.
		bool isExist = true;
		Action close = () => {  isExist = false; };

		VFPanelBuilder builder = new VFPanelBuilder (null);
		builder.NameAndDepth = PanelDepth.CommonPopup;
		builder.Children.Add (CreateMask ());
		builder.Children.Add (CreateBackground (close,dic));
		builder.IsDestroy += () => !isExist;

		return builder;
	}

	private static VFGameObjectBuilder CreateMask() {

		// The mask is 100 units wider and taller than the configured base size, so it covers past
		// the screen edges.
		return new VFGameObjectBuilder () {
			NameAndDepth = Depth.Mask,
			Sprite = StoryMapDoubtEndExplainAtlas.Mask,
			LocalPosition = new VFPosition (0, 0, 0),
			Height = VFSettingManager.Config.BaseHeight + 100,
			Width = VFSettingManager.Config.BaseWidth + 100,
		};
	}

	private static VFGameObjectBuilder CreateBackground (Action close, IDictionary<int,int> dic ) {

		VFGameObjectBuilder builder = new VFGameObjectBuilder () {
			NameAndDepth = Depth.Background,
			LocalPosition = new VFPosition (0, 11, 0),
			Animation = new PopupAnimation ()
		};

		// A null dictionary or one with at most three entries gets the middle texture with the
		// close button at -287 and the charm at 223. A larger dictionary gets the large texture
		// with the close button at -318 and the charm at 258.
		if (dic == null || dic.Count <= 3) {

			builder.Texture = VoteRankingTexture.BorderCheckPopupMiddle;
			builder.Children.Add (CreateCloseButton (close, -287));
			builder.Children.Add (CreateCharmKnigtRightBuilder (223));

		} else {

			builder.Texture = VoteRankingTexture.BorderCheckPopupLarge;
			builder.Children.Add (CreateCloseButton (close, -318));
			builder.Children.Add (CreateCharmKnigtRightBuilder (258));
		}

		// A null dictionary yields only the frame and buttons, with no rows.
		if (dic == null)
			return builder;

		int listNumber = 0;

		// Rows are sorted by key and centred on Y -13.5, spaced 245 / count apart and going down
		// from the highest Y. For example, two entries give a spacing of 122.5 and Y values of
		// 47.75 and -74.75. An empty dictionary adds no rows because the loop never runs.
		if (dic.Count <= 3) {

			float spaceX = 245f / dic.Count;

			foreach (var pair in new SortedDictionary<int, int> (dic)) {

				builder.Children.Add (CreateMotedoFrameBuilder ((-13.5f + spaceX / 2 * (dic.Count - 1))
					- listNumber * spaceX, pair.Key, pair.Value));

				listNumber++;
			}

		} else {

			// The same layout around -17.5, spaced 372 / count apart. For example, four entries
			// give a spacing of 93 and Y values of 122, 29, -64 and -157.
			float spaceX = 372f / dic.Count;

			foreach (var pair in new SortedDictionary<int, int> (dic)) {

				builder.Children.Add (CreateMotedoFrameBuilder ((-17.5f + spaceX / 2 * (dic.Count - 1))
					- listNumber * spaceX, pair.Key, pair.Value));

				listNumber++;
			}
		}
		return builder;
	}

	private static VFButtonBuilder CreateCloseButton(Action action, float positionY ) {

		VFButtonBuilder builder = new VFButtonBuilder (null);
		builder.NameAndDepth = Depth.CloseButton;
		builder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
		builder.LocalPosition = new VFPosition (5, positionY, 0);

		// Clicks scale the button up, play SE_02 and then run the given action.
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

		builder.SE = ResourceSE.SE_02;

		builder.OnClick += action;

		return builder;
	}

	private static VFGameObjectBuilder CreateCharmKnigtRightBuilder(float positionY) {
		
		// With the pivot at the top, positionY places the charm's top edge. It takes its depth
		// from PopupDepth rather than the local Depth enum.
		VFGameObjectBuilder builder = new VFGameObjectBuilder (gameObject => {
			
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.Top;

		}) {
			NameAndDepth = PopupDepth.Charm,
			Texture = VoteRankingTexture.Charm,
			Position = new VFPosition (146.5f, positionY, 0),
			Animation = new CharmRightAnimation ()
		};

		return builder;
	}

	private static VFGameObjectBuilder CreateMotedoFrameBuilder( float positionY, int rank, int voteCount ) {

		return new VFGameObjectBuilder () {
			NameAndDepth = Depth.MotedoFrame,
			Texture = VoteRankingTexture.BorderVoteCountFrame,
			LocalPosition = new VFPosition (-1, positionY, 0),
			Children = {
				CreateVoteCountLabelBuilder (voteCount),
				CreateRankLabelBuilder (rank)
			}
		};
	}

	private static VFLabelBuilder CreateRankLabelBuilder( int rank) {

		VFLabelBuilder builder = new VFLabelBuilder (null);
		builder.NameAndDepth = Depth.RankLabel;
		// The [b] prefix is the NGUI markup for bold text.
		builder.Message = new VFMessage ("[b]" + rank);
		builder.FontSize = 28;
		builder.Height = 28;
		builder.Width = 10;
		builder.SpacingX = 1;
		builder.FontColor = StringUtil.HexToColor ("#845C13");
		builder.Effect = UILabel.Effect.Shadow;
		builder.EffectColor = new Color (0.81f, 0.54f, 0.05f, 0.1f);
		builder.LocalPosition = new VFPosition (-9.5f, 31f, 0);
		builder.Alignment = NGUIText.Alignment.Center;
		builder.Overflow = UILabel.Overflow.ResizeFreely;

		builder.AddSetting += gameObject => {

			// The unit label is created as a child of this label at X = Width * 0.5 + 28, using
			// the builder's Width, which is 10 here, so X is 33.
			CreateRankUnitLabelBuilder(builder.Width * 0.5f + 28).Create(gameObject);

			//数は4ケタ以上にはなりえないので対応しない
			UILabel label = gameObject.GetComponent<UILabel>();
			// The shadow offset is set on the created UILabel once the object exists.
			label.effectDistance = new Vector2 (2, 2);
		};

		return builder;
	}

	//借用:ランキング情報
	private static VFLabelBuilder CreateRankUnitLabelBuilder( float positionX) {

		// It shares the RankLabel depth and is drawn at twice its scale.
		VFLabelBuilder builder = new VFLabelBuilder (null);
		builder.NameAndDepth = Depth.RankLabel;
		builder.Message = Message.RankUnit;
		builder.FontSize = 20;
		builder.Height = 20;
		builder.Width = 20;		
		builder.Effect = UILabel.Effect.Shadow;
		builder.EffectColor = new Color (0.81f, 0.54f, 0.05f, 0.3f);
		builder.LocalPosition = new VFPosition (positionX, -2f, 0);
		builder.Alignment = NGUIText.Alignment.Center;
		builder.LocalScale = new Vector3 (2, 2);

		builder.AddSetting += gameObject => {

			UILabel label = gameObject.GetComponent<UILabel>();
			label.effectDistance = new Vector2 (2, 2);

		};

		return builder;
	}

	private static VFLabelBuilder CreateVoteCountLabelBuilder( int motedo) {

		// ShrinkContent keeps long counts inside the 100-wide label by shrinking them.
		return new VFLabelBuilder (null) {
			NameAndDepth = Depth.MotedoLabel,
			Message = new VFMessage (motedo.ToString()),
			FontSize = 20,
			Height = 20,
			Width = 100,
			LocalPosition = new VFPosition (70, -2, 0),
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent
		};
	}

}
