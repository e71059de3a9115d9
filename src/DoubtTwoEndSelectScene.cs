/*
 * Builds the ending selection screen from data that the DAO returns through a callback. A
 * background panel holds the background, the title image and the explanation image. A control
 * panel holds one row per entry in Dto.EndList. Each row has a button, the ending's name image
 * and, for cleared endings, a badge. A released ending's button opens a confirmation popup that
 * starts the ending's story, while an unreleased one stays disabled.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;


/// <summary>
/// EndSelectのシーン
/// </summary>
public class DoubtTwoEndSelectScene : AbstractVFScene
{
    /// <summary>
    /// Ordinals follow declaration order, from Background 0 to Clear 6, and are passed as
    /// NameAndDepth.
    /// </summary>
    private enum Depth
    {
        Background,
        TopImage,
        Parent,
        Explain,//子
        EndExplain,//子
        Button,
        Clear,
    }
    
    /// <summary>
    /// Set only by the callback handed to the DAO. An empty answer leaves it null, and PanelList then
    /// builds only the background, without the title, the explanation and the ending rows.
    /// </summary>
    private EndSelectDto Dto;

    protected override IVFDao Dao
    {
        get
        {
            // Each read of Dao makes a new DAO, and its callback writes into this scene's Dto
            // field.
            return new DoubtTwoEndSelectDao(dto => Dto = dto);//dtoを定義する関数を渡す
        }
    }

    /// <summary>
    /// 表示する画像
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>()
            {
                CreateBackgroundPanelBuilder(),
                CreateObjectPanelBuilder(),
            };
        }
    }

    /// <summary>
    /// BGMを変更
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.D2BGM01;
        }
    }

    /// <summary>
    /// 背景画像
    /// </summary>
    /// <returns></returns>
    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        // The explanation image is a child of the panel, but the title image is nested inside the
        // background object.
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Background,
            Children =
            {
                CreateBackgroundBuilder(),
                Dto == null ? null : CreateExplainImageBuilder(),
            }
        };
    }
    /// <summary>
    /// イラストが見えるかどうかに関与する子以外の親
    /// </summary>
    /// <returns></returns>
    private IVFPanelBuilder CreateObjectPanelBuilder()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Control,
        };
        if (Dto == null)
        {
            return panelBuilder;
        }

        // Rows follow the order of EndList, and each index sets the row's vertical position.
        for (int i = 0; i < Dto.EndList.Count; i++)
        {
            panelBuilder.Children.Add(CreateParentObjectBuilder(i, Dto.EndList[i]));
        }

        return panelBuilder;
    }
    /// <summary>
    /// 背景のダイヤルとバルーン
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = AchievementTexture.Background,
            Children =
            {
                Dto == null ? null : CreateTopImageuilder(),
            }
        };
    }
    /// <summary>
    /// 強気の方の大きな文字「推察通りだ」の部分
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateTopImageuilder()
    {
        // The title image sits at y 358, above the explanation at y 226.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.TopImage,
            Texture = Dto.TopImage,
            Position = new VFPosition(0, 358f, 0),
        };
    }
    /// <summary>
    /// 選択させる文を表示
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateExplainImageBuilder()
    {
        // The x position of 2 slightly offsets the explanation, which is drawn at the Explain
        // depth, above TopImage.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Explain,
            Texture = Dto.ExplainImage,
            Position = new VFPosition(2, 226f, 0)
        };
    }

    /// <summary>
    /// ボタンや特典バナーそれぞれが見えるかどうかに関与する親
    /// </summary>
    /// <param name="indexNum"></param>
    /// <param name="endDto"></param>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateParentObjectBuilder(int indexNum, EndDto endDto)
    {
        // Rows start at y 120 and each one sits 132 lower: index 0 is 120, 1 is -12, 2 is -144.
        const float StartY = 120;  // 開始位置
        const float SubY = 132;  // 間隔

        VFGameObjectBuilder builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Parent,
            Position = new VFPosition(1, StartY - SubY * indexNum, 0),
        };

        // The button and name image are added first, and the badge only for cleared endings.
        builder.Children.Add(CreateButtonBuilder(endDto));
        builder.Children.Add(CreateEndExplainBuilder(endDto.EndExplainImage));

        if (endDto.IsClear)//ハートマークのエンド
        {
            builder.Children.Add(CreateClearBuilder());
        }
        return builder;
    }
    /// <summary>
    /// ボタン
    /// </summary>
    /// <param name="endDto"></param>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateButtonBuilder(EndDto endDto)
    {
        VFButtonBuilder builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            Texture = endDto.ButtonImage,
            SE = ResourceSE.SE_01,
        };

        // Only released endings get a click handler; others are disabled.
        if (endDto.IsRelease)
        {//解放済みのエンド
            builder.OnClick += () =>
            {

                // The ending's name is put into the message format string before the popup is
                // shown.
                IVFMessage message = new VFMessage(string.Format(Message.DoubtTwoEndSelect.Message, endDto.EndName));
                // The story starts only from the popup's callback, with the ending's StoryId.
                EndSelectPopupBuildHelper.Create(message, () => StoryManager.SelectStoryStart(endDto.StoryId));
            };
        }
        else
        {//未解放のエンド
            // The delegate always returns false, so an unreleased ending's button stays disabled.
            builder.IsEnabled += () => false;
        }

        // Every button, enabled or not, gets the scale-up-on-press effect.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }
    /// <summary>
    /// エンドの名称
    /// </summary>
    /// <param name="endExplainImage"></param>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateEndExplainBuilder(IVFTexture endExplainImage)
    {
        // The position is relative to the row, placing the name 55 units below the row's centre.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.EndExplain,
            Texture = endExplainImage,
            LocalPosition = new VFPosition(x: -1, y: -55, z: 0f),
        };
    }
    /// <summary>
    /// 推理10に解放条件があるのでその実績獲得
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateClearBuilder()
    {
        // The badge is placed at x 146, y 24 from the row's centre, using the shared DoubtTwoClear
        // texture.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Clear,
            Texture = AchievementTexture.DoubtTwoClear,
            LocalPosition = new VFPosition(x: 146, y: 24, z: 0f),
        };
    }
}
