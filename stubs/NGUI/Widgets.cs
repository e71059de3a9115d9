// Stand-in for NGUI: widgets (UIRect, UIWidget, sprites, textures, labels), atlases, fonts and text markup; they keep what is set, nothing is drawn.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>Nothing is anchored, so a new parent needs no work.</summary>
	public void ParentHasChanged() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	protected int mWidth = 100;
	protected int mHeight = 100;

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	public bool autoResizeBoxCollider;
	public AspectRatioSource keepAspectRatio;
	public Shader shader;
	/// <summary>Nothing is drawn, so no draw call is ever made.</summary>
	public UIDrawCall drawCall;

	public override float alpha { get { return color.a; } set { color.a = value; } }
	public virtual int width { get { return mWidth; } set { mWidth = value; } }
	public virtual int height { get { return mHeight; } set { mHeight = value; } }
	public float aspectRatio { get { return (float)width / height; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>Left, bottom, right and top of the widget around its pivot.</summary>
	public Vector4 drawingDimensions
	{
		get
		{
			int p = (int)pivot;
			float left = -(p % 3) * 0.5f * width, bottom = -(2 - p / 3) * 0.5f * height;
			return new Vector4(left, bottom, left + width, bottom + height);
		}
	}

	public void SetDimensions(int w, int h) { width = w; height = h; }
	public bool UpdateVisibility(bool visibleByAlpha, bool visibleByPanel) { return visibleByAlpha && visibleByPanel; }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	public enum AdvancedType { Invisible, Sliced, Tiled }

	public Type type;
	public FillDirection fillDirection;
	public float fillAmount = 1f;
	public AdvancedType centerType = AdvancedType.Sliced, leftType = AdvancedType.Sliced, rightType = AdvancedType.Sliced;
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;

	/// <summary>Takes the size of the sprite in the atlas.</summary>
	public void MakePixelPerfect()
	{
		UISpriteData data = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (data != null) SetDimensions(data.width, data.height);
	}
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Vector4 border;
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Effect { None, Shadow, Outline, Outline8 }

	public string text = "";
	public UIFont bitmapFont;
	public int fontSize = 16;
	public FontStyle fontStyle;
	public Overflow overflowMethod;
	public NGUIText.Alignment alignment;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public int spacingX, spacingY, maxLineCount;
	public bool applyGradient;
	public Color gradientTop = Color.white, gradientBottom = Color.white;

	/// <summary>ResizeFreely takes its size from the text, ResizeHeight its height; the others keep the size set.</summary>
	public override int width
	{
		get { return overflowMethod == Overflow.ResizeFreely ? (int)NGUIText.PrintedSize(this, 0).x : mWidth; }
		set { mWidth = value; }
	}

	public override int height
	{
		get
		{
			if (overflowMethod == Overflow.ResizeFreely) return (int)NGUIText.PrintedSize(this, 0).y;
			return overflowMethod == Overflow.ResizeHeight ? (int)NGUIText.PrintedSize(this, mWidth).y : mHeight;
		}
		set { mHeight = value; }
	}
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	static readonly Regex symbol = new Regex(@"\[(?:[0-9A-Fa-f]{6}|[0-9A-Fa-f]{8}|-|/?[bisu]|/?sub|/?sup|/?url(?:=[^\]]*)?|/?c)\]");

	/// <summary>The text without markup such as [b], [/b], [RRGGBB] and [-].</summary>
	public static string StripSymbols(string text)
	{
		return text == null ? null : symbol.Replace(text, "");
	}

	/// <summary>
	/// Size of the label's text with a plain per-character width: half the font size for ASCII,
	/// the full size otherwise; lines wrap at maxWidth when it is above 0.
	/// </summary>
	public static Vector2 PrintedSize(UILabel label, int maxWidth)
	{
		var lines = new List<float>();
		foreach (string line in (StripSymbols(label.text) ?? "").Split('\n'))
		{
			float w = 0f;
			foreach (char c in line)
			{
				float cw = (c < 128 ? 0.5f : 1f) * label.fontSize;
				if (maxWidth > 0 && w > 0f && w + cw > maxWidth) { lines.Add(w - label.spacingX); w = 0f; }
				w += cw + label.spacingX;
			}
			lines.Add(w > 0f ? w - label.spacingX : 0f);
		}
		if (label.maxLineCount > 0 && lines.Count > label.maxLineCount) lines.RemoveRange(label.maxLineCount, lines.Count - label.maxLineCount);
		float max = 0f;
		foreach (float w in lines) max = Mathf.Max(max, w);
		return new Vector2(max, lines.Count * label.fontSize + (lines.Count - 1) * label.spacingY);
	}
}

public class UISpriteData
{
	public string name;
	public int width, height;
}

public class UIAtlas : MonoBehaviour
{
	/// <summary>Sprites the atlas holds; the atlas file is not present, so a name not listed is added with a placeholder size.</summary>
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		UISpriteData data = spriteList.Find(s => s.name == name);
		if (data == null) spriteList.Add(data = new UISpriteData { name = name, width = 100, height = 100 });
		return data;
	}
}

public class UIFont : MonoBehaviour { }

/// <summary>Plays the atlas sprites whose names start with namePrefix; the stand-in only keeps whether it plays.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	public int framesPerSecond = 30;
	public bool loop = true;
	protected bool mActive = true;

	public bool isPlaying { get { return mActive; } }
	public void Play() { mActive = true; }
	public void Pause() { mActive = false; }
}

/// <summary>UISpriteAnimation with a frame count per sprite.</summary>
public class UISpriteAnimationEx : UISpriteAnimation
{
	public int[] _frames;
}
