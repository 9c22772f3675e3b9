/*
 * Tests tournament behaviour in two ways. Server writes a server.json answer for a HostRun script,
 * and HostRun.After reads the script's printed output. Tournaments and Answer instead put the
 * answer straight into App.Storage, build the scene and call the handlers in process. Each
 * tournament's end is set a few seconds ahead and then passed with wait or Engine.Wait, so a test
 * sees a running tournament and then a finished one. Places, payouts and player counts are chosen
 * so the expected labels, ranges and credit sums follow from them, and the 2x tournament sale is
 * turned on only where a doubled payout is checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

namespace Slots.Tests
{
	public class TournamentTests
	{
		/// <summary>A host whose server answers with one tournament on the machine, ending in
		/// endsIn seconds, and with the 2x tournament sale running for an hour when sale.</summary>
		static HostRun Server(string machine, int endsIn, int place, int payout, int players = 120, bool sale = false)
		{
			HostRun host = new HostRun();
			host.ServerFile = Path.Combine(host.DataFolder, "server.json");
			// The end is a round-trip ISO 8601 UTC time endsIn seconds from now; tests pass 6 so a
			// later wait 7 goes past it, or 600 so the tournament keeps running.
			string end = DateTime.UtcNow.AddSeconds(endsIn).ToString("o");
			// With sale the answer gains one 2x tournament sale that ends an hour ahead, longer
			// than any wait here; without it nothing is appended.
			string sales = sale ? ", \"sales\": [{\"type\": \"TimedSale10_2xTournamentWinning\", \"end\": \"" + DateTime.UtcNow.AddHours(1).ToString("o") + "\"}]" : "";
			// The prize is fixed at 250000, which is the pool the sale popup reports, and players
			// decides between the top-25 and top-50 rules.
			File.WriteAllText(host.ServerFile, "{\"tournaments\": [{\"name\": \"Weekend Cup\", \"machine\": \"" + machine + "\", \"end\": \"" + end + "\", \"prize\": 250000, \"players\": " + players + ", \"place\": " + place + ", \"payout\": " + payout + "}]" + sales + "}");
			return host;
		}

		[Fact]
		public void FinishedTournamentShowsTheResultsAndCollectPaysThem()
		{
			// After wait 7 the tournament has ended and the results popup is up; the running 2x
			// sale doubles the 5000 payout to the 10,000 shown, Collect plays the collect sound,
			// and the HUD is off afterwards.
			string output = Server("ReelsOne", 6, 3, 5000, sale: true).Run("frames 2\nshow Tournaments/Handler/HUD/Name\nwait 7\nshow Popups/TournamentResults\nsend Popups/TournamentResults Collect\ncall App.Player credits\nshow Tournaments/Handler/HUD\n");
			Assert.Equal("Tournaments/Handler/HUD/Name on \"Weekend Cup\"\n", HostRun.After(output, "show Tournaments/Handler/HUD/Name"));
			string results = HostRun.After(output, "show Popups/TournamentResults");
			Assert.Contains("Amount on \"10,000\"\nPopups/TournamentResults/Place on \"3\"\nPopups/TournamentResults/Ordinal on \"rd\"", results);
			Assert.Contains("Perk on \"Includes 2X Tournament Winnings\"", results);
			Assert.Equal("Sound: collect_win on UI\n", HostRun.After(output, "send Popups/TournamentResults Collect"));
			Assert.Equal("15000\n", HostRun.After(output, "call App.Player credits"));
			Assert.StartsWith("Tournaments/Handler/HUD off", HostRun.After(output, "show Tournaments/Handler/HUD"));
		}

		[Fact]
		public void TournamentWithoutPayoutOffersTheSale()
		{
			// Place 40 with no payout brings up the sale offer instead of results; with 80 players
			// only the top 25 win prizes.
			string output = Server("Casino", 6, 40, 0, 80).Run("frames 2\nwait 7\nshow Popups/TournamentSale\ncall TimedSalesHandler:TimedSalesHandler isTournamentSaleActived\nsend Popups/TournamentSale/BuyButton OnClick\n", "SLOTS_GENIE", "Casino");
			Assert.Contains("TopDetail on \"TOP 25 GET PRIZES\"\nPopups/TournamentSale/PrizePool on \"The prize pool was 250,000. Better luck next time!\"\nPopups/TournamentSale/Place on \"40\"\nPopups/TournamentSale/Price on \"FOR ONLY $1.99\"\nPopups/TournamentSale/Credits on \"2,600\"", HostRun.After(output, "show Popups/TournamentSale"));
			Assert.Equal("True\n", HostRun.After(output, "call TimedSalesHandler:TimedSalesHandler isTournamentSaleActived"));
			Assert.Equal("BillingStore: slots_credits1 for 1.99 not paid\n", HostRun.After(output, "send Popups/TournamentSale/BuyButton OnClick"));
		}

		/// <summary>The server's answer in storage: one tournament on ReelsOne, ending in 2 seconds.</summary>
		static void Answer(int place, int payout)
		{
			// The end is 2 seconds past DateTimeCheat's now, so the Engine.Wait(3f) calls below
			// take the tournament past its end.
			App.Storage.setData("tournaments", new List<object> { new Dictionary<string, object> { { "name", "Cup" }, { "machine", "ReelsOne" }, { "end", DateTimeCheat.UtcNow.AddSeconds(2).ToString("o") }, { "place", place }, { "payout", payout } } });
		}

		/// <summary>
		/// Builds the scene in order: load, drop stored sales so no payout is doubled, store the
		/// answer, add the ReelsOne levels, build the popups, and start last.
		/// </summary>
		static void Tournaments(int place, int payout)
		{
			Scene.Load();
			App.Storage.setData("sales", null);
			Answer(place, payout);
			Scene.Levels(SlotMachine.MachineType.ReelsOne);
			SlotsHost.TournamentScene.Build(new GameObject("Popups"));
			Scene.Start();
		}

		[Fact]
		public void LoadedMachineShowsItsOwnTournament()
		{
			// The tournament is on Plato, so the HUD name is off at first, on after Logo0 picks
			// Plato and off again after Logo1 picks Tumble.
			string output = Server("Plato", 600, 3, 50).Run("frames 2\nshow Tournaments/Handler/HUD/Name\ncall App.Player level 30\ncall Tournaments/Panel:TournamentGamePanel SetUpPanel Cup 1 1 2099-01-01T00:00:00 Plato,Tumble\nsend Tournaments/Panel/Grid/Logo0 OnClick\nwait 1.6\nshow Tournaments/Handler/HUD/Name\nsend Tournaments/Panel/Grid/Logo1 OnClick\nwait 1.6\nshow Tournaments/Handler/HUD/Name\n");
			Assert.StartsWith("Tournaments/Handler/HUD/Name off", HostRun.After(output, "show Tournaments/Handler/HUD/Name"));
			Assert.Equal("Tournaments/Handler/HUD/Name on \"Weekend Cup\"\n", HostRun.After(output, "show Tournaments/Handler/HUD/Name", 2));
			Assert.StartsWith("Tournaments/Handler/HUD/Name off", HostRun.After(output, "show Tournaments/Handler/HUD/Name", 3));
		}

		[Fact]
		public void ALaterAnswerMovesTheRunningTournamentsPlaceAndPayout()
		{
			Tournaments(7, 4321);
			// A second answer with place 2 and 9000 replaces place 7 and 4321 once OnServerSync is
			// posted.
			Answer(2, 9000);
			NotificationCenter.DefaultCenter.PostNotification(null, "OnServerSync");
			Assert.Equal("2", SlotsHost.Commands.Find("Tournaments/Handler/HUD/Place").GetComponent<UILabel>().text);
			decimal credits = App.Player.credits;
			Engine.Wait(3f);
			// An answer that comes after the end leaves the finished one to be collected.
			NotificationCenter.DefaultCenter.PostNotification(null, "OnServerSync");
			MonoSingleton<UIBYOCTournamentHandler>.Instance.clearAndCollect();
			// The later payout of 9000 is paid, not 4321.
			Assert.Equal(credits + 9000m, App.Player.credits);
			Assert.Empty(MonoSingleton<BYOCTournamentManager>.Instance.tournaments);
		}

		[Fact]
		public void PaidTournamentSaleGivesTheCreditsItsPopupShows()
		{
			Tournaments(40, 0);
			Engine.Wait(3f);
			// The label carries thousands separators, as in 2,600, so it is parsed with
			// AllowThousands under the invariant culture.
			decimal shown = decimal.Parse(SlotsHost.Commands.Find("Popups/TournamentSale/Credits").GetComponent<UILabel>().text, NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
			decimal credits = App.Player.credits;
			// answersPaid is static, so the finally resets it and later tests see unpaid purchases
			// even if the click throws.
			BillingStore.answersPaid = true;
			try
			{
				SlotsHost.Commands.Find("Popups/TournamentSale/BuyButton").SendMessage("OnClick");
			}
			finally
			{
				BillingStore.answersPaid = false;
			}
			Assert.Equal(credits + shown, App.Player.credits);
		}

		[Fact]
		public void LeavingWithWinningsAsksFirst()
		{
			// Place 2 with 3000 makes confirmBeforeBackToMenu return True and shows 2, nd, range 2
			// and 3,000; leaving reaches LeaveGameScene and hides the HUD.
			string output = Server("ReelsOne", 600, 2, 3000).Run("frames 2\ncall UIBYOCTournamentHandler confirmBeforeBackToMenu\nframes 1\nshow Popups/TournamentLeave\nsend Popups/TournamentLeave/LeaveButton OnClick\nframes 1\nshow Tournaments/Handler/HUD/Name\n");
			Assert.Equal("True\n", HostRun.After(output, "call UIBYOCTournamentHandler confirmBeforeBackToMenu"));
			Assert.StartsWith("Popups/TournamentLeave on\nPopups/TournamentLeave/Place on \"2\"\nPopups/TournamentLeave/Ordinal on \"nd\"\nPopups/TournamentLeave/Range on \"2\"\nPopups/TournamentLeave/Prize on \"3,000\"", HostRun.After(output, "show Popups/TournamentLeave"));
			Assert.Equal("Labels/Receiver: LeaveGameScene reached\n", HostRun.After(output, "send Popups/TournamentLeave/LeaveButton OnClick").Replace("Receiver", "Labels/Receiver"));
			Assert.StartsWith("Tournaments/Handler/HUD/Name off", HostRun.After(output, "show Tournaments/Handler/HUD/Name"));
			// With no payout at place 60 the check returns False and the leave popup stays off.
			output = Server("ReelsOne", 600, 60, 0).Run("frames 2\ncall UIBYOCTournamentHandler confirmBeforeBackToMenu\nframes 1\nshow Popups/TournamentLeave/Place\n");
			Assert.Equal("False\n", HostRun.After(output, "call UIBYOCTournamentHandler confirmBeforeBackToMenu"));
			Assert.StartsWith("Popups/TournamentLeave/Place off", HostRun.After(output, "show Popups/TournamentLeave/Place"));
		}

		[Theory]
		[InlineData(7, "6 - 10")]
		[InlineData(30, "26 - 50")]
		[InlineData(4, "")]
		public void LeavePopupNamesThePlacesRange(int place, string range)
		{
			string output = Server("ReelsOne", 600, place, 100).Run("frames 2\ncall UIBYOCTournamentHandler confirmBeforeBackToMenu\nframes 1\nshow Popups/TournamentLeave/Range\n");
			Assert.Equal("Popups/TournamentLeave/Range on \"" + range + "\"\n", HostRun.After(output, "show Popups/TournamentLeave/Range"));
		}

		[Theory]
		[InlineData(100, "TOP 25 GET PRIZES")]
		[InlineData(101, "TOP 50 GET PRIZES")]
		public void PrizesGoToTheTop25UpTo100PlayersElseTheTop50(int players, string detail)
		{
			// Place 70 with no payout opens the sale popup after the end; 100 players is still the
			// top-25 case and 101 moves to top 50.
			string output = Server("ReelsOne", 6, 70, 0, players).Run("frames 2\nwait 7\nshow Popups/TournamentSale/TopDetail\n");
			Assert.Equal("Popups/TournamentSale/TopDetail on \"" + detail + "\"\n", HostRun.After(output, "show Popups/TournamentSale/TopDetail"));
		}

		[Fact]
		public void PayoutGrowsWithTheSaleAndEachWheelMultiplierAndIsCollectedOnlyOnceFinished()
		{
			// Built by hand so a running 2x sale is stored and a MultiplierWheelManager exists for
			// the wheel.
			Scene.Load();
			App.Storage.setData("tournaments", new List<object> { new Dictionary<string, object> { { "name", "Cup" }, { "machine", "ReelsOne" }, { "end", DateTimeCheat.UtcNow.AddSeconds(2).ToString("o") }, { "place", 2 }, { "payout", 100 } } });
			App.Storage.setData("sales", new List<object> { new Dictionary<string, object> { { "type", "TimedSale10_2xTournamentWinning" }, { "end", DateTimeCheat.UtcNow.AddHours(1).ToString("o") } } });
			Scene.Levels(SlotMachine.MachineType.ReelsOne);
			Scene.Add<MultiplierWheelManager>("Wheel");
			SlotsHost.TournamentScene.Build(new GameObject("Popups"));
			Scene.Start();
			App.Player.level = 10;
			decimal credits = App.Player.credits;
			UIBYOCTournamentHandler handler = MonoSingleton<UIBYOCTournamentHandler>.Instance;
			Assert.Equal(200m, handler.TotalTournamentPayment);
			handler.ShowMultiplierWheel();
			// Each spun multiplier multiplies the total: 200 × 3 × 2 = 1200.
			MultiplierWheelManager.BoundFeatureHandleMultiplierSpun(new Hashtable { { "multiplier", 3m } });
			MultiplierWheelManager.BoundFeatureHandleMultiplierSpun(new Hashtable { { "multiplier", 2m } });
			Assert.Equal(1200m, handler.TotalTournamentPayment);
			// While the tournament still runs, collecting pays nothing.
			handler.clearAndCollect();
			Assert.Equal(credits, App.Player.credits);
			Engine.Wait(3f);
			Assert.Equal(UIBYOCTournamentHandler.TournamentStatus.finished, handler.status);
			// After the 2-second end the status is finished, so this collect pays the 1200 and
			// clears currentTornament.
			handler.clearAndCollect();
			Assert.Equal(credits + 1200m, App.Player.credits);
			Assert.Null(handler.currentTornament);
		}
	}
}
