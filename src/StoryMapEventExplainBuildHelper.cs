/*
 * Builds and shows the story map event explanation popup: a mask, an animated large background, a
 * body image fetched from the event info server, and a close button. The body starts with a local
 * placeholder texture; once its GameObject exists, a coroutine downloads the real image into the
 * same UITexture. A per-call isExist flag, cleared by the close button, drives IsDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapEventExplainBuildHelper
{
	#region Depth

	enum Depth
	{
		Mask,
		Background,
		Body,
        CloseButton,
	}

	#endregion

	#region Event

	private static Action<GameObject> _createCallback;

	#endregion

	#region Override

	/// <summary>
	/// Create this instance.
	/// </summary>
	public static void Create()
	{
        CreatePanel().Create();
	}
	
	#endregion
	
	#region Create Object
	
    private static IVFGameObjectBuilder CreatePanel()
	{
		// Captured per call, so each open instance has its own close state.
		var isExist = true;
		
		Action pDestroyAction = () => {isExist = false;};
		
        var pPanelBuilder = new VFPanelBuilder().Do(pBuilder =>
		{
            pBuilder.NameAndDepth = PanelDepth.CommonPopup;
            pBuilder.Children.Add(CreateMask());
            pBuilder.Children.Add(CreateBackground(pDestroyAction));
			pBuilder.IsDestroy += () => !isExist;
		});
		
		return pPanelBuilder;
	}

    private static VFGameObjectBuilder CreateMask()
	{
        return new VFGameObjectBuilder().Do(pBuilder =>
		{
            pBuilder.NameAndDepth = Depth.Mask;
            pBuilder.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
            pBuilder.LocalPosition = new VFPosition(0, 0, 0);
            pBuilder.Height = VFSettingManager.Config.BaseHeight + 100;
            pBuilder.Width = VFSettingManager.Config.BaseWidth + 100;
        });
	}

    private static VFGameObjectBuilder CreateBackground(Action close)
	{
        return new VFGameObjectBuilder().Do(pBuilder =>
		{
            pBuilder.NameAndDepth = Depth.Background;
            pBuilder.Sprite = PopUpAtlas.BgPopupLarge;
            pBuilder.LocalPosition = new VFPosition(0, 11, 0);
            pBuilder.Animation = new PopupAnimation();
            pBuilder.Children = new List<IVFGameObjectBuilder>
            {
                CreateBodyImage(close),
                CreateCloseButton(close)
            };
		});
	}

    private static VFGameObjectBuilder CreateBodyImage(Action close)
	{

        return new VFGameObjectBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = Depth.Body;
            // Placeholder texture shown before the download replaces it.
            pBuilder.Texture = new VFTexture("TransparencyBG.png");
            pBuilder.AddSetting += gameObject =>
            {
                // The URL is SrcServer.EventInfo followed by a slash and a fixed file name, so
                // EventInfo must not end with a slash or the path gets a double slash.
                var url = string.Format("{0}/bg_event_storymap_whats_event.png", SrcServer.EventInfo);
                var pTexture = gameObject.GetComponent<UITexture>();
                // The coroutine runs on the scene controller, not on this popup's object, so it is
                // not tied to the popup's lifetime.
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(url, pTexture));
            };
		});
	}

    private static VFButtonBuilder CreateCloseButton(Action action)
	{
        return new VFButtonBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = Depth.CloseButton;
            pBuilder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
            pBuilder.LocalPosition = new VFPosition(5, -352, 0);
            pBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
            pBuilder.SE = ResourceSE.SE_02;
            pBuilder.OnClick += action;
        });
	}

    #endregion
}
