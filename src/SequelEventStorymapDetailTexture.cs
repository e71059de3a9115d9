/*
 * Holds two static readonly downloaded textures, each built once from a fixed file name.
 */
using LANNEZO.Core;

public class SequelEventStorymapDetailTexture
{
	public static readonly IVFTexture RankHeartQuestionButton =
		new DlTexture("button_event_storymap_detail_question.png");

	public static readonly IVFTexture UngainOtokofilePopupBackground =
		new DlTexture("bg_ungain_otokofile_popup.png");
}
