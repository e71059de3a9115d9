using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// チュートリアルの基礎情報Dto
/// </summary>
public class TutorialDto
{
	/// <summary>
	/// Holds one tutorial step's settings for every layer. The picture, effect and proxy-button
	/// helpers take the whole dto but each reads only its own fields. The proxy-button helper calls
	/// TutorialNumber.ToString() when OnClickAction is null, so TutorialNumber must be set in that
	/// case.
	/// </summary>
	public TutorialDto ()
	{
		// This is already the bool default, but setting it here makes the starting state explicit
		// for each new step.
		this.IsExecStarted = false;
	}

	/// <summary>
	/// チュートリアル番号
	/// </summary>
	public System.Enum TutorialNumber { get; set; }

	/// <summary>
	/// チュートリアル後に起こすチュートリアル番号
	/// </summary>
	public System.Enum NextTutorialNumber { get; set; }

	/// <summary>
	/// 初回実行時の待機秒数
	/// </summary>
	public float WaitSec { get; set; }

	/// <summary>
	/// チュートリアルのメッセージ
	/// </summary>
	public LANNEZO.Core.IVFMessage Message { get; set; }

	/// <summary>
	/// ダイアログ表示位置
	/// </summary>
	public LANNEZO.Core.VFPosition DialogPosition { get; set; }

	/// <summary>
	/// ダイアログ表示
	/// </summary>
	public int DialogHeight { get; set; }

	/// <summary>
	/// チュートリアルOKボタンを押した時のコールバック
	/// </summary>
	public System.Action OkButtonCallback { get; set; }

	/// <summary>
	/// メッセージの背景mask
	/// </summary>
	public LANNEZO.Core.IVFTexture MessageTextureMask { get; set; }

	/// <summary>
	/// 指の入力
	/// </summary>
	public FingerDto FingerAnimeDto { get; set; }

	/// <summary>
	/// 画像
	/// </summary>
	public LANNEZO.Core.IVFTexture NormalPic { get; set; }

	/// <summary>
	/// 画像の位置
	/// </summary>
	public LANNEZO.Core.VFPosition NormalPicPosition { get; set; }

	/// <summary>
	/// 画像クリック判定
	/// </summary>
	public bool NormalPicHasCollider { get; set; }

	/// <summary>
	/// 画像を押下した時のコールバック
	/// </summary>
	public System.Action NormalPicTapCallback { get; set; }

	/// <summary>
	/// 画像に重ねるエフェクト
	/// </summary>
	public LANNEZO.Core.IVFTexture EffectPic { get; set; }

	/// <summary>
	/// エフェクトの位置
	/// </summary>
	public LANNEZO.Core.VFPosition EffectPosition { get; set; }

	/// <summary>
	/// マスク情報
	/// </summary>
	public IList<TutorialMaskDto> MaskDtoList { get; set; }

	/// <summary>
	/// プロキシボタンの動作
	/// </summary>
	public System.Action OnClickAction { get; set; }

	/// <summary>
	/// プロキシボタンの位置
	/// </summary>
	public LANNEZO.Core.VFPosition ProxyButtonPosition { get; set; }

	/// <summary>
	/// プロキシボタンの横長さ
	/// </summary>
	public int ProxyButtonWidth { get; set; }

	/// <summary>
	/// プロキシボタンの縦長さ
	/// </summary>
	public int ProxyButtonHeight { get; set; }

	/// <summary>
	/// 演出開始判定
	/// </summary>
	public bool IsExecStarted{ get; set; }

	/// <summary>
	/// チュートリアルのステップ終了時に実施するメソッドを格納する
	/// </summary>
	public System.Action StepEndAction{ get; set; }

	/// <summary>
	/// チュートリアルのステップ終了時に、実際に実施されるメソッド
	/// </summary>
	public System.Action ExecuteAction { get; set; }



}
