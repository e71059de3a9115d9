/// <summary>
/// リザルト用ランク起動表示
/// </summary>
public class EventRankTexture {

    /// <summary>
    /// The rank popup uses PopupBaseSequel in the Sequel season and PopupBase otherwise.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture PopupBase = new DlTexture("bg_event_event_rank.png");
    public static readonly LANNEZO.Core.IVFTexture PopupBaseSequel = new DlTexture("bg_event_rank_sequel.png");
}
