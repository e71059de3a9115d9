/*
 * Builds the one-time my-page tutorial overlay. CreatePanelBuilder makes a panel holding a
 * transparent full-screen mask. When the panel is created, a coroutine waits 1.5 seconds and then
 * adds the textured mask with a message box, an OK button and a label. Pressing OK runs the close
 * action, which sets the flag that the panel's IsDestroy check returns, so the panel is removed.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtTwoMypageTutorial {
  private const int MessageBoxWidth = 315;
  private const int MessageBoxHeight = 215;
  private const int MessageBoxLocalX = 0;
  private const int MessageBoxLocalY = -200;

  private const int ButtonLocalX = 0;
  private const int ButtonLocalY = -70;
  private const int LabelLocalX = 0;
  private const int LabelLocalY = 25;
  private const int LabelWidth = 300;
  private const int LabelHeight = 150;
  private const int LabelSpacingY = 2;
  private const int LabelSize = 17;

  /// <summary>
  /// Depth enum whose members get the values 0 to 4 in declaration order.
  /// </summary>
  private enum Depth {
    Mask,
    Frame,
    MessageBox,
    Label,
    Button
  }

  public static IVFPanelBuilder CreatePanelBuilder() {
    // Shared by the close action and the IsDestroy check; it stays false until OK is pressed.
    bool isDestroy = false;
    var panel = new VFPanelBuilder((gameObject) => {
      VFSceneManager.SceneController.StartCoroutine(StartTutorial(gameObject, () => {
        isDestroy = true;
      }));
    });
    panel.NameAndDepth = PanelDepth.TutorialMask;
    panel.Children.Add(CreateTransparentMaskBuilder());
    panel.IsDestroy += () => {
      return isDestroy;
    };
    return panel;
  }

  private static IEnumerator StartTutorial(GameObject parent, Action close) {
    yield return new WaitForSeconds(1.5f);
    CreateMaskBuilder(close).Create(parent);
  }

  /// <summary>
  /// Sized from ScreenUtil's mask width and height with no texture, and present during the 1.5
  /// second wait before the textured mask appears.
  /// </summary>
  private static IVFGameObjectBuilder CreateTransparentMaskBuilder() {
    return new VFGameObjectBuilder() {
      NameAndDepth = Depth.Mask,
      Height = ScreenUtil.MaskHeight,
      Width = ScreenUtil.MaskWidth,
    };
  }

  private static IVFGameObjectBuilder CreateMaskBuilder(Action close) {
    return new VFGameObjectBuilder() {
      NameAndDepth = Depth.Mask,
      Texture = DoubtTwoMyPageTexture.DoubtTwoTutorialMask,
      Children = { CreateMessageBoxBuilder(close) }
    };
  }

  private static IVFGameObjectBuilder CreateFrameBuilder() {
    float timer = 0;
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = Depth.Frame;
    builder.Texture = DoubtTwoMyPageTexture.DoubtTwoTutorialFrame;
    // Alpha pulses as 0.5·sin(5t)+0.5, so it stays between 0 and 1 and repeats about every 1.26
    // seconds (2π/5); at t=0 it is 0.5.
    builder.UpdateAlpha += () => {
      timer += Time.deltaTime;
      return (float)(0.5f * Math.Sin(timer * 5) + 0.5f);
    };
    return builder;
  }

  private static IVFGameObjectBuilder CreateMessageBoxBuilder(Action close) {
    return new VFGameObjectBuilder() {
      NameAndDepth = Depth.MessageBox,
      Sprite = PopUpAtlas.BgTutorial,
      Height = MessageBoxHeight,
      Width = MessageBoxWidth,
      Position = new VFPosition(MessageBoxLocalX, MessageBoxLocalY),
      SpriteType=UIBasicSprite.Type.Sliced,
      Children = { CreateOkButtonBuilder(close), CreateLabelBuilder() }
    };
  }

  private static IVFGameObjectBuilder CreateOkButtonBuilder(Action close) {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.Button;
    builder.Sprite = PopUpAtlas.ButtonPopupOK;
    // The OK button only runs close, which makes IsDestroy return true and removes the whole
    // panel.
    builder.OnClick += close;
    builder.LocalPosition = new VFPosition(ButtonLocalX, ButtonLocalY, 0);
    return builder;
  }

  private static IVFGameObjectBuilder CreateLabelBuilder() {
    return new VFLabelBuilder() {
      NameAndDepth = Depth.Label,
      Message = Message.DoubtTwoMypageTutorial,
      LocalPosition = new VFPosition(LabelLocalX, LabelLocalY, 0),
      FontColor = Color.white,
      Width = LabelWidth,
      Height = LabelHeight,
      SpacingY = LabelSpacingY,
      FontSize = LabelSize,
    };
  }
}
