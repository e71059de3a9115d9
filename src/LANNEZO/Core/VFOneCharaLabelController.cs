/*
 * Shows a message as one UILabel child per character, laid out by the builder's Overflow rule.
 * Setting Builder splits the message into CharList. When CharactersPerSecond is 0, every label is
 * built and placed at once. Otherwise two coroutines start: DrawLabel creates up to 100 labels per
 * frame, and MoveLabelPosition reveals a leading run of characters whose length grows with Timer,
 * which Update advances by the frame time. Each created label adds its drawn size to CharInfoList
 * and itself to LabelList, so the two lists share indices. Labels stay hidden until MovePosition
 * places them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// 1文字単位のラベル用コントローラ
	/// </summary>
	public class VFOneCharaLabelController : MonoBehaviour
	{
		/// <summary>
		/// 表示速度（1フレーム辺りの表示文字数）
		/// </summary>
		private const int DefaultCharsPerFlame = 100;

		/// <summary>
		/// 設定
		/// </summary>
		private VFOneCharLabelBuilder _Builder;

		// 表示制御

		/// <summary>文字数カウント</summary>
		private int CharCounter;
		/// <summary>タイプライター表示開始からの経過時間</summary>
		private float Timer;
		/// <summary>タイプライター表示フラグ</summary>
		private bool IsTypeWriter;
		/// <summary>文字更新フラグ</summary>
		private bool IsUpdate;

		// ラベル情報

		/// <summary>全ての文字のリスト</summary>
		private List<VFTextLabelDto> CharInfoList = new List<VFTextLabelDto>();
		/// <summary>現在表示しているフレーム分の文字リスト</summary>
		private IList<VFTextLabelDto> DrawCharInfoList = new List<VFTextLabelDto>();
		/// <summary>全ての文字が入ったラベルのリスト</summary>
		private List<GameObject> LabelList = new List<GameObject>();
		/// <summary>現在表示している全ての文字が入ったラベルのリスト</summary>
		private IList<GameObject> DrawLabelList = new List<GameObject>();
		/// <summary>表示前の文字リスト</summary>
		private List<char> CharList = new List<char>();

		/// <summary>
		///設定
		/// </summary>
		public VFOneCharLabelBuilder Builder
		{
			set
			{
				// The setter uses value at once, so Builder must not be set to null. An empty or
				// null message stores the builder but creates no labels.
				this._Builder = value;

				if (!string.IsNullOrEmpty(this._Builder.Message.Message))
				{
					this.CharList = new List<char>(this._Builder.Message.Message.ToCharArray());
					// 表示速度が0の場合はタイプライターモードにしない
					this.IsTypeWriter = (this._Builder.CharactersPerSecond != 0);

					// ラベルを表示、タイプライターモードならそのように動かす
					this.LabelDisplay();
				}
			}
		}

		/// <summary>
		/// 更新時処理
		/// </summary>
		void Update()
		{
			try
			{
				OnUpdate();
			}
			catch (Exception exception)
			{
				VFSettingManager.Delegate.HandleError(exception);
			}
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		private void OnUpdate()
		{
			if (this._Builder == null) return;

			// Timer only ever grows, so in typewriter mode it measures time since the builder was
			// assigned; that time drives how many characters MoveLabelPosition reveals.
			this.Timer += Time.deltaTime;
		}

		/// <summary>
		/// ラベルを表示する
		/// </summary>
		private void LabelDisplay()
		{
			// タイプライター表示
			if (IsTypeWriter)
			{
				// ラベル表示
				this.StartCoroutine(DrawLabel(this.CharList));
				// ラベル移動
				this.StartCoroutine(MoveLabelPosition());
			}
			// 一斉表示
			else
			{
				// ラベルを表示
				this.DrawAllLabel(this.CharList);
				// ラベルを移動させるためのリスト
				var LabelPositionList = this._Builder.Overflow.GetPositionList(this.CharInfoList, new Vector2(this._Builder.Width, this._Builder.Height), this._Builder.Alignment, this._Builder.MaxLine);
				// ラベルを移動
				this.MovePosition(LabelPositionList, this.LabelList);
			}
		}

		/// <summary>
		/// ラベルを1文字ずつ表示する
		/// １フレームごとに1つのラベルを表示していくと処理が間に合わないので、
		/// 1フレーム辺り一定数のラベルを表示し、
		/// 全てのラベルが表示されるまで1フレームごとに同じ処理を走らせる
		/// </summary>
		/// <param name="charList">文字列</param>
		/// <returns>IEnumerator</returns>
		private IEnumerator DrawLabel(IList<char> charList)
		{
			while (this.CharList.Count > 0)
			{
				// Example: 250 characters are built as 100, 100 and 50 over three frames. The loop
				// reads the CharList field, which is the same list passed in as charList.
				var charsPerFlame = DefaultCharsPerFlame;
				//表示前の文字リストの文字数が、一度に表示する数より少ない場合は、表示前の文字リストの文字数を表示する
				if(this.CharList.Count < DefaultCharsPerFlame)
				{
					charsPerFlame = this.CharList.Count;
				}
				this.CreateLabelBuilder(this.CharList.GetRange(0, charsPerFlame));
				// 配列の長さぶん、配列から削除する
				this.CharList.RemoveRange(0, charsPerFlame);
				yield return 0;
			}
		}

		/// <summary>
		/// ラベルを移動させる
		/// ラベルをビルドしたかどうかは、ラベルがリストに入ったかどうかで判断する
		/// </summary>
		/// <returns>IEnumerator</returns>
		private IEnumerator MoveLabelPosition()
		{
			// 全ての文字が表示されるまでループ
			while (this.CharInfoList.Count > this.DrawCharInfoList.Count)
			{
				// 現在表示すべき文字数を取得
				var charNumber = (int)(this.Timer * System.Math.Abs(this._Builder.CharactersPerSecond));
				// 現在表示すべき文字数が最大値を超えたら、最大値に補正する
				if (this.CharInfoList.Count < charNumber)
				{
					// Example: with Timer at 0.5 s and 30 characters per second, charNumber is 15.
					// If only 10 characters have been measured so far, it is capped at 10. Abs
					// makes a negative speed act like the positive one.
					charNumber = this.CharInfoList.Count;
				}
				// 現在表示しているフレーム分のリストと、表示すべき文字のリストの数が一致しない場合、リストを作り直す
				// 前のフレームと、今のフレームで増えた分の文字のみ表示するようにするので、
				// フレームごとに最初から計算する必要はない
				if (this.DrawCharInfoList.Count != charNumber)
				{
					// GetRange returns copies, so when MovePosition nulls out a slot in
					// DrawLabelList, the matching LabelList entry is left as it is.
					this.DrawCharInfoList = this.CharInfoList.GetRange(0, charNumber);
					this.DrawLabelList = this.LabelList.GetRange(0, charNumber);
					// ラベルの位置リストを作成
					var LabelPositionList = this._Builder.Overflow.GetPositionList(this.DrawCharInfoList, new Vector2(this._Builder.Width, this._Builder.Height), this._Builder.Alignment, this._Builder.MaxLine);
					// 位置リストを使ってラベルを動かす
					this.MovePosition(LabelPositionList, this.DrawLabelList);
				}
				// フレームおしまい
				yield return 0;
			}

			// ラベル移動終了時イベント
			if (this._Builder.OnFinished != null)
			{
				// This runs once the revealed count catches up with CharInfoList. The all-at-once
				// path never calls OnFinished.
				this._Builder.OnFinished();
			}
		}

		/// <summary>
		/// 文字列を一度に表示する
		/// </summary>
		/// <param name="charList">文字リスト</param>
		private void DrawAllLabel(IList<char> charList)
		{
			this.CreateLabelBuilder(charList);

			// これ以降文字表示を行わないのでクリアする
			this.CharList.Clear();
		}

		/// <summary>
		/// ラベルを移動させる
		/// </summary>
		/// <param name="labelPositionList">ラベルの表示位置リスト</param>
		/// <param name="labelList">ラベルのリスト</param>
		private void MovePosition(IList<VFPosition> labelPositionList, IList<GameObject> labelList)
		{
			// CharCounter indexes labelPositionList and labelList together, so the position list
			// needs at least one entry per label.
			this.CharCounter = 0;
			// 改行回数
			var CharLineNum = 1;
			// 直前のラベル行の座標
			float BeforeLineY = 0;
			// ずらした後のラベルの位置の配列を反復処理し、動かす
			foreach (var labelObject in labelList.ToList())
			{
				// ラベルの位置が指定されていない場合はラベルを削除し、リストにnullを入れる
				if (labelPositionList[this.CharCounter] == null)
				{
					// A null position means the overflow rule drops this character: its label is
					// destroyed and its slot in the list passed in is set to null.
					if (labelObject != null)
					{
						Destroy(labelObject);
						// Writing into labelList in the middle of the loop is allowed because the
						// foreach walks a ToList snapshot.
						labelList[this.CharCounter] = null;
					}
					this.CharCounter++;
					continue;
				}

				// ラベル移動
				labelObject.transform.localPosition = new Vector3(labelPositionList[this.CharCounter].X, labelPositionList[this.CharCounter].Y);
				
				var labelComponent = labelObject.GetComponent<UILabel>();
				// Labels are created disabled, so a character first becomes visible here, once it
				// has a position.
				labelComponent.enabled = true;

				// 改行された
				if (labelPositionList[this.CharCounter].Y != BeforeLineY)
				{
					// 改行数を+1する
					CharLineNum++;
				}

				// 表示領域の大きさで指定した領域を超えてしまう場合、表示領域の大きさを文字数に合わせて大きくする
				if (this.CharInfoList[0].LabelSize.y * CharLineNum > this._Builder.Height && this._Builder.Overflow == VFOverflow.ResizeHeight)
				{
					// Example: a measured height of 20 on three lines gives 60, so under
					// ResizeHeight a Height of 50 grows to 60. Only the first character's height
					// is used. Because CharLineNum starts at 1 and BeforeLineY at 0, a first
					// character whose Y is not 0 already counts as a second line.
					this._Builder.Height = (int)this.CharInfoList[0].LabelSize.y * CharLineNum;
				}

				if (labelPositionList[this.CharCounter] != null)
				{
					// 現在の文字の直前の行のY座標を取得する
					BeforeLineY = labelPositionList[this.CharCounter].Y;
				}
				this.CharCounter++;
			}
		}

		/// <summary>
		/// ラベルビルダーを自身にAddする
		/// </summary>
		/// <param name="charList">文字リスト</param>
		private void CreateLabelBuilder(IList<char> charList)
		{
			var tempMyGameObject = this.gameObject;

            foreach (var charInfoChar in charList)
			{
				// The two lambdas below capture this local, so each CharInfoList entry records the
				// character from its own iteration.
				char charInfoChaableChar = charInfoChar;
				var builder = new LabelBuilder();
				builder.Builder = this._Builder;
				builder.LabelText = charInfoChaableChar;

				// 文字の描画サイズを取得する
				builder.AddSetting += (charLabelObject) =>
				{
					var charLabelComponent = charLabelObject.GetComponent<UILabel>();
					// drawingDimensions holds left, bottom, right and top, so width is z minus x
					// and height is w minus y.
					var characterWidth = charLabelComponent.drawingDimensions.z - charLabelComponent.drawingDimensions.x;
					var characterHeight = charLabelComponent.drawingDimensions.w - charLabelComponent.drawingDimensions.y;
					var temp = new VFTextLabelDto();
					temp.LabelChar = charInfoChaableChar;
					temp.LabelSize = new Vector2(characterWidth, characterHeight);
					this.CharInfoList.Add(temp);
				};

				// 指定した表示領域に収まるラベルを作る
				builder.Create(tempMyGameObject, (charLabelObject) =>
				{
					// MoveLabelPosition and MovePosition read LabelList and CharInfoList at the
					// same index, so these callbacks must add exactly one entry per character, in
					// matching order.
					this.LabelList.Add(charLabelObject);
				});
			}
		}

		/// <summary>
		/// Builds one hidden UILabel child per character, without a box collider, using the font,
		/// size, style, colours, effect and depth copied from the shared VFOneCharLabelBuilder.
		/// </summary>
		private class LabelBuilder : VFGameObjectBuilder
		{
			private const string LabelName = "CharLabel";

			private int TextHeight;

			private IVFResourceFont Font;

			private int FontSize;

			private FontStyle Style;

			private Color FontColor;

			private UILabel.Effect Effect;

			private Color EffectColor;

			public LabelBuilder() : base()
			{
				// LabelSetting is subscribed here, before CreateLabelBuilder adds its measuring
				// handler. Handlers run in subscription order, so the UILabel already exists when
				// that handler calls GetComponent.
				this.AddSetting += this.LabelSetting;
				this.HasBoxCollider = false;
			}

			/// <summary>
			/// Values are copied at assignment time, so later changes to the source builder do not
			/// reach labels built from this one.
			/// </summary>
			public VFOneCharLabelBuilder Builder
			{
				set
				{
					this.Font = value.Font;
					this.FontSize = value.FontSize;
					this.Style = value.Style;
					this.FontColor = value.FontColor;
					this.Effect = value.Effect;
					this.EffectColor = value.EffectColor;
					this.Name = LabelName;
					this.Depth = value.Depth;
				}
			}

			/// <summary>文字</summary>
			public char LabelText { get; set; }

			/// <summary>
			/// ラベルを追加する
			/// </summary>
			/// <param name="gameObject">設定するオブジェクト</param>
			private void LabelSetting(GameObject gameObject)
			{
				// Spriteが存在する場合は、Spriteより上に表示させる
				var sprite = gameObject.GetComponent<UISprite>();

				var uiLabel = gameObject.AddComponent<UILabel>();
				uiLabel.text = this.LabelText.ToString();
				uiLabel.depth = sprite == null ? this.Depth : this.Depth + 1;

				if (this.Font != null)
				{
					uiLabel.bitmapFont = this.Font.GetUIFont();
				}
				uiLabel.fontSize = this.FontSize;
				uiLabel.fontStyle = this.Style;
				uiLabel.color = this.FontColor;
				uiLabel.effectStyle = this.Effect;
				uiLabel.effectColor = this.EffectColor;
				// こっちの方がサイズの書き換えが楽
				uiLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
				// 適当においても Automatic の方が望ましい動きになる
				uiLabel.alignment = NGUIText.Alignment.Automatic;
				// 位置が決まるまでは非表示にする
				uiLabel.enabled = false;
			}
		}
	}
}
