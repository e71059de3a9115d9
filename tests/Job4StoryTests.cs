using Xunit;

namespace Tests
{
	/// <summary>
	/// Job 4: an episode started from the story map downloads its files, plays its scenario through the
	/// scenario engine stand-in one tap a line (name filled in, memo notice, movie) and at its end goes
	/// through the story-end API back to the map.
	/// </summary>
	public class Job4StoryTests
	{
		[Fact]
		public void EpisodePlaysThroughToTheStoryEndAndBackToTheMap()
		{
			string output = HostRun.Run(
				"wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n" +
				"tap OKButton\nwait 2\ntap Story Map\nwait 5\ntap ReadDoubtButton\nwait 15\ndump\n" +
				"tap StoryText\nwait 1\ntap StoryText\nwait 1\ndump\ntap StoryText\nwait 5\ndump\n" +
				"tap StoryText\nwait 1\ndump\ntap StoryText\nwait 15\ndump\n",
				null, 240, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("StoryText \"Narrator: The letter arrived on a rainy evening.\"", output);
			Assert.Contains("NowPlayEpisodeLabel \"The First Doubt\"", output);
			Assert.Contains("Message \"Added to Memo\"", output);
			Assert.Contains("StoryText \"Kai: One of us is lying, Hana.\"", output);
			Assert.Contains("OptionButton sprite=button_footer_option", output);
			// After the last line the story ends through story_end_api, whose next type is the map.
			Assert.True(output.LastIndexOf("TabDoubtOn sprite=button_storymap_tab_doubt_on") > output.IndexOf("StoryText \"Narrator: To be"));
			Assert.DoesNotContain("Scenario not found", output);
			Assert.DoesNotContain("Could not connect", output);
		}
	}
}
