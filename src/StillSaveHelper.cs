/*
 * Saves a still image through StillSaveBuilder. When its callback reports the outcome, it shows an
 * OK popup with a success or failure message.
 */
using UnityEngine;
using LANNEZO.Core;
using System.Collections.Generic;

public static class StillSaveHelper
{
	private enum Depth
	{
		/// <summary>
		/// The only depth used, given to the popup's message label.
		/// </summary>
		Label = 2
	}

	public static void Save (ResourceStill still)
	{
		var builder = new StillSaveBuilder ();
		builder.NameAndDepth = PanelDepth.StillSave;
		builder.Still = still;
		// Both branches build the same OK popup with the common mask background, the OK sprite and
		// no click callback; only the message differs.
		builder.Callback += result => {
			if (result) {
				PopupBuildHelper.CreateCommonOKPopup(new List<IVFGameObjectBuilder>(){
					CreateLabelBuilder(Message.StillSaveSuccess)
				}, PopUpAtlas.ButtonPopupOK, null, PopUpAtlas.CommonMaskBackground);
			} else {
				PopupBuildHelper.CreateCommonOKPopup(new List<IVFGameObjectBuilder>(){
					CreateLabelBuilder(Message.StillSaveFailed)
				}, PopUpAtlas.ButtonPopupOK, null, PopUpAtlas.CommonMaskBackground);
			}
		};

		builder.Create ();
	}

	/// <summary>
	/// Unlike PopupBuildHelper's labels, the text gets no "[b]" prefix. It sits 28 units up at font
	/// size 23, in the site's main colour.
	/// </summary>
	private static IVFGameObjectBuilder CreateLabelBuilder (IVFMessage message)
	{
		return new VFLabelBuilder {
			NameAndDepth = Depth.Label,
			Message = message,
			LocalPosition = new VFPosition (0, 28, 0),
			FontSize = 23,
			Width = 400,
			FontColor = SiteSettings.SiteColorMain
		};
	}
}
