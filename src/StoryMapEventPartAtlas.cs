/*
 * Exposes five story-map event sprites from one shared atlas instance, each bound through the
 * nested Sprite class.
 */
using UnityEngine;
using LANNEZO.Core;

public class StoryMapEventPartAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "StoryMapEventPart";

	protected override string Name { get { return AtlasName; } }

	protected override IVFLocalDirectory LocalDir
	{
		get { return ResourceDirectory.StoryMapEventPartAtlas; }
	}
	
	/// <summary>
	/// Must stay above the sprite fields, because static fields initialise in textual order and
	/// each Sprite constructor passes this instance to its base.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new StoryMapEventPartAtlas();
	public static readonly IVFSprite ObjectStorymapEventHeader = new Sprite ("object_storymap_event_header");
	public static readonly IVFSprite ObjectStorymapEventLowerMessage = new Sprite ("object_storymap_event_lower_message");
	public static readonly IVFSprite ObjectStorymapEventNowOpen = new Sprite ("object_storymap_event_now_open");
	public static readonly IVFSprite ButtonStorymapEventAppealItemPossession = new Sprite ("button_storymap_event_appeal_item_possession");
	public static readonly IVFSprite ButtonStorymapEventWhatsEvent = new Sprite ("button_storymap_event_whats_event");
	
	/// <summary>
	/// Private, so only this class can bind sprites to this atlas.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(StoryMapEventPartAtlas.ResourceAtlas, name)
		{
		}
	}
}
