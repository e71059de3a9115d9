/*
 * Shows the player's coin holdings in a popup. Create starts a PossessionCoinDao request, and the
 * panel is built only in that request's callback, from the returned PossessionCoinDto. The panel
 * holds a mask and a background. The background carries the purchased and free coin counts, the
 * number of free coins due to expire next, a close button and an animated charm image. The expiry
 * date line is added only when some free coins are due to expire. The close button sets a local
 * flag that the panel polls through IsDestroy to remove itself.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 所持コイン表示作成ヘルパ
/// </summary>
public class PossessionCoinBuildHelper
{
	/// <summary>
	/// Names and draw depths for the children; later members draw above earlier ones.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		Charm,
		PurchasedCoin,
		FreeCoin,
		FreeCoinVanishingDate,
		FreeCoinVanishingNum,
		CloseButton,
	}

	public void Create()
	{
		new PossessionCoinDao(PossessionCoinDaoCallback).Execute();
	}

	/// <summary>
	/// 所持コインパネル作成コールバック
	/// </summary>
	private void PossessionCoinDaoCallback(PossessionCoinDto dto)
	{
		CreatePanel(dto).Create(null);
	}

	private IVFPanelBuilder CreatePanel(PossessionCoinDto dto)
	{
		// The flag lives only in this closure pair: the close action writes it and IsDestroy reads
		// it, so each panel built here has its own flag.
		bool isPanelDestroy = false;
		Action panelCloseAction = () => isPanelDestroy = true;
		return new VFPanelBuilder()
		{
			NameAndDepth = PanelDepth.PossessionCoin,
			IsDestroy = () => isPanelDestroy,
			Children =
			{
				CreateMaskBuilder(),
				CreateBackgroundBuilder(dto, panelCloseAction)
			},
		};
	}

	/// <summary>
	/// 所持コイン表示背景作成ヘルパ
	/// </summary>
	private static IVFGameObjectBuilder CreateBackgroundBuilder(PossessionCoinDto dto, Action panelCloseAction)
	{
		VFGameObjectBuilder background = new VFGameObjectBuilder()
		{
			Texture = ShopTexture.PossessionBackground,
			Position = new VFPosition(0, 30f, 0f),
			NameAndDepth = Depth.Background,
			Children =
			{
				CreatePurchasedCoinLabelBuilder(dto.PayCoinCount),
				CreateFreeCoinLabelBuilder(dto.FreeCoinCount),
			},
		};
		// Only a MostRecentLimitCoinCount above zero adds the date line. With zero or a negative
		// count the date is skipped, but the count label below is still added and shows that
		// number, for example 0 followed by the coin-count suffix.
		if (0 < dto.MostRecentLimitCoinCount)
		{
			background.Children.Add(CreateFreeCoinLostDateLabelBuilder(dto.MostRecentLimitCoinDate));
		}
		background.Children.Add(CreateFreeCoinLostNumLabelBuilder(dto.MostRecentLimitCoinCount));
		background.Children.Add(CreateCloseButtonBuilder(panelCloseAction));
		background.Children.Add(CreateCharmObjectBuilder());
		// The popup animation is set on the background, so the labels, button and charm added as
		// its children move with it.
		background.Animation = new PopupAnimation();
		return background;
	}

	/// <summary>
	/// 所持コイン表示Label作成
	/// </summary>
	private static IVFGameObjectBuilder CreatePurchasedCoinLabelBuilder(int purchasedCoin)
	{
		return new VFLabelBuilder()
		{
			Position = new VFPosition(0f, 144f, 0f),
			NameAndDepth = Depth.FreeCoin,
			Message = new VFMessage(StringUtil.FormatNumber(purchasedCoin) + Message.ShopCoinNumberFormat.Message),
			Font = ResourceFont.MainFont,
			FontSize = 22,
			FontColor = Color.black,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ResizeHeight,
			MaxLine = 1,
			Width = 150,
		};
	}

	/// <summary>
	/// 所持コイン表示Label作成
	/// </summary>
	private static IVFGameObjectBuilder CreateFreeCoinLabelBuilder(int freeCoin)
	{
		return new VFLabelBuilder()
		{
			Position = new VFPosition(0f, 47f, 0f),
			NameAndDepth = Depth.FreeCoin,
			Message = new VFMessage(StringUtil.FormatNumber(freeCoin) + Message.ShopCoinNumberFormat.Message),
			Font = ResourceFont.MainFont,
			FontSize = 22,
			FontColor = Color.black,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ResizeHeight,
			MaxLine = 1,
			Width = 150,
		};
	}

	/// <summary>
	/// 所持コイン表示(無料コイン消失日告知)Label作成
	/// </summary>
	private static IVFGameObjectBuilder CreateFreeCoinLostDateLabelBuilder(string freeCoinLostDate)
	{
		return new VFLabelBuilder()
		{
			Position = new VFPosition(0f, -66f, 0f),
			NameAndDepth = Depth.FreeCoin,
			Message = new VFMessage(Message.FreeCoinLostDateNotice.Message + TimeUtil.FormatEnDate(freeCoinLostDate)),
			Font = ResourceFont.MainFont,
			FontSize = 16,
			FontColor = Color.black,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ResizeHeight,
			MaxLine = 2,
			Width = 320,
		};
	}

	/// <summary>
	/// 所持コイン表示(無料コイン消失数)Label作成
	/// </summary>
	private static IVFGameObjectBuilder CreateFreeCoinLostNumLabelBuilder(int freeCoinLostNum)
	{
		return new VFLabelBuilder()
		{
			Position = new VFPosition(0f, -106f, 0f),
			NameAndDepth = Depth.FreeCoin,
			Message = new VFMessage(StringUtil.FormatNumber(freeCoinLostNum) + Message.ShopCoinNumberFormat.Message),
			Font = ResourceFont.MainFont,
			FontSize = 22,
			FontColor = Color.black,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ResizeHeight,
			MaxLine = 1,
			Width = 150,
		};
	}

	/// <summary>
	/// 所持コイン表示閉じるボタンの作成
	/// </summary>
	private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action panelCloseAction)
	{
		VFButtonBuilder button = new VFButtonBuilder()
		{
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = new VFPosition(0f, -252f, 0f),
			NameAndDepth = Depth.CloseButton,
			SE = ResourceSE.SE_02,
			OnClick = () =>
			{
				panelCloseAction();
			},
		};
		button.AddSetting += (gameObject) =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return button;
	}

	/// <summary>
	/// チャーム画像の作成
	/// </summary>
	private static IVFGameObjectBuilder CreateCharmObjectBuilder()
	{
		// The constructor callback sets the widget pivot to Top, so the position of 240 places the
		// sprite's top edge there rather than its center.
		return new VFGameObjectBuilder((gameObject) =>
		{
			UIWidget widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.Top;
		})
		{
			NameAndDepth = Depth.Charm,
			Sprite = ShopAtlas.ObjectPopupCharmKnigtRight,
			Position = new VFPosition(146.5f, 240f, 0f),
			Animation = new CharmLeftAnimation()
		};
	}

	/// <summary>
	/// 背景のマスク作成
	/// </summary>
	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		// Sized by ScreenUtil.MaskHeight and MaskWidth and centered on the panel origin.
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(0f, 0f, 0f),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
		};
	}
}
