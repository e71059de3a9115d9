/*
 * Gathers the downloadable image assets of each investigation scene into static holder classes,
 * one class per room, so scene code can refer to a texture by field instead of by file name. Every
 * field is a static readonly IVFTexture built as a DlTexture from a fixed .png name. Each is
 * created once during its class's static initialization, and every reader shares it; the reference
 * can't be reassigned afterwards. No code in these classes chooses between textures; they only
 * pair field names with asset names. Each asset name starts with story_seek, then an episode or
 * prologue tag and usually a scene segment.
 */
using LANNEZO.Core;

/// <summary>
/// Episode 4 office scene. Field names don't always match their asset names: BackGround maps to
/// bg_office, OverHeadDesk to desk_top and NearSideDesk to desk_front. When tracing an asset,
/// search by the string.
/// </summary>
public class StorySeekShigaOfficeTexture
{
    public static readonly IVFTexture BackGround = new DlTexture("story_seek_episode4_shiga_office_bg_office.png");
    /// <summary>
    /// The asset name is spelled mah-jong_seet, with a hyphen; the texture is found under that
    /// exact spelling, not under the field's own name.
    /// </summary>
    public static readonly IVFTexture MahjongSheet = new DlTexture("story_seek_episode4_shiga_office_mah-jong_seet.png");
    public static readonly IVFTexture OverHeadDesk = new DlTexture("story_seek_episode4_shiga_office_desk_top.png");
    public static readonly IVFTexture Tissues = new DlTexture("story_seek_episode4_shiga_office_tissues.png");
    public static readonly IVFTexture Binder = new DlTexture("story_seek_episode4_shiga_office_binder.png");
    public static readonly IVFTexture Telephone = new DlTexture("story_seek_episode4_shiga_office_telephone.png");
    public static readonly IVFTexture Calendar = new DlTexture("story_seek_episode4_shiga_office_calendar.png");
    public static readonly IVFTexture NearSideDesk = new DlTexture("story_seek_episode4_shiga_office_desk_front.png");
    public static readonly IVFTexture Chair = new DlTexture("story_seek_episode4_shiga_office_chair.png");
    public static readonly IVFTexture PromissoryNote = new DlTexture("story_seek_episode4_shiga_office_promissory_note.png");
}

/// <summary>
/// Episode 9 room listed as a living background with its items, then a kitchen background with its
/// items. The order is the only link; nothing in the code ties an item to a background.
/// </summary>
public class StorySeekYuikawaRoomTexture
{
    public static readonly IVFTexture BgLiving = new DlTexture("story_seek_episode9_yuikawa_room_bg_living.png");
    public static readonly IVFTexture Tv = new DlTexture("story_seek_episode9_yuikawa_room_tv.png");
    public static readonly IVFTexture Curtain = new DlTexture("story_seek_episode9_yuikawa_room_curtain.png");
    public static readonly IVFTexture Sofa = new DlTexture("story_seek_episode9_yuikawa_room_sofa.png");
    public static readonly IVFTexture Calendar = new DlTexture("story_seek_episode9_yuikawa_room_calendar.png");
    public static readonly IVFTexture Magazine = new DlTexture("story_seek_episode9_yuikawa_room_magazine.png");
    /// <summary>
    /// The field spells Kitchin while its asset name spells kitchen; PanAndKettle likewise maps to
    /// pan_kettle.
    /// </summary>
    public static readonly IVFTexture BgKitchin = new DlTexture("story_seek_episode9_yuikawa_room_bg_kitchen.png");
    public static readonly IVFTexture Bottle = new DlTexture("story_seek_episode9_yuikawa_room_bottle.png");
    public static readonly IVFTexture EspressoMachine = new DlTexture("story_seek_episode9_yuikawa_room_espresso_machine.png");
    public static readonly IVFTexture Dustbox = new DlTexture("story_seek_episode9_yuikawa_room_dustbox.png");
    public static readonly IVFTexture PanAndKettle = new DlTexture("story_seek_episode9_yuikawa_room_pan_kettle.png");
}

/// <summary>
/// Episode 3 living room, shown as a left and a right background, each followed by items. It shares
/// the episode3 tag with StorySeekOtakuRoomTexture, but its asset names carry an extra otaku_living
/// segment. Because of that, Window and Door, which appear in both classes, point to different
/// files.
/// </summary>
public class StorySeekOtakuLivingTexture
{
    public static readonly IVFTexture BgLivingLeft = new DlTexture("story_seek_episode3_otaku_living_bg_living_left.png");
    public static readonly IVFTexture Bookshelf = new DlTexture("story_seek_episode3_otaku_living_bookshelf.png");
    public static readonly IVFTexture Handkerchief = new DlTexture("story_seek_episode3_otaku_living_handkerchief.png");
    public static readonly IVFTexture Rug = new DlTexture("story_seek_episode3_otaku_living_rug.png");
    public static readonly IVFTexture Tv = new DlTexture("story_seek_episode3_otaku_living_tv.png");
    public static readonly IVFTexture Window = new DlTexture("story_seek_episode3_otaku_living_window.png");
    public static readonly IVFTexture BgLivingRight = new DlTexture("story_seek_episode3_otaku_living_bg_living_right.png");
    public static readonly IVFTexture Desk = new DlTexture("story_seek_episode3_otaku_living_desk.png");
    public static readonly IVFTexture Door = new DlTexture("story_seek_episode3_otaku_living_door.png");
    public static readonly IVFTexture IdlePoster = new DlTexture("story_seek_episode3_otaku_living_idle_poster.png");
}

/// <summary>
/// Episode 2 office with two sides, BgKashiLeft and BgKashiRight, each followed by its items after
/// a blank line. The class says Office, but every asset name uses kashi_room.
/// </summary>
public class StorySeekKashiOfficeTexture
{
    public static readonly IVFTexture BgKashiLeft = new DlTexture("story_seek_episode2_kashi_room_bg_office_left.png");
    public static readonly IVFTexture Dustbox = new DlTexture("story_seek_episode2_kashi_room_dustbox.png");
    /// <summary>
    /// Hole1 to Hole4 are four separate images numbered in both field and asset name. Nothing here
    /// builds names from a number, so adding a fifth needs its own field.
    /// </summary>
    public static readonly IVFTexture Hole1 = new DlTexture("story_seek_episode2_kashi_room_hole_1.png");
    public static readonly IVFTexture Hole2 = new DlTexture("story_seek_episode2_kashi_room_hole_2.png");
    public static readonly IVFTexture Hole3 = new DlTexture("story_seek_episode2_kashi_room_hole_3.png");
    public static readonly IVFTexture Hole4 = new DlTexture("story_seek_episode2_kashi_room_hole_4.png");
    public static readonly IVFTexture Poster = new DlTexture("story_seek_episode2_kashi_room_poster.png");
    public static readonly IVFTexture Whiteboard = new DlTexture("story_seek_episode2_kashi_room_whiteboard.png");

    public static readonly IVFTexture BgKashiRight = new DlTexture("story_seek_episode2_kashi_room_bg_office_right.png");
    public static readonly IVFTexture Book = new DlTexture("story_seek_episode2_kashi_room_book.png");
    public static readonly IVFTexture Design = new DlTexture("story_seek_episode2_kashi_room_design.png");
    public static readonly IVFTexture Magazine = new DlTexture("story_seek_episode2_kashi_room_magazine.png");
    /// <summary>
    /// The asset name keeps uppercase PC while other classes use lowercase pc. Where file lookup is
    /// case-sensitive, changing the case breaks the match.
    /// </summary>
    public static readonly IVFTexture Pc = new DlTexture("story_seek_episode2_kashi_room_PC.png");
    public static readonly IVFTexture Reciept = new DlTexture("story_seek_episode2_kashi_room_reciept.png");
}

/// <summary>
/// Episode 3 room across five views: backgrounds BgOtaku1 to BgOtaku4 and BgOtakuFloor, separated
/// by blank lines. These asset names have no scene segment after episode3, only the item name.
/// </summary>
public class StorySeekOtakuRoomTexture
{
    public static readonly IVFTexture BgOtaku1 = new DlTexture("story_seek_episode3_bg_otaku_1.png");
    public static readonly IVFTexture Dustbox = new DlTexture("story_seek_episode3_dustbox.png");
    public static readonly IVFTexture Figure = new DlTexture("story_seek_episode3_figure.png");
    public static readonly IVFTexture Memo = new DlTexture("story_seek_episode3_memo.png");
    public static readonly IVFTexture Pc = new DlTexture("story_seek_episode3_pc.png");
    public static readonly IVFTexture PosterFront = new DlTexture("story_seek_episode3_front_poster.png");
    public static readonly IVFTexture Window = new DlTexture("story_seek_episode3_window.png");

    public static readonly IVFTexture BgOtaku2 = new DlTexture("story_seek_episode3_bg_otaku_2.png");
    public static readonly IVFTexture PosterRight = new DlTexture("story_seek_episode3_right_poster.png");
    public static readonly IVFTexture Pamphlet = new DlTexture("story_seek_episode3_pamphlet.png");

    /// <summary>
    /// Bed and Panel form a group without a background field of their own; by order they follow the
    /// BgOtaku2 group.
    /// </summary>
    public static readonly IVFTexture Bed = new DlTexture("story_seek_episode3_bed.png");
    public static readonly IVFTexture Panel = new DlTexture("story_seek_episode3_panel.png");

    public static readonly IVFTexture BgOtaku3 = new DlTexture("story_seek_episode3_bg_otaku_3.png");
    public static readonly IVFTexture Door = new DlTexture("story_seek_episode3_door.png");
    public static readonly IVFTexture Floor = new DlTexture("story_seek_episode3_floor.png");
    /// <summary>
    /// CuffsButtonBack maps to back_button and CuffsButtonForward maps to forward_button; the field
    /// words and asset words are in opposite order.
    /// </summary>
    public static readonly IVFTexture CuffsButtonBack = new DlTexture("story_seek_episode3_back_button.png");

    public static readonly IVFTexture BgOtaku4 = new DlTexture("story_seek_episode3_bg_otaku_4.png");
    public static readonly IVFTexture IdleCostume = new DlTexture("story_seek_episode3_idle_costume.png");
    /// <summary>
    /// Two textures for one wardrobe, closed and open; choosing between them is left to the code
    /// that reads this class.
    /// </summary>
    public static readonly IVFTexture WardrobeClose = new DlTexture("story_seek_episode3_wardrobe_close.png");
    public static readonly IVFTexture WardrobeOpen = new DlTexture("story_seek_episode3_wardrobe_open.png");

    public static readonly IVFTexture BgOtakuFloor = new DlTexture("story_seek_episode3_bg_otaku_floor.png");
    public static readonly IVFTexture CuffsButtonForward = new DlTexture("story_seek_episode3_forward_button.png");
    public static readonly IVFTexture Slippers = new DlTexture("story_seek_episode3_slippers.png");
}

/// <summary>
/// Episode 8 room with a single background and six items.
/// </summary>
public class StorySeekKuronoRoomTexture
{
    public static readonly IVFTexture Background = new DlTexture("story_seek_episode8_kurono_room_bg_room.png");
    public static readonly IVFTexture Photo = new DlTexture("story_seek_episode8_kurono_room_photo.png");
    public static readonly IVFTexture MyGraduation = new DlTexture("story_seek_episode8_kurono_room_my_graduation.png");
    public static readonly IVFTexture Sofa = new DlTexture("story_seek_episode8_kurono_room_sofa.png");
    public static readonly IVFTexture Sundries = new DlTexture("story_seek_episode8_kurono_room_sundries.png");
    public static readonly IVFTexture PotPlant = new DlTexture("story_seek_episode8_kurono_room_pot_plant.png");
    public static readonly IVFTexture DocumentBox = new DlTexture("story_seek_episode8_kurono_room_document_box.png");
}

/// <summary>
/// Episode 7 living room with one background and three items.
/// </summary>
public class StorySeekShigaRoomLivingTexture
{
    public static readonly IVFTexture Background = new DlTexture("story_seek_episode7_shiga_living_bg_living.png");
    public static readonly IVFTexture Tv = new DlTexture("story_seek_episode7_shiga_living_tv.png");
    public static readonly IVFTexture Battery = new DlTexture("story_seek_episode7_shiga_living_battery.png");
    public static readonly IVFTexture TabletPc = new DlTexture("story_seek_episode7_shiga_living_tablet_pc.png");
}

/// <summary>
/// Shares the ShigaRoom class prefix with the living room class, yet its asset names carry episode9
/// rather than episode7. The episode is set by each string, not by the class name.
/// </summary>
public class StorySeekShigaRoomStoreroomTexture
{
    public static readonly IVFTexture Background = new DlTexture("story_seek_episode9_shiga_storeroom_bg_storeroom.png");
    public static readonly IVFTexture CurtainBox = new DlTexture("story_seek_episode9_shiga_storeroom_curtain_box.png");
    public static readonly IVFTexture Iron = new DlTexture("story_seek_episode9_shiga_storeroom_iron.png");
    public static readonly IVFTexture Window = new DlTexture("story_seek_episode9_shiga_storeroom_window.png");
}

/// <summary>
/// Also tagged episode9, with a shiga_kitchen segment; one background and five items.
/// </summary>
public class StorySeekShigaRoomKitchenTexture
{
    public static readonly IVFTexture Background = new DlTexture("story_seek_episode9_shiga_kitchen_bg_kitchen.png");
    public static readonly IVFTexture Box = new DlTexture("story_seek_episode9_shiga_kitchen_box.png");
    public static readonly IVFTexture Memo = new DlTexture("story_seek_episode9_shiga_kitchen_memo.png");
    public static readonly IVFTexture Vegetables = new DlTexture("story_seek_episode9_shiga_kitchen_vegetables.png");
    public static readonly IVFTexture Sink = new DlTexture("story_seek_episode9_shiga_kitchen_sink.png");
    public static readonly IVFTexture Wine = new DlTexture("story_seek_episode9_shiga_kitchen_wine.png");
}
/// <summary>
/// Prologue scene. The class says DressRoom, while the background asset is bg_bathroom_all and
/// every name uses shizuo_room.
/// </summary>
public class StorySeekShizuoDressRoomTexture
{
    public static readonly IVFTexture Background = new DlTexture("story_seek_prologue_shizuo_room_bg_bathroom_all.png");
    /// <summary>
    /// Fields are prefixed Parts, PartsEvidence or EvidenceBagDetail, but the asset names carry
    /// none of these prefixes; PartsEvidenceBag maps to bostonbag.
    /// </summary>
    public static readonly IVFTexture PartsEvidenceBag = new DlTexture("story_seek_prologue_shizuo_room_bostonbag.png");
    public static readonly IVFTexture PartsEvidenceShirt = new DlTexture("story_seek_prologue_shizuo_room_shirt.png");
    public static readonly IVFTexture PartsTowel = new DlTexture("story_seek_prologue_shizuo_room_towel.png");
    public static readonly IVFTexture PartsBathRoomDoor = new DlTexture("story_seek_prologue_shizuo_room_door.png");
    /// <summary>
    /// EvidenceBagDetailBottom and EvidenceBagDetailFront map to bg_boston and boston_front, so the
    /// Bottom field reads an asset marked bg, not bottom.
    /// </summary>
    public static readonly IVFTexture EvidenceBagDetailBottom = new DlTexture("story_seek_prologue_shizuo_room_bg_boston.png");
    public static readonly IVFTexture EvidenceBagDetailFront = new DlTexture("story_seek_prologue_shizuo_room_boston_front.png");
    public static readonly IVFTexture PartsEvidenceStrap = new DlTexture("story_seek_prologue_shizuo_room_strap.png");
    public static readonly IVFTexture PartsWallet = new DlTexture("story_seek_prologue_shizuo_room_wallet.png");
    public static readonly IVFTexture PartsCamera = new DlTexture("story_seek_prologue_shizuo_room_camera.png");
    /// <summary>
    /// PartsPoach maps to poach; the field and the string share that spelling.
    /// </summary>
    public static readonly IVFTexture PartsPoach = new DlTexture("story_seek_prologue_shizuo_room_poach.png");
    public static readonly IVFTexture PartsSmartphone = new DlTexture("story_seek_prologue_shizuo_room_smartphone.png");
    public static readonly IVFTexture PartsKey = new DlTexture("story_seek_prologue_shizuo_room_key.png");
    public static readonly IVFTexture PartsBook = new DlTexture("story_seek_prologue_shizuo_room_book.png");
}
