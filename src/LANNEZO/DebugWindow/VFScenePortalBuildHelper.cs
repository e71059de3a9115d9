/*
 * Builds a debug-window page with one button per scene portal, stacked downward from the top of
 * the scroll view. Each button carries a centred black label and a full-width background that can
 * be dragged to scroll. Clicking a button runs the portal's Prepare action, then reads its Scene
 * and moves to it.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
	/// <summary>
	/// <see cref="PortalList"/> を表示する <see cref="IVFGameObjectBuilder"/> を 生成するクラス
	/// </summary>
	public class VFScenePortalBuildHelper : IVFDebugDisplayBuildHelper
	{
		/// <summary>
		/// Declaration order gives the background 0, the button 1 and the label 2.
		/// </summary>
		private enum Depth
		{
			VFScenePortalBackground,
			VFScenePortalButton,
			VFScenePortalLabel
		}
		#region 宣言
		/// <summary>
		/// Margin plus height, 90, is both the spacing between buttons and the height of each
		/// background.
		/// </summary>
		private const int ButtonMargin = 40;
		private const int ButtonHeight = 50;
		private const int ButtonWidth = 200;

		private const string _Name = "シーンポータル";

		private IList<IVFScenePortal> PortalList;
		#endregion
		#region プロパティ
		#endregion
		#region プロパティオーバーライド
		public string Name
		{
			get { return _Name; }
		}
		#endregion
		#region コンストラクタ
		public VFScenePortalBuildHelper(IList<IVFScenePortal> portalList)
		{
			this.PortalList = portalList;
		}
		#endregion
		#region メソッド
		#endregion
		#region メソッドオーバーライド
		public IList<IVFGameObjectBuilder> Create()
		{
			// Example: if ScrollViewHeight were 600, the first button sits at 300 - 45 = 255, the
			// next at 165, then 75. The step of 90 equals ButtonHeight plus ButtonMargin, so
			// backgrounds meet without overlapping.
			float positionY = VFDebugWindowBuilder.ScrollViewHeight / 2;
			positionY -= 45;

			IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
			foreach (IVFScenePortal portal in PortalList)
			{
				// Null entries are skipped without taking a slot, so no empty row is left;
				// PortalList itself must not be null, or the loop throws.
				if (portal == null)
					continue;

				builderList.Add(this.CreateButtonBuilder(portal, new VFPosition(0, positionY, 0)));

				positionY -= 90;
			}
			return builderList;
		}
		#endregion
		/// <summary>
		/// シーンポータルのボタン の <see cref="IVFGameObjectBuilder"/> を生成
		/// </summary>
		/// <param name="portal"><see cref="IVFScenePortal"/></param>
		/// <param name="position">ポジション</param>
		/// <returns>ボタンの <see cref="IVFGameObjectBuilder"/></returns>
		private IVFGameObjectBuilder CreateButtonBuilder(IVFScenePortal portal, VFPosition position)
		{
			VFButtonBuilder builder = new VFButtonBuilder();
			builder.NameAndDepth = Depth.VFScenePortalButton;
			builder.Sprite = VFDebugAtlas.Rectangle;
			builder.SpriteType = UIBasicSprite.Type.Sliced;
			builder.Width = ButtonWidth;
			builder.Height = ButtonHeight;

			// 子の追加
			builder.Children.Add(this.CreateButtonLabelBuilder(portal.Name));
			// The background is ScrollViewWidth wide and 90 high and is built as a child of the
			// button.
			builder.Children.Add(this.CreateBackgroundBuilder());

			// 状態ごとのボタンの色
			builder.Normal = Color.white;
			builder.Hover = Color.white;
			builder.Pressed = Color.white;

			// ポジション
			builder.LocalPosition = position;

			// クリックイベント
			builder.OnClick += delegate()
			{
				// Prepare runs before the Scene getter invokes the factory, so a factory that
				// depends on it sees its effects; if the scene comes back null, only Prepare has
				// run.
				if (portal.Prepare != null)
					portal.Prepare();

				IVFScene scene = portal.Scene;
				if (scene == null)
					return;

				scene.Move();
			};

			return builder;
		}
		/// <summary>
		/// シーンポータルのボタンセット の <see cref="IVFGameObjectBuilder"/> を生成
		/// </summary>
		/// <param name="label">表示するラベル</param>
		/// <returns>ボタンセットの <see cref="IVFGameObjectBuilder"/></returns>
		private IVFGameObjectBuilder CreateButtonLabelBuilder(string label)
		{
			VFLabelBuilder builder = new VFLabelBuilder();
			builder.NameAndDepth = Depth.VFScenePortalLabel;
			builder.Width = ButtonWidth;
			builder.Height = ButtonHeight;
			builder.Effect = UILabel.Effect.None;
			builder.Alignment = NGUIText.Alignment.Center;
			builder.Overflow = UILabel.Overflow.ClampContent;
			builder.FontColor = Color.black;
			builder.Message = new VFMessage(label);

			builder.FontSize = 17;

			return builder;
		}
		/// <summary>
		/// シーンポータル の <see cref="IVFGameObjectBuilder"/> を生成
		/// </summary>
		/// <returns><see cref="IVFGameObjectBuilder"/></returns>
		private IVFGameObjectBuilder CreateBackgroundBuilder()
		{
			VFGameObjectBuilder builder = new VFGameObjectBuilder();
			builder.NameAndDepth = Depth.VFScenePortalBackground;
			builder.Sprite = VFDebugAtlas.Rectangle;
			builder.SpriteType = UIBasicSprite.Type.Sliced;
			// Spanning the whole scroll view width and the margin around the button, the
			// background gives each row its colour and its drag area.
			builder.Width = VFDebugWindowBuilder.ScrollViewWidth;
			builder.Height = ButtonHeight + ButtonMargin;
			builder.AddSetting += delegate(GameObject gameObject)
			{
				// ドラッグのイベントを付加
				gameObject.AddComponent<global::UIDragScrollView>();

				// 色
				UISprite sprite = gameObject.GetComponent<UISprite>();
				sprite.color = VFDebugWindowBuilder.BgColor;
			};

			return builder;
		}
	}
}
