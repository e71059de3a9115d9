/*
 * Shows the message after a comment is sent. Create puts the completion label and then the notice
 * label into a list and passes it to PopupBuildHelper.CreateCommonOKPopup. The OK button sprite,
 * null as the third argument and the common mask background go with it.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeCommentSendFinishPopUpBuildHelper
{
    private enum Depth
    {
        Background, // 背景
        Label,      // ラベル
    }

    /// <summary>
    /// ポップアップを生成する
    /// </summary>
    public static void Create()
    {
        var builderList = new List<IVFGameObjectBuilder>();

        builderList.Add(CreateCommentSendFinishlabelBuilder());
        builderList.Add(CreateCommentSendFinishNoticelabelBuilder());

        PopupBuildHelper.CreateCommonOKPopup(builderList, PopUpAtlas.ButtonPopupOK, null, PopUpAtlas.CommonMaskBackground);
    }

    /// <summary>
    /// 送信完了ラベル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateCommentSendFinishlabelBuilder()
    {
        // The title text sits at y 53 in SiteSettings.SiteColorMain at size 20, above the smaller
        // notice at y 2.
        return new VFLabelBuilder
        {
            Message = Message.CommentSendFinish,
            NameAndDepth = Depth.Label,
            Depth = 2,
            FontSize = 20,
            Width = 200,
            Height = 40,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(0, 53)
        };
    }

    /// <summary>
    /// 送信完了ノートラベル生成
    /// </summary>
    private static IVFGameObjectBuilder CreateCommentSendFinishNoticelabelBuilder()
    {
        // The notice is wider than the title, 250 against 200, with font size 15.
        return new VFLabelBuilder
        {
            Message    = Message.CommentSendFinishNotice,
            NameAndDepth = Depth.Label,
            Depth = 2,
            FontSize   = 15,
            Width      = 250,
            Height     = 30,
            LocalPosition = new VFPosition(0, 2)
        };
    }

}
