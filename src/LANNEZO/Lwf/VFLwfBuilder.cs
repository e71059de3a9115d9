/*
 * Panel builder that turns an IVFResourceLwf into a playing LWF. When the panel is built,
 * LwfSetting attaches a VFLwfController and loads the animation. It loads either from downloaded
 * bytes and textures or from its path. It then adds a dummy sprite child that the controller uses
 * to keep the LWF's render queue in line with NGUI's draw order. Last, it shifts the builder's
 * positions by half the loaded LWF's size.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

namespace LANNEZO.Lwf
{
  /// <summary>
  /// LWF生成ビルダークラス
  /// </summary>
  public class VFLwfBuilder : VFPanelBuilder
  {
    private enum ObjectName
    {
      LwfDummy,
    }

    public VFLwfBuilder(Action<GameObject> callback = null)
      : base(callback)
    {
      // Runs as part of the panel build, after the base builder has created the game object.
      BuilderSetting += LwfSetting;
    }

    public IVFResourceLwf Lwf{ get; set; }

    /// <summary>
    /// trueの場合、LWFを繰り返し再生する 指定しなかった場合はfalse
    /// </summary>
    /// <value><c>true</c> if this instance is repeat; otherwise, <c>false</c>.</value>
    public bool IsRepeat{ get; set; }

    /// <summary>
    /// LWF再生終了後のコールバック 指定しなかった場合はnull
    /// </summary>
    public Action Callback{ get; set; }

    private void LwfSetting(GameObject gameObject)
    {
      // With no LWF set, the freshly built panel is destroyed instead of being left empty.
      if (Lwf == null)
      {
        UnityEngine.Object.Destroy(gameObject);
        return;
      }
      VFLwfController lwfController = gameObject.AddComponent<VFLwfController>();
      lwfController.Path = Lwf.Path;
      lwfController.IsRepeat = IsRepeat;
      lwfController.Callback = Callback;

      // Downloaded LWFs are not loaded by path, so loaders are passed in: one returns the
      // downloaded bytes and one builds each texture from the requested name.
      if (Lwf.IsDownload)
      {
        lwfController.Load(Lwf.Path, null, string.Empty, 0f, 0.0001f, 0, null, null, true, false, null, null, null,
          delegate(string name)
          {
            return Lwf.Bytes;
          },
          delegate(string name)
          {
            // A requested texture name is reduced to its file name, the resource's extension
            // (".png" for VFResourceLwf) is appended, and the file is loaded from TextureDir.
            return new VFTexture(VFStringUtil.GetFileName(name) + Lwf.TextureExtention, Lwf.TextureDir).GetTexture();
          }, 
          delegate(Texture2D name) {});
      }
      else
      {
        lwfController.Load(Lwf.Path, null, string.Empty, 0f, 0.0001f, 0, null, null, true, false,  null, null, null, null, null, null);
      }

      // Read after Load because the lwf instance and its size exist only once loading has run.
      var width = lwfController.lwf.width;
      var height = lwfController.lwf.height;

      // The dummy sprite's NGUI draw call supplies the render queue that VFLwfController copies
      // onto the LWF materials.
      CreateDummyBuilder().Create(gameObject,
        delegate(GameObject dummyObject)
        {
          var dummySprite = dummyObject.GetComponent<UISprite>();
          lwfController.DummySprite = dummySprite;
        }
      );

      // Moves the position left by half the width and up by half the height. For example, width
      // 200 and height 100 give X − 100 and Y + 50.
      if (LocalPosition != null)
      {
        LocalPosition.CalcPosition(height, width);
        LocalPosition.X -= width / 2;
        LocalPosition.Y += height / 2;
      }

      if (Position != null)
      {
        Position.CalcPosition(height, width);
        Position.X -= width / 2;
        Position.Y += height / 2;
      }
    }

    private IVFGameObjectBuilder CreateDummyBuilder()
    {
      // Places the dummy one base width left of the scaled left edge and one base height above the
      // scaled top.
      return new VFGameObjectBuilder()
      {
        NameAndDepth = ObjectName.LwfDummy,
        Sprite = LwfAtlas.Dummy,
        Position = new VFPosition(
          x: VFSettingManager.Config.Scale.Left - VFSettingManager.Config.BaseWidth,
          y: VFSettingManager.Config.Scale.Top + VFSettingManager.Config.BaseHeight,
          z: 0.0f
        )
      };
    }
  }
}
