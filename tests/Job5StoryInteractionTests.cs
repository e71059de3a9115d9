using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 5: chapter 2's first choice ends the story; the story-end answer names the selection scene,
	/// which reads its question and choices from the episode's SQLite file; OK sends the choice in the
	/// next story-end request, whose answer names the story chat: its talk list, then a talk's posts.
	/// </summary>
	public class Job5StoryInteractionTests
	{
		[Fact]
		public void SelectionSendsTheChoiceAndTheStoryChatOpensATalk()
		{
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 2\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\n" +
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
	}
}
