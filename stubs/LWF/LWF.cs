// Stand-in for the LWF Flash-animation player: nothing is drawn; a loaded movie plays a fixed number of frames at 30 fps by frame time and then counts as played through.
using System;
using UnityEngine;

namespace LWF
{
	public class LWF
	{
		public const float FrameRate = 30f;

		public float width;
		public float height;
		public Movie rootMovie = new Movie();
		// Frames executed since the load.
		public int execCount;
	}

	public class Movie
	{
		// One second of animation.
		public int totalFrames = 30;
	}

	public class Renderer
	{
	}

	public class TextRenderer : Renderer
	{
	}

	public class Bitmap
	{
	}

	public class BitmapEx
	{
	}

	public class Text
	{
	}

	public class Particle
	{
	}
}

namespace LWF.CombinedMeshRenderer
{
	public class CombinedMeshBuffer
	{
	}
}

public class LWFObject : MonoBehaviour
{
	public LWF.LWF lwf;

	private float PlayTime;

	// The file, textures and fonts are not read: there is nothing to draw.
	public bool Load(string path, string texturePrefix, string fontPrefix, float zOffset, float zRate, int renderQueueOffset,
		object camera, object cameraObject, bool autoUpdate, bool useAdditionalColor, object option1, object option2, object option3,
		Func<string, byte[]> lwfDataLoader, Func<string, Texture2D> textureLoader, Action<Texture2D> textureUnloader)
	{
		lwf = new LWF.LWF();
		PlayTime = 0f;
		return true;
	}

	public virtual void Update()
	{
		if (lwf == null)
		{
			return;
		}
		PlayTime += Time.deltaTime;
		lwf.execCount = (int)(PlayTime * LWF.LWF.FrameRate);
	}
}
