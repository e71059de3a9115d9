using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryChatPostBuildHelper {
	const int BalloonPadding = 40;
	const int PostMargin = 20;
	const int DateHeight = 20;
	const int FriendNameLabelSize = 15;
	const int BalloonWidth = 299;
	const float BalloonPosX = 20.5f;
	const int StampWidth = 297;
	const float StampPosX = 70;
	const int ThumbnailWidth = 260;
	const float ThumbnailPosX = 20;
	const int DistancePostToTime = 30;
	static readonly float DisplayWidth = VFSettingManager.Config.Scale.DrawWidth;

	// MYメッセージ
	public static VFGameObjectBuilder CreateMyMessagePanelBuilder (StoryChatPostDto currentDto)
	{
		var children = new List<IVFGameObjectBuilder> ();
		children.Add (CreateMyBalloonBuilder (currentDto));
		children.Add (CreateMyIconBuilder (currentDto));
		children.Add (CreateTimeBuilder (currentDto));
		return CreatePostPanel (currentDto, children);
	}

	// MY画像
	public static VFGameObjectBuilder CreateMyPhotoPanelBuilder (StoryChatPostDto currentDto, ZoomImageDto zoomImageDto, Action onClick)
	{
		var children = new List<IVFGameObjectBuilder> ();
		children.Add (CreateMyThumnailBuilder (currentDto, zoomImageDto, onClick));
		children.Add (CreateTimeBuilder (currentDto));
		return CreatePostPanel (currentDto, children);
	}

	// MYスタンプ
	public static VFGameObjectBuilder CreateMyStampPanelBuilder (StoryChatPostDto currentDto)
	{
		var children = new List<IVFGameObjectBuilder> ();
		children.Add (CreateMyStampBuilder (currentDto));
		children.Add (CreateTimeBuilder (currentDto));
		return CreatePostPanel (currentDto, children);
	}

	// OTHERメッセージ
	public static VFGameObjectBuilder CreateOtherMessagePanelBuilder (StoryChatPostDto currentDto)
	{
		var children = new List<IVFGameObjectBuilder> ();
		children.Add (CreateOtherBalloonBuilder (currentDto));
		children.Add (CreateOtherNameBuilder (currentDto));
		children.Add (CreateOtherIconBuilder (currentDto));
		children.Add (CreateTimeBuilder (currentDto));
		return CreatePostPanel (currentDto, children);
	}

	// OTHER画像
	public static VFGameObjectBuilder CreateOtherPhotoPanelBuilder (StoryChatPostDto currentDto, ZoomImageDto zoomImageDto, SearchEffectBuilder searchEffectBuilder, Action onClick)
	{
		var children = new List<IVFGameObjectBuilder> ();
		children.Add (CreateOtherThumnailBuilder (currentDto, zoomImageDto, searchEffectBuilder, onClick));
		children.Add (CreateOtherNameBuilder (currentDto));
		children.Add (CreateTimeBuilder (currentDto));
		return CreatePostPanel (currentDto, children);
	}

	// OTHERスタンプ
	public static VFGameObjectBuilder CreateOtherStampPanelBuilder (StoryChatPostDto currentDto)
	{
		var children = new List<IVFGameObjectBuilder> ();
		children.Add (CreateOtherStampBuilder (currentDto));
		children.Add (CreateOtherNameBuilder (currentDto));
		children.Add (CreateTimeBuilder (currentDto));
		return CreatePostPanel (currentDto, children);
	}

	public static IVFGameObjectBuilder CreateReadMarkBuilder (StoryChatPostDto readMarkPost)
	{
		return new VFLabelBuilder (null) {
			NameAndDepth = StoryChatDepth.ReadMark,
			Message = Message.StoryChatReadMark,
			Font = ResourceFont.MainFont,
			FontSize = 14,
			FontColor = Color.black,
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ResizeFreely,
			LocalPosition = CalcTimePosition (readMarkPost, true)
		};
	}

	// ============================================================
	// CreateBuilder
	// ============================================================


	// まず中身を作って、中身からPanelのサイズを調整する。
	// するとBgをGetComponentした時にサイズが調整された後のUISpriteが取れる
	// 話し手Panel
	static VFGameObjectBuilder CreatePostPanel (StoryChatPostDto currentDto, List<IVFGameObjectBuilder> children)
	{
		var progressRate = 0.0f;
		UISprite postArea = null;
		float timer = 0;

		// The header is appended last so it runs after the content has set Height.
		if (currentDto.IsDateDisplay) {
			children.Add (CreateDateBackBuilder (currentDto));
		}
		int actualChildrenNum = 0;
		// This count is taken after the date header is appended, so sizing waits for that child
		// too. Counting earlier would size the panel before the header adds its 30.
		int childrenNum = children.Count;

		// postArea is set here and read by Update, so the fade relies on this callback running
		// first.
		var builder = new VFGameObjectBuilder (go => {
			postArea = go.GetComponent<UISprite> ();
			postArea.alpha = currentDto.IsRead ? 1 : 0;
		});
		builder.NameAndDepth = StoryChatDepth.Post;
		// This is a placeholder. The real size is set once all children are created.
		builder.Height = 1;
		builder.Width = (int)VFSettingManager.Config.Scale.DrawWidth;
		builder.AddSetting += go => {
			go.AddComponent<UIDragScrollView> ();

			// 中身を作る。
			foreach (var child in children) {
				child.Create (go, childObject => {
					actualChildrenNum++;
					// This runs only once, when the last child reports creation. By then every
					// child has added to currentDto.Height.
					if (childrenNum == actualChildrenNum) {
						var bg = go.GetComponent<UISprite> ();
						bg.SetDimensions ((int)VFSettingManager.Config.Scale.DrawWidth, Math.Abs (currentDto.Height));

						var baseCollider = go.GetComponent<BoxCollider> ();
						baseCollider.size = new Vector3 (DisplayWidth, Math.Abs (currentDto.Height));
						if (currentDto.IsRead == false) {
							// An unread post stores its height negated, so the centre below lands
							// under StartPositionY instead of above it. With start 100 and height
							// 80, a read post centres at 140 and an unread one at 60. Later
							// readers of Height therefore take Math.Abs.
							currentDto.Height = -currentDto.Height;
						}

						builder.LocalPosition = new VFPosition (0, CalcCenterPositionY (currentDto.StartPositionY, currentDto.Height), 0);
						currentDto.LocalPos = builder.LocalPosition;
					}
				});
			}
		};
		builder.Update += () => {
			if (currentDto.IsRead) {
				return;
			}

			// Unread posts fade from alpha 0 to 1 over 0.2 seconds. The timer is clamped so the
			// alpha stays at 1 afterwards.
			timer += Time.deltaTime;
			if (timer >= 0.2f) {
				timer = 0.2f;
			}

			progressRate = timer / 0.2f;

			postArea.alpha = progressRate * 1;
		};


		return builder;
	}

	static float CalcCenterPositionY (float previousPosY, float height)
	{
		return previousPosY + height / 2;
	}

	static IVFGameObjectBuilder CreateDateBackBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFGameObjectBuilder (null);
		builder.NameAndDepth = StoryChatDepth.DateBack;
		builder.Height = DistancePostToTime;
		builder.Width = 100;
		builder.LocalPosition = new VFPosition (0, Math.Abs (currentDto.Height), 0);

		builder.Children.Add (CreateDateBuilder (currentDto));
		builder.AddSetting += go => {
			go.AddComponent<UIDragScrollView> ();
			// The header is the last child, so it adds its height on top of the finished post. It
			// then centres in the new total: 120 becomes 150, giving y 60.
			currentDto.Height += builder.Height;
			builder.LocalPosition = new VFPosition (0, (currentDto.Height - builder.Height) / 2, 0);
		};

		return builder;
	}

	static IVFGameObjectBuilder CreateDateBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFLabelBuilder (null);
		builder.NameAndDepth = StoryChatDepth.DateLabel;
		builder.Message = new VFMessage (currentDto.PostDate);
		builder.Font = ResourceFont.MainFont;
		builder.FontColor = Color.black;
		builder.FontSize = FriendNameLabelSize;
		builder.Alignment = NGUIText.Alignment.Center;
		builder.LocalPosition = new VFPosition (0, -5, 0);

		builder.AddSetting += go => {
			// A PostDate of "0" keeps the label but hides it.
			if (currentDto.PostDate == "0") {
				go.GetComponent<UILabel> ().alpha = 0;
			}
		};

		return builder;
	}

	// ハコまとめて下げるのが無理だったので代わりに中のオブジェクトを動かしてます
	static VFPosition AdjustByDateDisplay (StoryChatPostDto currentDto, VFPosition plainPosition)
	{
		if (currentDto.IsDateDisplay) {
			// DATE文字の入ってる部分が少し上にあるのでその分をずらしてる
			return new VFPosition (plainPosition.X, plainPosition.Y - ThumbnailPosX, 0);
		} else {
			return plainPosition;
		}
	}

	// 子供の場合、localPositionは親の相対位置なので、Root直下のオブジェクトの絶対位置を取る。
	static Vector3 GetAbsolutePosition (Transform transform)
	{
		if (transform.parent == null) {
			// お前が一番親だから
			return transform.localPosition;
		}

		// Only local positions are summed up to the root, so parent rotation and scale are not
		// applied.
		return transform.localPosition + GetAbsolutePosition (transform.parent);
	}

	static VFPosition CalcTimePosition (StoryChatPostDto currentDto, bool isReadMark)
	{
		float postWidthPos = 0;
		int pictureWidth = 0;
		float readMarkBaseHeight = 0;
		if (currentDto.Thumbnail != null) {
			postWidthPos = ThumbnailPosX;
			pictureWidth = ThumbnailWidth;
		} else if (currentDto.Stamp != null) {
			postWidthPos = StampPosX;
			pictureWidth = StampWidth;
		} else {
			postWidthPos = BalloonPosX;
			pictureWidth = BalloonWidth;
		}

		if (currentDto.Friend == null) {
			readMarkBaseHeight = 45;
		} else {
			readMarkBaseHeight = DistancePostToTime;
		}


		if (isReadMark) {
			readMarkBaseHeight = ThumbnailPosX;
		}

		// Balloon: 20.5 - 149.5 - 30 = -159. Thumbnail: -140. Stamp: -108.5. Own posts keep this x
		// and partner posts mirror it.
		var postSidePos = postWidthPos - pictureWidth / 2f - DistancePostToTime;
		// The time sits above the post's bottom edge by 45 for own posts, 30 for partner posts and
		// 20 for the read mark. With height 100, an own post's time is at y -5.
		var postBottomPos = -Math.Abs (currentDto.Height) / 2f + readMarkBaseHeight;

		return new VFPosition (currentDto.Friend == null ? postSidePos : -postSidePos, postBottomPos, 0);
	}

	// 自分のアイコン
	static IVFGameObjectBuilder CreateMyIconBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFGameObjectBuilder (null);
		builder.NameAndDepth = StoryChatDepth.Icon;
		builder.Texture = new DlTexture ("object_tt_icon_heroin.png");
		builder.Width = 60;
		builder.Height = 60;
		builder.AddSetting += go => {
			go.AddComponent<UIDragScrollView> ();
			// Icon y is (20 + Height - 60) / 2 - 20. With Height 120 that is 20.
			builder.LocalPosition = new VFPosition (197, (PostMargin + currentDto.Height - builder.Height) / 2 - ThumbnailPosX, 0);
			builder.LocalPosition = AdjustByDateDisplay (currentDto, builder.LocalPosition);
		};

		return builder;
	}

	// 自分のテキスト
	static IVFGameObjectBuilder CreateMyTextBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFLabelBuilder (null);
		builder.NameAndDepth = StoryChatDepth.Content;
		builder.Message = currentDto.Text;
		builder.Font = ResourceFont.MainFont;
		builder.FontColor = Color.white;
		builder.FontSize = 18;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeHeight;
		builder.Width = 240;
		builder.MaxLine = 10;
		builder.LocalPosition = new VFPosition (-10, 0, 0);

		// Scaleは生成(CreatePostPanel)の後にしか取れないのでここで作る
		builder.AddSetting += go => {
			// Parent is the balloon, which is resized to the label height plus 40.
			var bg = builder.Parent.GetComponent<UISprite> ();
			bg.type = UIBasicSprite.Type.Sliced;
			bg.SetDimensions ((int)bg.localSize.x, (int)(builder.Height * builder.LocalScale.y + BalloonPadding * 1));
			// This assigns rather than adds, so it resets any earlier Height. With a 54 high label
			// at scale 1, the balloon is 94 and Height becomes 114.
			currentDto.Height = (int)(builder.Height * builder.LocalScale.y) + BalloonPadding + PostMargin;
		};

		return builder;
	}

	// 自分のテキちゃん
	static IVFGameObjectBuilder CreateMyBalloonBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFGameObjectBuilder (null);
		builder.NameAndDepth = StoryChatDepth.Balloon;
		builder.Sprite = StoryChatAtlas.Mine;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = BalloonWidth;				// デフォルトの横幅(縦は中身で決まるので決めない)
		builder.LocalPosition = AdjustByDateDisplay (currentDto, new VFPosition (BalloonPosX, 0, 0));
		builder.Children.Add (CreateMyTextBuilder (currentDto));

		builder.AddSetting += go => {
			go.AddComponent<UIDragScrollView> ();
		};

		return builder;
	}

	// 投稿の時間
	static IVFGameObjectBuilder CreateTimeBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFLabelBuilder (null);
		builder.NameAndDepth = StoryChatDepth.DateLabel;
		// When PostTime is null, Message stays unset.
		if (currentDto.PostTime != null) {
			builder.Message = new VFMessage (currentDto.PostTime);
		}

		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 14;
		builder.FontColor = Color.black;
		builder.Alignment = NGUIText.Alignment.Right;
		builder.Overflow = UILabel.Overflow.ResizeFreely;

		builder.AddSetting += go => {
			// The position is computed here because Height is only known once the siblings have
			// run.
			var positionOfTime = CalcTimePosition (currentDto, false);

			builder.LocalPosition = AdjustByDateDisplay (currentDto, positionOfTime);
		};

		return builder;
	}

	// Myのサムネイル
	static IVFGameObjectBuilder CreateMyThumnailBuilder (StoryChatPostDto currentDto, ZoomImageDto zoomImageDto, Action onClick)
	{
		GameObject thumbnail = null;

		var builder = new VFButtonBuilder (go => {
			thumbnail = go;
		});
		builder.NameAndDepth = StoryChatDepth.Content;
		builder.Texture = currentDto.Thumbnail;
		builder.Width = ThumbnailWidth;
		builder.LocalPosition = AdjustByDateDisplay (currentDto, new VFPosition (ThumbnailPosX, 0, 0));

		builder.AddSetting += go => {
			go.AddComponent<UIDragScrollView> ();
			currentDto.LocalPos = builder.LocalPosition;
			// This assigns rather than adds. With a partner photo, the name added later still
			// stacks on top.
			currentDto.Height = builder.Height + PostMargin;
		};

		builder.OnClick += onClick;
		builder.OnClick += () => {
			// The caller's onClick runs first. Zoom opens only when zoomImageDto is given,
			// starting from the thumbnail's root-relative position.
			if (zoomImageDto != null) {
				var pos = GetAbsolutePosition (thumbnail.transform);
				zoomImageDto.StartPosition = new VFPosition (pos.x, pos.y, 0);
				ZoomImageBuildHelper.CreateOnStoryChat (zoomImageDto);
			}
		};				
		return builder;
	}

	// Myのスタンプ
	static IVFGameObjectBuilder CreateMyStampBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFGameObjectBuilder (null);
		builder.NameAndDepth = StoryChatDepth.Content;
		builder.Texture = currentDto.Stamp;
		builder.Width = StampWidth;
		builder.LocalPosition = AdjustByDateDisplay (currentDto, new VFPosition (StampPosX, 0, 0));

		builder.AddSetting += go => {
			go.AddComponent<UIDragScrollView> ();
			currentDto.LocalPos = builder.LocalPosition;
			currentDto.Height = builder.Height + PostMargin;
		};

		return builder;
	}

	// OTHERのアイコン
	static IVFGameObjectBuilder CreateOtherIconBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFGameObjectBuilder (null);
		builder.NameAndDepth = StoryChatDepth.Icon;
		builder.Texture = currentDto.FriendIcon;
		builder.Width = 60;
		builder.Height = 60;
		builder.AddSetting += go => {
			go.AddComponent<UIDragScrollView> ();
			// PostMargin / 4 is integer division and gives 5.
			builder.LocalPosition = new VFPosition (-199, (PostMargin / 4 + currentDto.Height - builder.Height) / 2 - ThumbnailPosX, 0);
			builder.LocalPosition = AdjustByDateDisplay (currentDto, builder.LocalPosition);
		};

		return builder;
	}

	// OTHERの名前
	static IVFGameObjectBuilder CreateOtherNameBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFLabelBuilder (null);
		builder.NameAndDepth = StoryChatDepth.Name;
		builder.Message = new VFMessage (currentDto.Friend);
		builder.Font = ResourceFont.MainFont;
		builder.FontColor = Color.black;
		builder.FontSize = FriendNameLabelSize;

		builder.AddSetting += go => {
			var namePos = new VFPosition (-120, (PostMargin + currentDto.Height) / 2f - FriendNameLabelSize + 5, 0);
			builder.LocalPosition = AdjustByDateDisplay (currentDto, namePos);
			// Height grows only after the name is placed, so the icon built after this sees the
			// larger value. With Height 114, the name sits at y 57 and Height becomes 129.
			currentDto.Height += FriendNameLabelSize;
		};

		return builder;
	}

	// 相方のテキちゃん
	static IVFGameObjectBuilder CreateOtherBalloonBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFGameObjectBuilder (null);
		builder.NameAndDepth = StoryChatDepth.Balloon;
		builder.Sprite = StoryChatAtlas.Others;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		var localPos = new VFPosition (-BalloonPosX, 0, 0);
		builder.Width = BalloonWidth;
		builder.Children.Add (CreateOtherTextBuilder (currentDto));
		builder.LocalPosition = AdjustByDateDisplay (currentDto, localPos);

		builder.AddSetting += go => {
			go.AddComponent<UIDragScrollView> ();
		};

		return builder;
	}

	// 相方のテキスト
	static IVFGameObjectBuilder CreateOtherTextBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFLabelBuilder (null);
		builder.NameAndDepth = StoryChatDepth.Content;
		builder.Message = currentDto.Text;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeHeight;
		builder.Width = 240;
		builder.MaxLine = 10;
		builder.LocalPosition = new VFPosition (10, 0, 0);

		// Scaleは生成(CreatePostPanel)の後にしか取れないのでここで作る
		builder.AddSetting += go => {
			var bg = builder.Parent.GetComponent<UISprite> ();
			bg.type = UIBasicSprite.Type.Sliced;
			bg.SetDimensions ((int)bg.localSize.x, (int)(builder.Height * builder.LocalScale.y + BalloonPadding * 1));
			// This adds to Height, unlike the own text, which assigns it.
			currentDto.Height += (int)(builder.Height * builder.LocalScale.y) + BalloonPadding + PostMargin;
		};

		return builder;
	}

	// OTHERのサムネイル
	static IVFGameObjectBuilder CreateOtherThumnailBuilder (StoryChatPostDto currentDto, ZoomImageDto zoomImageDto, SearchEffectBuilder searchEffectBuilder, Action onClick)
	{
		GameObject thumbnail = null;
		var builder = new VFButtonBuilder (go => {
			thumbnail = go;
		});
		builder.NameAndDepth = StoryChatDepth.Image;
		builder.Texture = currentDto.Thumbnail;
		builder.Width = ThumbnailWidth;
		var local_pos = new VFPosition (-20, 2, 0);
		builder.LocalPosition = AdjustByDateDisplay (currentDto, local_pos);

		// Scaleは生成(CreatePostPanel)の後にしか取れないのでここで作る
		builder.AddSetting += go => {
			// This adds 40 padding, twice the 20 an own photo uses.
			currentDto.Height += builder.Height + BalloonPadding;

			go.AddComponent<UIDragScrollView> ();
			var button = go.GetComponent<UIButton> ();

			// HOVER時の背景色を変更しないための処理
			button.hover = Color.white;
			button.pressed = Color.white;
		};

		builder.OnClick += onClick;
		builder.OnClick += () => {
			// Zoom is guarded by Image rather than zoomImageDto, so zoomImageDto must be non-null
			// whenever Image is set.
			if (currentDto.Image != null) {
				var pos = GetAbsolutePosition (thumbnail.transform);
				zoomImageDto.StartPosition = new VFPosition (pos.x, pos.y, 0);
				ZoomImageBuildHelper.CreateOnStoryChat (zoomImageDto);

				// 未読の場合、タップでサーチエフェクトを１回だけ実行
				if (!currentDto.IsRead) {
					searchEffectBuilder.Create ();
				}

				// チュートリアル制御
				if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02) {
					StoryChatTutorialHelper.SetTutorialNumber (StoryChatTutorialHelper.TutorialChat.TD02WaitTriggerPicTap);
				}
			}
			
		};

		// チュートリアル制御
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02) {
			StoryChatTutorialHelper.Create ();
			StoryChatTutorialHelper.SetTutorialNumber (StoryChatTutorialHelper.TutorialChat.TD02Popup1);
		}

		return builder;
	}

	// 相方のスタンプ
	static IVFGameObjectBuilder CreateOtherStampBuilder (StoryChatPostDto currentDto)
	{
		var builder = new VFGameObjectBuilder (null);
		builder.NameAndDepth = StoryChatDepth.Image;
		builder.Texture = currentDto.Stamp;
		builder.Width = StampWidth;
		var local_pos = new VFPosition (-70, 2, 0);
		builder.LocalPosition = AdjustByDateDisplay (currentDto, local_pos);

		builder.AddSetting += go => {
			go.AddComponent<UIDragScrollView> ();
			currentDto.Height += builder.Height + BalloonPadding;
		};

		return builder;
	}
}
