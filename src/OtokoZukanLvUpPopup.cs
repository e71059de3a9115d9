/*
 * Passes its background file name and post-level-up count to a new OtokoZukanLvUpBuildHelper,
 * which builds the level-up popup.
 */
using System;



public class OtokoZukanLvUpPopup : IMyPagePopup
{
    public string BackgroundFileName { get; set; }

    public int AfterLvCount { get; set; }

    public void Create(Action afterClosePopup)
    {
        // ストーリーマップのLvUp時
        var helper = new OtokoZukanLvUpBuildHelper();
        helper.Create(BackgroundFileName, AfterLvCount, afterClosePopup);
    }
}
