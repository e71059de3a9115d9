using UnityEngine;

/// <summary>
/// 指の情報DTO
/// </summary>
public class FingerDto
{
	public FingerDto ()
	{
	}

	/// <summary>
	/// ローカル座標
	/// </summary>
	public LANNEZO.Core.VFPosition LocalPosition {
		set;
		get;
	}

	/// <summary>
	/// depth
	/// </summary>
	public System.Enum NameAndDepth {
		// TutorialArrowBuildHelper overwrites this with its own arrow depth, so a value set by the
		// caller does not survive.
		set;
		get;
	}

	/// <summary>
	/// 方向
	/// </summary>
	public IFingerDirection Direction {
		set;
		get;
	}

	/// <summary>
	/// 注目マークを表示しない場合trueを設定する
	/// </summary>
	public bool IsHideAttention {
		set;
		get;
	}

	public System.Func<bool> IsDestroy {
		set;
		get;
	}
}
