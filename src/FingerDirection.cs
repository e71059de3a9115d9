/*
 * Defines eight fixed directions for the tutorial arrow. Each is a private nested class
 * implementing IFingerDirection and is exposed as one shared static instance. Each direction gives
 * three values: one of four backward offsets, an arrow texture read from FingerTexture, and an
 * attention-image position. The three upper directions share one backward offset, the three lower
 * directions share another, and left and right each have their own. The backward offsets are
 * static fields, but every AttentionImagePosition read builds a new position.
 */
using UnityEngine;

/// <summary>
/// 指の向きとか方角とか撤退に向かう向き
/// </summary>
public class FingerDirection
{
	/// <summary>
	/// Each backward offset is 5 units along a single axis, with the sign opposite to the side in
	/// its name. The upper offset has y of -5 and the left offset has x of +5.
	/// </summary>
	private static readonly LANNEZO.Core.VFPosition UpperBackwardPosition = new LANNEZO.Core.VFPosition (0, -5, 0);
	private static readonly LANNEZO.Core.VFPosition LowerBackwardPosition = new LANNEZO.Core.VFPosition (0, 5, 0);
	private static readonly LANNEZO.Core.VFPosition LeftBackwardPosition = new LANNEZO.Core.VFPosition (5, 0, 0);
	private static readonly LANNEZO.Core.VFPosition RightBackwardPosition = new LANNEZO.Core.VFPosition (-5, 0, 0);

	/// <summary>
	/// The nested classes are private, so these eight fields are the only instances created in this
	/// class.
	/// </summary>
	public static readonly IFingerDirection TopLeft = new TopLeftDirection ();
	public static readonly IFingerDirection Top = new TopDirection ();
	public static readonly IFingerDirection TopRight = new TopRightDirection ();
	public static readonly IFingerDirection Left = new LeftDirection ();
	public static readonly IFingerDirection Right = new RightDirection ();
	public static readonly IFingerDirection BottomLeft = new BottomLeftDirection ();
	public static readonly IFingerDirection Bottom = new BottomDirection ();
	public static readonly IFingerDirection BottomRight = new BottomRightDirection ();

	/// <summary>
	/// 方向。左上
	/// </summary>
	private class TopLeftDirection : IFingerDirection
	{
		/// <summary>
		/// TopLeft, Top and TopRight all return UpperBackwardPosition, so editing that one field
		/// moves all three.
		/// </summary>
		public LANNEZO.Core.VFPosition BackwardPosition {
			get {
				return UpperBackwardPosition;
			}
		}

		public LANNEZO.Core.IVFTexture FingerImage {
			get {
				return FingerTexture.TopLeftFinger;
			}
		}

		public LANNEZO.Core.VFPosition AttentionImagePosition {
			// A new position is built on every read. The coordinates are fixed per direction and
			// are different for each of the eight.
			get{ return new LANNEZO.Core.VFPosition(-27, 69, 0); }
		}
	}

	/// <summary>
	/// 方向。真上
	/// </summary>
	private class TopDirection : IFingerDirection
	{
		public LANNEZO.Core.VFPosition BackwardPosition {
			get {
				return UpperBackwardPosition;
			}
		}

		public LANNEZO.Core.IVFTexture FingerImage {
			get {
				return FingerTexture.TopFinger;
			}
		}

		public LANNEZO.Core.VFPosition AttentionImagePosition {
			get{ return new LANNEZO.Core.VFPosition(-12, 74, 0); }
		}
	}

	/// <summary>
	/// 方向。右上
	/// </summary>
	private class TopRightDirection : IFingerDirection
	{
		public LANNEZO.Core.VFPosition BackwardPosition {
			get {
				return UpperBackwardPosition;
			}
		}

		public LANNEZO.Core.IVFTexture FingerImage {
			get {
				return FingerTexture.TopRightFinger;
			}
		}

		public LANNEZO.Core.VFPosition AttentionImagePosition {
			get{ return new LANNEZO.Core.VFPosition(22, 64, 0); }
		}
	}

	/// <summary>
	/// 方向。左
	/// </summary>
	private class LeftDirection : IFingerDirection
	{
		/// <summary>
		/// Left and right each return their own horizontal offset instead of sharing one within a
		/// group.
		/// </summary>
		public LANNEZO.Core.VFPosition BackwardPosition {
			get {
				return LeftBackwardPosition;
			}
		}

		public LANNEZO.Core.IVFTexture FingerImage {
			get {
				return FingerTexture.LeftFinger;
			}
		}

		public LANNEZO.Core.VFPosition AttentionImagePosition {
			get{ return new LANNEZO.Core.VFPosition(10, 60, 0); }
		}
	}

	/// <summary>
	/// 方向。右
	/// </summary>
	private class RightDirection : IFingerDirection
	{
		public LANNEZO.Core.VFPosition BackwardPosition {
			get {
				return RightBackwardPosition;
			}
		}

		public LANNEZO.Core.IVFTexture FingerImage {
			get {
				return FingerTexture.RightFinger;
			}
		}

		public LANNEZO.Core.VFPosition AttentionImagePosition {
			get{ return new LANNEZO.Core.VFPosition(-10, 55, 0); }
		}
	}

	/// <summary>
	/// 方向。左下
	/// </summary>
	private class BottomLeftDirection : IFingerDirection
	{
		/// <summary>
		/// The lower three directions share LowerBackwardPosition, which is the upper offset with y
		/// negated.
		/// </summary>
		public LANNEZO.Core.VFPosition BackwardPosition {
			get {
				return LowerBackwardPosition;
			}
		}

		public LANNEZO.Core.IVFTexture FingerImage {
			get {
				return FingerTexture.BottomLeftFinger;
			}
		}

		public LANNEZO.Core.VFPosition AttentionImagePosition {
			get{ return new LANNEZO.Core.VFPosition(-10, 75, 0); }
		}
	}

	/// <summary>
	/// 方向。下
	/// </summary>
	private class BottomDirection : IFingerDirection
	{
		public LANNEZO.Core.VFPosition BackwardPosition {
			get {
				return LowerBackwardPosition;
			}
		}

		public LANNEZO.Core.IVFTexture FingerImage {
			get {
				return FingerTexture.BottomFinger;
			}
		}

		public LANNEZO.Core.VFPosition AttentionImagePosition {
			get{ return new LANNEZO.Core.VFPosition(-12, 85, 0); }
		}
	}

	/// <summary>
	/// 方向。右下
	/// </summary>
	private class BottomRightDirection : IFingerDirection
	{
		public LANNEZO.Core.VFPosition BackwardPosition {
			get {
				return LowerBackwardPosition;
			}
		}

		public LANNEZO.Core.IVFTexture FingerImage {
			get {
				return FingerTexture.BottomRightFinger;
			}
		}

		public LANNEZO.Core.VFPosition AttentionImagePosition {
			get{ return new LANNEZO.Core.VFPosition(0, 70, 0); }
		}
	}
}
