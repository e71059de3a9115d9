/*
 * LWF player component that ties playback to NGUI ordering and lifetime. At Start it gathers every
 * loaded Material whose name contains Path. Each frame it runs the LWF update, then copies the
 * dummy sprite's draw-call render queue onto those materials whenever that queue changes. When
 * playback does not repeat and the root movie has run all its frames, it destroys its object and
 * invokes Callback. Exceptions from Start and Update go to the configured error handler.
 */
using UnityEngine;
using LANNEZO.Core;
using System;
using System.Collections.Generic;

namespace LANNEZO.Lwf
{
  public class VFLwfController : LWFObject
  {
    public string Path{ get; set; }

    /// <summary>
    /// dummy用UISpriteを指定する
    /// </summary>
    /// <value>The sprite.</value>
    public UISprite DummySprite{ get; set; }

    public bool IsRepeat{ get; set; }

    public Action Callback{ get; set; }

    private bool IsFinish
    {
      get
      {
        // Before the root movie exists, playback is treated as not finished.
        if (lwf.rootMovie == null)
        {
          return false;
        }
        return lwf.execCount >= lwf.rootMovie.totalFrames;
      }
    }

    /// <summary>
    /// Last render queue applied. It starts at 0, so the first sync happens once the draw call
    /// reports a different queue.
    /// </summary>
    private int RenderQueue;

    private List<Material> MaterialList = new List<Material>();

    void Start()
    {
      try
      {
        OnStart();
      }
      catch (Exception error)
      {
        VFSettingManager.Delegate.HandleError(error);
      }
    }

    public override void Update()
    {
      try
      {
        base.Update();
        OnUpdate();
      }
      catch (Exception error)
      {
        VFSettingManager.Delegate.HandleError(error);
      }
    }

    private void OnStart()
    {
      // Scans only materials loaded at Start time, so materials created later are not synced.
      var materialArray = UnityEngine.Object.FindObjectsOfType(typeof(Material)) as Material[];
      foreach (Material material in materialArray)
      {
        if (material.name.Contains(Path))
        {
          MaterialList.Add(material);
        }
      }
    }

    private void OnUpdate()
    {
      UpdateRenderQueue();

      // Unity defers Destroy to the end of the frame, so Callback still runs after it in this
      // frame.
      if (!IsRepeat && IsFinish)
      {
        UnityEngine.Object.Destroy(gameObject);
        if (Callback != null)
        {
          Callback();
        }
      }
    }

    private void UpdateRenderQueue()
    {
      // Until NGUI has assigned the dummy sprite a draw call there is no queue to copy.
      if (DummySprite == null || DummySprite.drawCall == null)
      {
        return;
      }
      int renderQueue = DummySprite.drawCall.renderQueue;
      if (renderQueue == RenderQueue)
      {
        return;
      }
      RenderQueue = renderQueue;
      foreach (Material material in MaterialList)
      {
        material.renderQueue = RenderQueue;
      }
    }
  }
}
