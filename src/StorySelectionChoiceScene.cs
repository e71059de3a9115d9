/*
 * Builds the story's text-choice screen. The two DAO callbacks store the selection record and its
 * choice list in static fields. Create, run on each read of PanelList, builds the header and
 * footer, hands both stored values to StorySelectionChoiceBuildHelper, and places the builders it
 * returns in one panel. For the TD05 and TD07 registration steps it also opens the matching
 * tutorial popup.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class StorySelectionChoiceScene : AbstractVFScene
{
    #region Member

    /// <summary>
    /// 選択肢テキストリスト
    /// </summary>
    private static StorySelectionDto SelectionDto;

    /// <summary>
    /// ストーリー選択肢詳細テキストリスト
    /// </summary>
    private static IList<StorySelectionChoiceDto> ChoiceDtoList ;

    #endregion // Member
    
    /// <summary>
    /// 選択肢オブジェクトの表示順
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// 背景
        /// </summary>
        Background = 0,

        /// <summary>
        /// バストアップ
        /// </summary>
        BustUp,
    };

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StorySelectionChoiceScene()
    {
    }

    #region property

    /// <summary>
    /// ダオリストのプロパティ
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> daoList = new List<IVFDao>();

            // Both DAOs read the StorySelection resource; their callbacks must run before Create
            // uses the stored values.
            daoList.Add(new StorySelectionDao(ResourceSqlite.StorySelection, this.DaoCallback));
            daoList.Add(new StorySelectionChoiceDao(ResourceSqlite.StorySelection, this.DaoCallback2));

            return daoList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            // Season DoubtTwo gets its own track; every other season plays BGM07.
            if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo )
            {
                return ResourceBGM.D2BGM07;
            }
            return ResourceBGM.BGM07;
        }
    }

    /// <summary>
    /// パネルリストのプロパティ
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Create runs again on every read, rebuilding the header, footer and panel each time.
            return new List<IVFPanelBuilder>()
            {
                Create()
            };
        }
    }

    #endregion // property

    /// <summary>
    /// 画面を描く大元の機能
    /// </summary>
    public static IVFPanelBuilder Create()
    {
        // ヘッダー作成
        HeaderBuildHelper.CreateStoryHeaderPanel().Create();

        // フッター作成
        FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story
            , FooterBuildHelper.SelectionChoiceSceneState).Create();

        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.StorySelectionChoice;

        // The static fields are passed as they stand, with no check that the callbacks have run.
        var builderList = (new StorySelectionChoiceBuildHelper()).Create(SelectionDto, ChoiceDtoList);

        foreach (var builder in builderList)
        {
            panel.Children.Add(builder);
        }

        UStatusRegStep step = SessionManager.UserStatus.RegStep;

        // Any registration step other than these two builds the screen without a tutorial.
        switch (step)
        {
            case UStatusRegStep.TUTORIAL_TD05:
                StorySelectionTutorialHelper.Create();
                StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD05Popup1);
                break;
            case UStatusRegStep.TUTORIAL_TD07:
                StorySelectionTutorialHelper.Create();
                StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD07Popup1_1);
                break;
        }

        return panel;
    }

    /// <summary>
    /// ダオコールバック
    /// </summary>
    /// <param name="dto"></param>
    private void DaoCallback(StorySelectionDto dto)
    {
        SelectionDto = dto;
    }

    /// <summary>
    /// ダオコールバック
    /// </summary>
    /// <param name="dtoList"></param>
    private void DaoCallback2(IList<StorySelectionChoiceDto> dtoList)
    {
        ChoiceDtoList = dtoList;
    }
}
