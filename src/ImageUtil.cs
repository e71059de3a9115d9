using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// URLの画像をUITextureに表示するユーティリティ(コルーチン)
/// </summary>
public static class ImageUtil
{
	/// <summary>
	/// 画像を読み込んでUITextureに設定する(サイズはそのまま)
	/// </summary>
	public static IEnumerator DrawWWWImage(this string imageUrl, UITexture texture)
	{
		using (WWW www = new WWW(imageUrl))
		{
			yield return www;
			// The object may be gone by the time the image arrives.
			if (texture != null && string.IsNullOrEmpty(www.error))
			{
				texture.mainTexture = www.texture;
			}
		}
	}

	/// <summary>
	/// 画像を読み込んでUITextureに設定し、大きさを合わせる
	/// <para>Without a height and width the image's own size is used. The callback runs once the
	/// image is set.</para>
	/// </summary>
	public static IEnumerator DrawWWWImageWithSize(this string imageUrl, UITexture texture, Action callback = null, int height = 0, int width = 0)
	{
		using (WWW www = new WWW(imageUrl))
		{
			yield return www;
			if (texture == null || !string.IsNullOrEmpty(www.error))
			{
				yield break;
			}
			var image = www.texture;
			texture.mainTexture = image;
			if (height > 0 && width > 0)
			{
				texture.SetDimensions(width, height);
			}
			else
			{
				texture.SetDimensions(image.width, image.height);
			}
			if (callback != null)
			{
				callback();
			}
		}
	}
}
