using Xunit;

namespace Tests
{
	/// <summary>
	/// Appeal time from my page: the start API fills the top screen, the start button plays the
	/// start animation into the question with its three choices, a choice goes to the end API and
	/// the result screen shows the server's excellent result with its comment and motedo.
	/// </summary>
	public class AppealTimeTests
	{
		[Fact]
		public void AppealTimeAsksAQuestionAndShowsTheResult()
		{
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap AppealTimeButton\nwait 20\ndump\ntap Button#2\ntap You look tired.\ndump\nwait 13\ntap Button#2\nwait 13\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Button sprite=button_appealtime_start [tap]", output);
			Assert.Contains("Label \"What do you say to him?\"", output);
			Assert.Contains("Label \"Nice tie!\"", output);
			Assert.Contains("ResultObjects sprite=object_appealtime_result_great_success", output);
			Assert.Contains("Label \"He smiled at you.\"", output);
			Assert.Contains("Button sprite=button_appealtime_start_again [tap]", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void AGoodAnswerFromAMotedoMissionClearsItAndItsStoryGoesOn()
		{
			// A love chapter's mission short of its hurdle links to appeal time; the second choice's end
			// answer (appeal_time_end_api[choices_id=2]) is a good result that clears the hurdle. The clear popup's
			// OK plays the clear effect and continues the mission's story (the answer names it, 1121), not my page.
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap button_header_menu\ntap Story Map\nwait 5\ntap TabLoveOff\nwait 10\ntap ItemBackground\nwait 5\ntap StoryGoChapterButton\nwait 5\n" +
				"tap ChapterHeartButton#2\nwait 15\ntap AppealTimeButton\nwait 20\ntap Button#2\ntap Nice tie!\nwait 13\ntap Button#2\nwait 13\ndump\n" +
				"tap OKButton\nwait 30\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("StoryText \"Kai: I will walk you home, Hana.\"", output);
			Assert.DoesNotContain("NoticeLabel0", output);
			Assert.Contains("ResultObjects sprite=object_appealtime_result_success", output);
			Assert.Contains("Label \"He nodded politely.\"", output);
			Assert.Contains("Title \"You have collected \\nenough Cool Points \\nto complete the mission!\"", output);
			Assert.Contains("OKButton sprite=button_popup_challenge_motedomission [tap]", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void EventAppealTimeAsksAFourChoiceQuestionWithItemsAndShowsTheResult()
		{
			// event_appeal_time_start_api: four choices, event_reg_step 10 (no tutorial), items by id and count.
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap EventMyPageButton\nwait 150\ntap CloseButton\nwait 10\ntap AppealTimeButton\nwait 20\n" +
				"tap Button#2\nwait 5\ntap ItemDeleteChoice\nwait 8\ndump\ntap Flowers.\nwait 13\ntap Button#2\nwait 13\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Label \"What will you bring him?\"", output);
			Assert.Contains("Label \"Nothing.\"", output);
			// The delete-choice item (event_appeal_time_get_delete_selection_api) is used up and turned off.
			Assert.Contains("ItemDeleteChoice sprite=button_event_appealtime_item_choice_off", output);
			Assert.Contains("ItemCount \"0\"", output);
			Assert.Contains("ResultObjects sprite=object_event_appealtime_result_great_success", output);
			Assert.Contains("Label \"He took them with a smile.\"", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void TheSeasonTwoAndThreeMyPagesOpenTheirOwnAppealTime()
		{
			// The season my pages' appeal time button has no name: its stamina badge label is tapped.
			const string Switch = "tap button_header_menu\ntap Change Liar Route\nwait 15\ntap NextButton\nwait 5\ntap StartButton\nwait 90\ntap CloseButton\nwait 10\n";
			const string Appeal = "tap MAX\nwait 20\ndump\ntap Button#2\ntap You look tired.\nwait 13\ntap Button#2\nwait 13\ndump\n";
			string output = HostRun.Run(HostRun.ToMyPage + Switch + "tap CloseButton\nwait 10\n" + Appeal + "tap MypageButton\nwait 20\n" + Switch + Appeal,
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Button sprite=d2_button_appealtime_start_again_multi [tap]", output);
			Assert.Contains("CommentObjects sprite=d3_object_appealtime_doubtyna_comment", output);
			Assert.True(output.LastIndexOf("ResultObjects sprite=object_appealtime_result_great_success") > output.LastIndexOf("d3_object_appealtime_doubtyna_comment"));
			Assert.True(output.LastIndexOf("Label \"He smiled at you.\"") > output.LastIndexOf("d3_object_appealtime_doubtyna_comment"));
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void WithNoEnergyLeftStartAgainOffersTheRecoveryAndThenAsksTheNextQuestion()
		{
			// The third choice's end answer (appeal_time_end_api[choices_id=3]) leaves no stamina: start again
			// shows the shortage popup (coins enough), its recover button exchanges coins (stamina_recover_api,
			// exchange_status 1) into the recovered popup, and start again then asks the next question.
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap AppealTimeButton\nwait 20\ntap Button#2\ntap Let's go home.\nwait 13\ntap Button#2\nwait 13\n" +
				"tap Button#2\nwait 5\ndump\ntap PositiveButton\nwait 8\ndump\ntap CloseButton\nwait 3\ntap Button#2\nwait 20\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("Label \"He walked you home.\"", output);
			Assert.Contains("Title \"You do not have enough Energy.\"", output);
			Assert.Contains("PositiveButton sprite=button_popup_stamina_recover [tap]", output);
			Assert.Contains("Title \"Energy Restored\"", output);
			Assert.Contains("Label \"Energy: 5 \\nCurrent Coins: 50\"", output);
			Assert.True(output.LastIndexOf("Label \"What do you say to him?\"") > output.IndexOf("Energy Restored"));
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}

		[Fact]
		public void TheEventQuestionsTimeStopItemHoldsTheTimer()
		{
			// The event question has a 15 s timer (EventAppealTimeItemController) that presses the first
			// choice at zero; it starts once the start animation ends. The time-stop item, used after that,
			// freezes it (count 2 to 1, turned off): 20 s later all four choices are still there.
			string output = HostRun.Run(HostRun.ToMyPage +
				"tap EventMyPageButton\nwait 150\ntap CloseButton\nwait 10\ntap AppealTimeButton\nwait 20\n" +
				"tap Button#2\nwait 21\ntap ItemStopTimeLimit\nwait 20\ndump\ntap A cake.\nwait 13\ntap Button#2\nwait 13\ndump\n",
				null, 120, ("DOUBT_SERVER_REG_STEP", "210"));
			Assert.Contains("ItemStopTimeLimit sprite=button_event_appealtime_item_time_off", output);
			Assert.Contains("Label \"A cake.\"", output);
			Assert.DoesNotContain("Label1 \"00.\"", output);
			Assert.DoesNotContain("nothing clickable matches \"A cake.\"", output);
			Assert.Contains("ResultObjects sprite=object_event_appealtime_result_great_success", output);
			Assert.DoesNotContain("Acquiring game data", output);
			Assert.DoesNotContain("Exception", output);
		}
	}
}
