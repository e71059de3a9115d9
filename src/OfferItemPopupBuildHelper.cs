/*
 * Builds the offer popup: a mask panel holding a base panel with a background, a close button and
 * a vertical scroll view that has one row per item in the current offer, each row showing an icon,
 * name, caption, price and buy button. The static fields carry state between the build calls and
 * the button callbacks. IsPopupPanelDestroy is polled by the outer panel's IsDestroy and cleared
 * in AfterDestroy, and CurrentPositionFrame steps down as rows are built. Create resets that state
 * before each build, and the buy button's error paths call Create again to rebuild the popup. A
 * purchase goes through PurchaseHelper, then a payment-history request, then a completion popup.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
public static class OfferItemPopupBuildHelper {
	/// <summary>
	/// Local Y of the next offer row inside the scroll view. It starts at 110 and drops by 165
	/// after each row, so rows sit at 110, -55, -220 and so on.
	/// </summary>
	private static float CurrentPositionFrame = 110F;
	/// <summary>
	/// The close, shop and buy handlers set this to true. The outer panel's IsDestroy returns it,
	/// and AfterDestroy sets it back to false.
	/// </summary>
	private static bool IsPopupPanelDestroy = false;
	/// <summary>
	/// Set when the base panel object exists, so that the scroll view can be created under it.
	/// </summary>
	private static GameObject PopupBasePanelGameObject;
	private static GameObject ScrollObject;
	/// <summary>
	/// Each member is passed as NameAndDepth for one part of this popup.
	/// </summary>
	private enum Depth {
		Mask,
		PopupBase,
		PopupBackground,
		IconImage,
		ItemName,
		ItemCaption,
		Line,
		OfferParts,
		Button,
		CloseButton
	}
	/// <summary>
	/// Keys looked up in the dictionary that the purchase callback receives.
	/// </summary>
	private enum Key {
		result,
		ERROR_CODE,
	}
	/// <summary>
	/// Resets every static field before building, because a destroy flag or a row position left
	/// over from an earlier popup would otherwise carry into this one.
	/// </summary>
	public static void Create () {
		IsPopupPanelDestroy = false;
		PopupBasePanelGameObject = null;
		CurrentPositionFrame = 110F;
		ScrollObject = null;
		CreatePopupPanelBuilder ().Create (); 
	}
	private static IVFPanelBuilder CreatePopupPanelBuilder () {
		// IsDestroy reads the shared flag, so any handler that sets IsPopupPanelDestroy tears down
		// this whole panel, mask included.
		return new VFPanelBuilder () {
			NameAndDepth = PanelDepth.PopupMask,
			Children = {
				CreateCommonMask (),
				CreatePopupBasePanelBuilder (),
			},
			IsDestroy = () => {
				return IsPopupPanelDestroy;
			},
			AfterDestroy = () => {
				IsPopupPanelDestroy = false;
			}
		};
	}
	private static IVFPanelBuilder CreatePopupBasePanelBuilder () {
		return new VFPanelBuilder () {
			Animation = new PopupAnimation (),
			NameAndDepth = PanelDepth.OfferPopup,
			Children = {
				CreatePopupBaseBuilder (),
				CreatePopupBackgroundBuilder (),
				CreateCloseButton (),
			},
			AddSetting = (gameObject) => {
				// The scroll view is built here, when the base object exists, and its rows read
				// CurrentPositionFrame at that moment.
				PopupBasePanelGameObject = gameObject;
				CreateOfferScrollViewPanel ().Create (PopupBasePanelGameObject);
			}
		};
	}
	private static IVFGameObjectBuilder CreatePopupBaseBuilder () {
		return new VFGameObjectBuilder () {
			Position = new VFPosition (0, -13.5F, 0),
			Sprite = PopUpAtlas.BgPopupLarge,
			NameAndDepth = Depth.PopupBase,
			HasBoxCollider = false
		};
	}
	private static IVFGameObjectBuilder CreatePopupBackgroundBuilder () {
		return new VFGameObjectBuilder () {
			NameAndDepth = Depth.PopupBackground,
			Width = 412,
			Height = 632,
			Position = new VFPosition (0, -13.5F, 0),
			HasBoxCollider = false,
			Texture = new VFTexture ("whiteBG.png"),
			AddSetting = (gameObject) => {
				// The URL is the image server base joined to the offer's background file name. A
				// coroutine on the scene controller draws the download into the UITexture that was
				// first given whiteBG.png.
				string imageUrl = (SrcServer.Image + "/" + SessionManager.Offer.CurrentOfferDto.PopupBackgroundFileName.FileName);
				UITexture uiTexture = gameObject.GetComponent<UITexture> ();
				VFSceneManager.SceneController.StartCoroutine (ImageUtil.DrawWWWImage (imageUrl, uiTexture));
			},
		};
	}
	private static VFGameObjectBuilder CreateCommonMask () {
		return new VFGameObjectBuilder () {
			Sprite = PopUpAtlas.CommonMaskBackground,
			NameAndDepth = Depth.Mask,
			Position = new VFPosition (0, 0, 0),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
			SpriteType = UIBasicSprite.Type.Sliced
		};
	}
	private static VFButtonBuilder CreateCloseButton () {
		return new VFButtonBuilder () {
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = new VFPosition (5F, -370F, 0),
			SE = ResourceSE.SE_02,
			OnClick = () => {
				// The timing type is read before ResetSession, because ResetSession sets
				// CurrentOfferDto to null.
				IsPopupPanelDestroy = true;
				
				if (SessionManager.Offer.CurrentOfferDto.OfferTimingType == 2) {
					StoryPopupBuildHelper.CreateAskFinishingStoryPopup ();
				}
				SessionManager.Offer.ResetSession ();
			}
		};
	}
	private static IVFPanelBuilder CreateOfferScrollViewPanel () {
		// A 1-based row counter that lets CreateOfferPartsBuilder tell which row is the last.
		int listCount = 0;
		VFScrollViewBuilder vfScrollViewBuilder = new VFScrollViewBuilder () {
			NameAndDepth = PanelDepth.OfferPopupScroolView,
			Height = 370,
			Width = 378,
			Movement = UIScrollView.Movement.Vertical,
			DragEffect = UIScrollView.DragEffect.MomentumAndSpring,
			Position = new VFPosition (0, -62F, 0),
			DisableDragIfFits = true,
			AddSetting = (gameObject) => {
				ScrollObject = gameObject;
				// With fewer than three items, the UIScrollView component is disabled, so the list
				// does not scroll.
				if (SessionManager.Offer.CurrentOfferDto.OfferItemDtoList.Count < 3) {
					UIScrollView uIScroll = gameObject.GetComponent<UIScrollView> ();
					uIScroll.enabled = false;
				}
			}
		};
		// Each row's builder captures CurrentPositionFrame when it is built, and MoveNextPosition
		// then lowers the value for the following row.
		foreach (OfferItemDto dto in SessionManager.Offer.CurrentOfferDto.OfferItemDtoList) {
			listCount += 1;
			if (SessionManager.Offer.CurrentOfferDto.OfferItemDtoList.Count > 0) {
				vfScrollViewBuilder.Children.Add (CreateOfferPartsBuilder (dto, SessionManager.Offer.CurrentOfferDto.OfferItemDtoList.Count, listCount));
			}
			MoveNextPosition ();
		}
		return vfScrollViewBuilder;
	}
	/// <summary>
	/// listCount is the total number of items and currentListNumber is this row's 1-based index.
	/// With 3 items, rows 1 and 2 get a divider line and row 3 gets the shop button instead.
	/// </summary>
	private static IVFGameObjectBuilder CreateOfferPartsBuilder (OfferItemDto dto, int listCount, int currentListNumber) {
		VFGameObjectBuilder vfGameObjectBuilder = new VFGameObjectBuilder () {
			NameAndDepth = Depth.OfferParts,
			LocalPosition = new VFPosition (0, CurrentPositionFrame, 0),
			HasBoxCollider = true,
			Width = 380,
			Height = 150,
			Children = {
				CreateIconImageBuilder (dto),
				CreateTitleLabel (dto),
				CreateCaptionLabel (dto),
				CreatePriceTag (dto.ProductId),
				CreateBuyButton (dto),
			}
		};
		if (currentListNumber != listCount) {
			vfGameObjectBuilder.Children.Add (CreateLineBuilder ());
		}
		if (currentListNumber == listCount) {
			vfGameObjectBuilder.Children.Add (CreateShopButton ());
		}
		return vfGameObjectBuilder;
	}
	private static IVFGameObjectBuilder CreateIconImageBuilder (OfferItemDto dto) {
		return new VFGameObjectBuilder () {
			NameAndDepth = Depth.IconImage,
			Width = 138,
			Height = 130,
			HasBoxCollider = true,
			LocalPosition = new VFPosition (-114F, 0, 0),
			Texture = new VFTexture ("whiteBG.png"),
			AddSetting = (gameObject) => {
				// Loads the item icon in the same way as the popup background, using the item's
				// own file name.
				string imageUrl = (SrcServer.Image + "/" + dto.IconImageFileName.FileName);
				UITexture uiTexture = gameObject.GetComponent<UITexture> ();
				VFSceneManager.SceneController.StartCoroutine (ImageUtil.DrawWWWImage (imageUrl, uiTexture));
			},
		};
	}
	private static VFLabelBuilder CreateTitleLabel (OfferItemDto dto) {
		return new VFLabelBuilder () {
			NameAndDepth = Depth.ItemName,
			LocalPosition = new VFPosition (70F, 49F, 0),
			Message = new VFMessage (dto.Name),
			Height = 45,
			Width = 220,
			Font = ResourceFont.MainFont,
			FontSize = 21,
			MaxLine = 1,
			FontColor = StringUtil.HexToColor (SiteSettings.SiteColor),
			Alignment = NGUIText.Alignment.Left
		};
	}
	private static VFLabelBuilder CreateCaptionLabel (OfferItemDto dto) {
		return new VFLabelBuilder () {
			NameAndDepth = Depth.ItemCaption,
			LocalPosition = new VFPosition (70F, 19F, 0),
			Message = new VFMessage (dto.ItemText),
			Height = 50,
			Width = 215,
			Font = ResourceFont.MainFont,
			FontSize = 16,
			MaxLine = 2,
			Alignment = NGUIText.Alignment.Left
		};
	}
	private static IVFGameObjectBuilder CreateShopButton () {
		return new VFButtonBuilder () {
			NameAndDepth = Depth.Button,
			LocalPosition = new VFPosition (70F, -102F, 0),
			SE = ResourceSE.SE_01,
			AddSetting = (gameObject) => {
				ButtonUtility.PressedScaleUpEffect (gameObject);
			},
			Sprite = OfferAtlas.ShopButton,
			OnClick = () => {
				// Flags the offer popup for teardown before opening the ticket shop with tabs.
				IsPopupPanelDestroy = true;
				new ShopBuildHelper ().CreateTicketShop (hasTabs: true);
			}
		};
	}
	private static IVFGameObjectBuilder CreateLineBuilder () {
		return new VFGameObjectBuilder () {
			NameAndDepth = Depth.Line,
			Sprite = OfferAtlas.OfferItemBrockLine,
			HasBoxCollider = true,
			LocalPosition = new VFPosition (0, -84, 0)
		};
	}
	private static IVFGameObjectBuilder CreatePriceTag (string productId) {
		return new VFGameObjectBuilder () {
			NameAndDepth = ShopDepth.PriceTag,
			Sprite = ShopAtlas.PriceTagYen,
			LocalPosition = new VFPosition (-2F, -40F, 0),
			HasBoxCollider = false,
			Children = {
				CreatePriceLabel (productId),
			}
		};
	}
	private static IVFGameObjectBuilder CreatePriceLabel (string productId) {
		// Asks for price info and saves the result into the shop price list. If the price is
		// already cached, the label starts with it. Otherwise the message stays unset, and
		// UpdateText returns null until the price appears in PriceList.
		ShopPriceInfoHelper.Create (productId, (dic) => { ShopPriceInfoHelper.SavePriceList (dic); });
		string currentPrice = null;
		VFLabelBuilder vfLabelBuilder = new VFLabelBuilder ();
		if (SessionManager.Shop.PriceList.ContainsKey (productId)) {
			currentPrice = SessionManager.Shop.PriceList [productId];
			vfLabelBuilder.Message = new VFMessage (SessionManager.Shop.PriceList [productId]);
		}
		vfLabelBuilder.NameAndDepth = ShopDepth.PriceLabel;
		vfLabelBuilder.Overflow = UILabel.Overflow.ShrinkContent;
		vfLabelBuilder.Height = 50;
		vfLabelBuilder.Width = 70;
		vfLabelBuilder.Font = ResourceFont.MainFont;
		vfLabelBuilder.Alignment = NGUIText.Alignment.Right;
		vfLabelBuilder.FontSize = 18;
		vfLabelBuilder.FontColor = Color.black;
		vfLabelBuilder.LocalPosition = new VFPosition (-2, 0, 0);
		vfLabelBuilder.UpdateText += () => {
			if (SessionManager.Shop.PriceList.ContainsKey (productId)) {
				currentPrice = SessionManager.Shop.PriceList [productId];
				return new VFMessage (currentPrice);
			} else {
				return null;
			}
		};
		return vfLabelBuilder;
	}
	private static IVFGameObjectBuilder CreateBuyButton (OfferItemDto dto) {
		VFButtonBuilder vfButtonBuilder = new VFButtonBuilder () {
			NameAndDepth = ShopDepth.Buy,
			Sprite = ShopAtlas.Buy,
			LocalPosition = new VFPosition (115F, -35F, 0),
			SE = ResourceSE.SE_01,
			AddSetting = (gameObject) => {
				ButtonUtility.PressedScaleUpEffect (gameObject);
			},
		};
		// When the item cannot be purchased, the button gets no box collider, so it receives no
		// clicks.
		if (!dto.IsPurchase) {
			vfButtonBuilder.HasBoxCollider = false;
		}
		vfButtonBuilder.OnClick = () => {
			// Every failure popup below is given this callback, so leaving it rebuilds the offer
			// popup from scratch.
			Action cancelCallback = () => {
				Create ();  
			};
			// With no network, the popup is closed before the error is shown, and the purchase is
			// not attempted.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				IsPopupPanelDestroy = true;
				PopupBuildHelper.CreateCommonOKPopup (Message.NetworkMissed, null, cancelCallback, PopUpAtlas.CommonMaskBackground);
				return;
			}
			VFLoadingIndicator.Show ();
			PurchaseHelper.Create (dto.ProductId, callback: (dic) => {
				VFLoadingIndicator.Hide ();
				// On a null response, only the loading indicator is hidden, and the popup stays
				// open.
				if (dic == null) {
					Debug.Log ("dic is null.");
					return;
				}
				IsPopupPanelDestroy = true;
				VFAsyncTaskOperation vfAsyncTaskOperation = new VFAsyncTaskOperation ();
				vfAsyncTaskOperation.Retry = () => { };
				vfAsyncTaskOperation.Finish = () => { };
				vfAsyncTaskOperation.FinishAndMove = (scene) => {
					scene.Move ();
				};
				// The operation's Retry and Finish do nothing, while FinishAndMove moves to
				// whatever scene it is given.
				DaoHelper.CheckCommonData (dic, vfAsyncTaskOperation);
				// A missing result becomes an empty string, and VFStringUtil.ToBool decides
				// whether the purchase succeeded.
				string result = dic.GetString (Key.result, String.Empty);
				int errorCode = dic.GetInt (Key.ERROR_CODE);
				if (VFStringUtil.ToBool (result)) {
					HeaderBuildHelper.Update ();
					AdjustSettings.AdjustPurchaseSend (dto.AnalyticsToken, dto.Price.ToString ());
					AdjustSettings.TrackEventFirstPurchase ();
					PurchaseHelper.FinishTransaction ();
					// BuyPaymentId is set for the payment-history request and reset to 0 in its
					// callback.
					SessionManager.Offer.BuyPaymentId = dto.PaymentId;
					new OfferPaymentHistoryDao (ret => {
						SessionManager.Offer.BuyPaymentId = 0;
						// After the completion popup, the shop base is flagged for teardown. The
						// ticket-use prompt is shown only when the player came from between
						// stories, and the offer session is then cleared.
						ShopPopupBuildHelper.CreateTicketPurchaseCompletePopup (callback: () => {
							ShopBaseBuildHelper.IsBaseDestroy = true;
							if (SessionManager.Story.IsFromBetweenStory) {
								StoryPopupBuildHelper.CreateAskUsingTicketPopup ();
							}
							SessionManager.Offer.ResetSession ();
						});
						return;
					}).Execute ();
				} else {
					// Codes 200 and 1003 share the same message, 1005 uses its own popup, and any
					// code not listed gets the generic failure message.
					switch (errorCode) {
					case 200:
						PopupBuildHelper.CreateCommonOKPopup (Message.PurchaseClientInvalid, null, cancelCallback, PopUpAtlas.CommonMaskBackground);
						break;
					case 1003:
						PopupBuildHelper.CreateCommonOKPopup (Message.PurchaseClientInvalid, null, cancelCallback, PopUpAtlas.CommonMaskBackground);
						break;
					case 1004:
						PopupBuildHelper.CreateCommonOKPopup (Message.PurchaseUserCancel, null, cancelCallback, PopUpAtlas.CommonMaskBackground);
						break;
					case 1005:
						ShopPopupBuildHelper.CreatePurchaseInvalidPopup (callback: cancelCallback);
						break;
					case 1006:
						PopupBuildHelper.CreateCommonOKPopup (Message.PurchaseTicketPaymentNotAllowed, null, cancelCallback, PopUpAtlas.CommonMaskBackground);
						break;
					case 1007:
						PopupBuildHelper.CreateCommonOKPopup (Message.PurchaseTicketUnresponseWeb, null, cancelCallback, PopUpAtlas.CommonMaskBackground);
						break;
					case 1001:
						PopupBuildHelper.CreateCommonOKPopup (Message.PurchaseTicketNetworkError, null, cancelCallback, PopUpAtlas.CommonMaskBackground);
						break;
					default:
						PopupBuildHelper.CreateCommonOKPopup (Message.PurchaseTicketFailed, null, cancelCallback, PopUpAtlas.CommonMaskBackground);
						break;
					}
				}
			});
		};
		return vfButtonBuilder;
	}
	private static void MoveNextPosition () {
		// A step of 165 against a row height of 150 leaves 15 units between rows.
		CurrentPositionFrame = CurrentPositionFrame - 165F;
	}
}
