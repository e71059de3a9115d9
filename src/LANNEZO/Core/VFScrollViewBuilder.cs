/*
 * Builds an NGUI scroll view panel. The constructor sets defaults and registers ScrollViewSetting.
 * That step adds and configures a UIScrollView, an optional VFOffsetController and a
 * VFScrollViewController with border coordinates, then gives the panel soft clipping of Width by
 * Height. AddChildren attaches a UIDragScrollView to each child as it is created, so dragging a
 * child scrolls the view.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// ScrollView Builder
	/// </summary>
	public class VFScrollViewBuilder : AbstractVFGameObjectBuilder, IVFPanelBuilder
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public VFScrollViewBuilder(Action<GameObject> callback = null) : base(callback)
		{
			// Example: a base height of 1136 and a base width of 640 give top and bottom margins
			// of 568 and left and right margins of 320; integer division drops any odd remainder.
			int tempMarginY = VFSettingManager.Config.BaseHeight / 2;
			int tempMarginX = VFSettingManager.Config.BaseWidth / 2;
			this.MarginTop = tempMarginY;
			this.MarginBottom = tempMarginY;
			this.MarginLeft = tempMarginX;
			this.MarginRight = tempMarginX;

			this.Offset = Vector2.zero;
			this.Softness = Vector2.zero;

			this.Movement = UIScrollView.Movement.Vertical;
			this.DragEffect = UIScrollView.DragEffect.MomentumAndSpring;
			this.ContentPivot = UIWidget.Pivot.TopLeft;
			this.DisableDragIfFits = true;

			this.BuilderSetting += this.ScrollViewSetting;
		}

		/// <summary>幅</summary>
		public int Width { get; set; }

		/// <summary>高さ</summary>
		public int Height { get; set; }

		/// <summary>上マージン</summary>
		public int MarginTop { get; set; }

		/// <summary>下マージン</summary>
		public int MarginBottom { get; set; }

		/// <summary>左マージン</summary>
		public int MarginLeft { get; set; }

		/// <summary>右マージン</summary>
		public int MarginRight { get; set; }

		/// <summary>オフセット</summary>
		public Vector2 Offset { get; set; }

		/// <summary>ソフトネス</summary>
		public Vector2 Softness { get; set; }

		/// <summary>コンテンツの描画位置</summary>
		public UIWidget.Pivot ContentPivot { get; set; }

		/// <summary>移動方向</summary>
		public UIScrollView.Movement Movement { get; set; }

		/// <summary>ドラッグ時の制御</summary>
		public UIScrollView.DragEffect DragEffect { get; set; }

		/// <summary>フィットするときはドラッグを無効にする</summary>
		public bool DisableDragIfFits { get; set; }

		/// <summary>オフセットを動的に更新する</summary>
		public Func<Vector2?> UpdateOffset { get; set; }

		/// <summary>
		/// 子要素を追加する。
		/// AbstractVFPanelBuilder.Create内で使用する。
		/// </summary>
		protected override void AddChildren(GameObject gameObject)
		{
			Action<GameObject> gameObjectEvent = (childGameObject) =>
			{
				childGameObject.AddComponent<UIDragScrollView>();
			};

			foreach (AbstractVFGameObjectBuilder child in this.Children)
			{
				// The handler is added to each child's AddSetting before Create, so it runs while
				// the child is being built. The foreach casts every child to
				// AbstractVFGameObjectBuilder, so a child of any other type throws
				// InvalidCastException.
				child.AddSetting += gameObjectEvent;
				child.Create(gameObject);
			}
		}

		/// <summary>
		/// ScrollViewを追加する
		/// </summary>
		/// <param name="gameObject">設定するオブジェクト</param>
		private void ScrollViewSetting(GameObject gameObject)
		{
			var scrollView = gameObject.AddComponent<UIScrollView>();
			scrollView.movement = this.Movement;
			scrollView.dragEffect = this.DragEffect;
			scrollView.contentPivot = this.ContentPivot;
			scrollView.disableDragIfFits = this.DisableDragIfFits;

			// オフセットを動的に制御する場合はコンポーネントを追加する
			if (this.UpdateOffset != null)
			{
				// Added only when an offset callback exists. InitPos is set to this builder's
				// LocalPosition, which VFOffsetController combines with each new offset.
				var offsetController = gameObject.AddComponent<VFOffsetController>();
				offsetController.InitPos = this.LocalPosition;
				offsetController.UpdateOffset = this.UpdateOffset;
			}

			var scrollViewController = gameObject.AddComponent<VFScrollViewController>();
			// Each border is the view's edge pushed out by its margin. Example: LocalPosition Y 0,
			// Height 400 and margins of 568 give a BorderTop of 768 and a BorderBottom of -768;
			// Height / 2 uses integer division.
			scrollViewController.BorderTop = this.LocalPosition.Y + (this.Height / 2) + this.MarginTop;
			scrollViewController.BorderBottom = this.LocalPosition.Y - (this.Height / 2) - this.MarginBottom;
			scrollViewController.BorderLeft = this.LocalPosition.X - (this.Width / 2) - this.MarginLeft;
			scrollViewController.BorderRight = this.LocalPosition.X + (this.Width / 2) + this.MarginRight;

			// The UIPanel is looked up rather than added, so it must already be on the object.
			var uiPanel = gameObject.GetComponent<UIPanel>();
			uiPanel.depth = this.Depth;
			uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
			uiPanel.clipSoftness = this.Softness;
			uiPanel.clipOffset = this.Offset;
			// The clip region is centred on Offset and sized Width by Height, so the visible
			// window matches the view size.
			uiPanel.baseClipRegion = new Vector4(this.Offset.x, this.Offset.y, this.Width, this.Height);
		}
	}
}
