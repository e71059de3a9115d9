using Xunit;

namespace Tests
{
	/// <summary>
	/// Chapter 2's first choice ends the story; the story-end answer names the selection scene,
	/// which reads its question and choices from the episode's SQLite file; OK sends the choice in the
	/// next story-end request, whose answer names the story chat: its talk list, then a talk's posts.
	/// The finished chat goes on through the search parts (SNS, evidence select, suspect selections,
	/// group chats, room searches), each story-end answer naming the next (story ids 503, 2301-2313); a
	/// room of four angles (2314) is turned by swiping.
	/// </summary>
	public class StoryInteractionTests
	{
		[Fact]
		public void SelectionSendsTheChoiceAndTheStoryChatOpensATalk()
		{
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 1\ntap StoryText\nwait 5\ntap StoryText\nwait 1\ntap StoryText\nwait 15\n" +
				"tap YesButton\nwait 15\ntap StoryText\nwait 1\ntap Trust Kai\nwait 1\ntap StoryText\nwait 20\ndump\n" +
				"tap OKButton\nwait 25\ndump\ntap FriendBack\nwait 15\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			// StorySelectionChoice: the question and the choices from selection_501.
			Assert.Contains("ChoiceTextLabel \"Who locked the hall door?\"", output);
			Assert.Contains("Ren locked it \"Ren locked it\"", output);
			// OK sent choice 11; the answer names StoryChat: two talks from chat_502.
			Assert.Contains("HeaderLabel \"2 Friends\"", output);
			Assert.Contains("FriendNameLabel \"Ren\"", output);
			// The first talk's posts.
			Assert.Contains("HeaderLabel \"Kai\"", output);
			Assert.Contains("Content \"Did you see who left the hall?\"", output);
			Assert.DoesNotContain("ResourceNotFound", output);
			Assert.DoesNotContain("Could not connect", output);
		}

		[Fact]
		public void SwipingARoomOfFourAnglesTurnsToTheNextAngleAndWrapsAround()
		{
			// reg_step 221: select_story_start_api[reg_step=221] starts the room search StorySeekOtakuRoom
			// (front, right, back, left, looping). A view stands only beside the current angle; the one
			// left two steps away goes, the new neighbour comes, and the left wall follows the back.
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 25\n" +
				"tap StorySeekGuideDisplayMaskButton\nwait 2\ntap StorySeekGuideDisplayMaskButton\nwait 2\n" +
				"swipe left BgRoomFront\nwait 2\ndump\ntap Pambhlet\nwait 3\ntap CommentButton\nwait 2\ntap CommentButton\nwait 2\n" +
				"tap CommentButton\nwait 2\ntap CommentButton\nwait 8\nswipe left BgRoomRight\nwait 2\nswipe left BgRoomBack\nwait 2\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "221"));
			string[] dumps = output.Split("LANNEZO.Core.VFAssetBundleManager\n");
			Assert.Contains("BgRoomFront texture=", dumps[1]);
			Assert.Contains("BgRoomBack texture=", dumps[1]);
			Assert.DoesNotContain("BgRoomLeft", dumps[1]);
			// The right wall's pamphlet gives the first of the room's six evidences.
			Assert.Contains("Label \"1/6\"", dumps[2]);
			Assert.Contains("BgRoomLeft texture=", dumps[2]);
			Assert.DoesNotContain("BgRoomRight", dumps[2]);
			// The left wall's wardrobe stands once, closed.
			Assert.Equal(2, dumps[2].Split("WardrobeClose texture=").Length);
			Assert.DoesNotContain("WardrobeOpen", dumps[2]);
			Assert.DoesNotContain("Exception", output);
			Assert.DoesNotContain("Acquiring game data", output);
		}

		[Fact]
		public void TheSearchPartsFollowOneAnotherFromTheSnsToTheRoomSearch()
		{
			// The chat's finished talk continues the story (story_end_api[story_id=502]): the SNS 503 is its
			// search part. The first post's effect set (a notice, then evidence 1) plays on entry; the friend
			// list, a timeline, its profile and the comments page follow; the comment's effect set (a feeling,
			// then evidence 2) fills the evidence bar, whose completion continues to the evidence select (2301).
			string output = HostRun.Run(
				HostRun.FirstStart +
				"tap OKButton\nwait 2\ntap button_header_menu\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 1\ntap StoryText\nwait 5\ntap StoryText\nwait 1\ntap StoryText\nwait 15\n" +
				"tap YesButton\nwait 15\ntap StoryText\nwait 1\ntap Trust Kai\nwait 1\ntap StoryText\nwait 20\n" +
				"tap OKButton\nwait 25\ntap FriendBack\nwait 25\ntap SubmitButton\nwait 40\n" +
				"tap HeaderFriendButton\nwait 5\ndump\ntap HeaderBackButton\nwait 5\ntap PostNameButton\nwait 5\ndump\n" +
				"tap TimelineProfileLinkIconButton\nwait 5\ndump\ntap HeaderBackButton\nwait 5\n" +
				"tap HeaderHomeButton\nwait 5\ntap PostCommentButton\nwait 30\ndump\ntap FeelingPopupButton\nwait 25\n" +
				"tap SmallIcon#3\nwait 2\ndump\ntap SmallIcon\nwait 2\ntap SelectButton\nwait 30\ndump\n" +
				"tap EvidenceButton\nwait 5\ntap SmallIcon#2\nwait 2\ndump\ntap StoryBackButton\nwait 3\n" +
				"tap StoryText\nwait 20\ndump\ntap CharaIcon#2\nwait 2\ntap EnterBtn\nwait 25\ndump\ntap CharaIcon#3\nwait 2\ntap EnterBtn\nwait 25\ndump\n" +
				"tap StoryText\nwait 25\ntap FriendBack\nwait 25\ntap SubmitButton\nwait 3\ndump\nwait 37\n" +
				"tap FriendBack\nwait 25\ntap SubmitButton\nwait 3\ndump\nwait 37\ndump\n" +
				"tap StoryText\nwait 25\ndump\ntap StorySeekGuideDisplayMaskButton\nwait 3\ntap Photo\nwait 3\ndump\ntap CommentButton\nwait 8\ndump\n" +
				"tap MyGuraduation\nwait 3\ntap CommentButton\nwait 3\ntap CommentButton\nwait 8\n" +
				"tap DocumentBox\nwait 3\ntap CommentButton\nwait 2\ntap CommentButton\nwait 2\ntap CommentButton\nwait 2\ntap CommentButton\nwait 30\ndump\n" +
				"tap StoryText\nwait 25\ntap BathRoomBag\nwait 5\ndump\ntap BathRoomBagStrap\nwait 3\ntap CommentButton\nwait 3\ntap CommentButton\nwait 30\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			// Friend list and timeline from sns_503, with evidence 1 of 2 in the bar.
			Assert.Contains("FriendMutualCountLabel \"3 Mutual Friends\"", output);
			Assert.Contains("Label \"1/2\"", output);
			Assert.Contains("TimelineBirthdayLabel \"4/12\"", output);
			Assert.Contains("ProfileBodyLabel \"Night guard at the hall\"", output);
			// The comments page and the comment's feeling effect.
			Assert.Contains("CommentBodyLabel \"You left before me.\"", output);
			Assert.Contains("FeelingPopupMessage \"So Kai left first...\"", output);
			// The evidence select: its question; an evidence that is not selectable leaves the button off.
			Assert.Contains("TitleLabel \"What proves Kai left first?\"", output);
			Assert.Contains("SelectButton sprite=button_evidence_select\n", output.Replace("\r", ""));
			// Evidence 1 sent as choice_answer=1: the right one's story.
			Assert.Contains("StoryText \"Kai: ...Fine. I left the hall first.\"", output);
			// In that story the footer's evidence box shows the evidence; the second one's caption.
			Assert.Contains("TitleLabel \"Acquired Evidence\"", output);
			Assert.Contains("Caption \"Ren says Kai left before him.\"", output);
			// Its end (2303) names the member selection (two suspects from selection_chara_2304), whose
			// choice ends in the many-chara selection (four, selection_chara_2305), whose choice goes on.
			Assert.Contains("WhoIsDoubtText sprite=object_examine_text_heroin", output);
			Assert.Contains("IconSlot3", output);
			Assert.Contains("StoryText \"Kai: So you chose. We will see.\"", output);
			// Its end (2306) names the group chat (group_chat_2307), then the common group chat
			// (common_group_chat_2308): the player's reply is posted and read by the members; each
			// finished talk continues the story.
			Assert.Contains("HeaderLabel \"Hall Crew\"", output);
			Assert.Contains("HeaderLabel \"Everyone\"", output);
			Assert.Contains("Content \"Not me.\"", output);
			Assert.Contains("Content \"I did.\"", output);
			Assert.Contains("ReadMark \"Read 3\"", output);
			Assert.Contains("StoryText \"Ren: Everyone has read it now.\"", output);
			// Its end (2309) names the room search, story_seek_script_file_name the room: its objects, an
			// object's comment effect and the evidence it gives; all three found continue the story (2310).
			Assert.Contains("DocumentBox texture= [tap]", output);
			Assert.Contains("Label \"0/3\"", output);
			Assert.Contains("CommentMessage \"(A photo from his graduation", output);
			Assert.Contains("Label \"1/3\"", output);
			Assert.Contains("StoryText \"Kai: You went through my room?\"", output);
			// The next room (2311's end names StorySeekShizuoRoom): the bag opens its forward angle, whose
			// strap gives the room's only evidence, and the story goes on (2312).
			Assert.Contains("BathRoomBagStrap texture= [tap]", output);
			Assert.Contains("StoryText \"Kai: That strap is not mine.\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}
	}
}
