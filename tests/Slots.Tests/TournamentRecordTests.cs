/*
 * Checks the tournament definitions and the saved tournament history in SlotsApp.Data. Each test
 * writes tournament_history.json into a HostRun's data folder before the host starts, so the app
 * reads it when it loads. Where a test runs the host again, or reads the file afterwards, it
 * checks what SaveTournaments wrote.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Slots.Tests
{
	public class TournamentRecordTests
	{
		[Fact]
		public void DefinitionsComeFromTheShippedFileAndSavedHistoryIsReadBack()
		{
			HostRun host = new HostRun();
			// The history file is written before the first run, so the app loads it at start.
			File.WriteAllText(Path.Combine(host.DataFolder, "tournament_history.json"), "{\"tournaments\":[{\"name\":\"Rookie Cup\",\"date\":\"2026-12-01T10:00:00Z\",\"rank\":2,\"exp\":750,\"payout\":1200.5}]}");
			string output = host.Run("frames 1\ncall SlotsApp.Data tournaments\ncall SlotsApp.Data SaveTournaments\n");
			string definitions = HostRun.After(output, "call SlotsApp.Data tournaments");
			// The definitions come from the shipped file, not from the history written above; the
			// Rookie Cup definition's exp of 500 differs from the record's 750.
			Assert.Contains("[name, Rookie Cup]\n[fee, 1000]\n[icon, cup_bronze]\n[order, 1]\n[exp, 500]", definitions);
			Assert.Contains("[name, Golden Cup]\n[fee, 25000]\n[icon, cup_gold]\n[order, 3]\n[exp, 1500]", definitions);
			// A second run on the same folder reads back what SaveTournaments wrote. The record's
			// date is printed in the month/day/year format shown.
			output = host.Run("frames 1\ncall SlotsApp.Data tournamentHistory\n");
			Assert.Contains("[name, Rookie Cup]\n[date, 12/01/2026 10:00:00]\n[rank, 2]\n[exp, 750]\n[payout, 1200.5]", HostRun.After(output, "call SlotsApp.Data tournamentHistory"));
		}

		[Fact]
		public void ARecordThatDoesNotParseIsLeftOutAndTheRestIsSaved()
		{
			HostRun host = new HostRun();
			string path = Path.Combine(host.DataFolder, "tournament_history.json");
			// Cup 2's date cannot be parsed, so that record is left out when the file is read.
			File.WriteAllText(path, "{\"tournaments\":[{\"name\":\"Cup 1\",\"date\":\"2026-12-01T10:00:00Z\",\"rank\":2,\"exp\":750,\"payout\":0},{\"name\":\"Cup 2\",\"date\":\"someday\",\"rank\":3,\"exp\":100,\"payout\":0},{\"name\":\"Cup 3\",\"date\":\"2026-12-02T10:00:00Z\",\"rank\":1,\"exp\":900,\"payout\":0}]}");
			string output = host.Run("frames 1\ncall SlotsApp.Data.tournaments Count\ncall SlotsApp.Data SaveTournaments\n");
			Assert.Equal("3\n", HostRun.After(output, "call SlotsApp.Data.tournaments Count"));
			// Saving prints nothing, so it must not report an error.
			Assert.Equal(string.Empty, HostRun.After(output, "call SlotsApp.Data SaveTournaments"));
			string saved = File.ReadAllText(path);
			Assert.Contains("\"Cup 1\"", saved);
			// Names are matched with their quotes, so only the exact name counts.
			Assert.DoesNotContain("\"Cup 2\"", saved);
			Assert.Contains("\"Cup 3\"", saved);
		}

		[Fact]
		public void HistoryKeepsTheLastTwentyRecords()
		{
			HostRun host = new HostRun();
			// This writes 25 records named Cup 1 to Cup 25, in that order.
			string records = string.Join(",", Enumerable.Range(1, 25).Select(i => "{\"name\":\"Cup " + i + "\",\"date\":\"2026-12-01T10:00:00Z\",\"rank\":" + i + ",\"exp\":100,\"payout\":0}"));
			File.WriteAllText(Path.Combine(host.DataFolder, "tournament_history.json"), "{\"tournaments\":[" + records + "]}");
			string output = host.Run("frames 1\ncall SlotsApp.Data.tournamentHistory Count\ncall SlotsApp.Data SaveTournaments\n");
			// Only the last 20 of the 25 are kept: 25 − 20 = 5, so Cup 1 to Cup 5 are dropped and
			// Cup 6 to Cup 25 stay, and the saved file must match.
			Assert.Equal("20\n", HostRun.After(output, "call SlotsApp.Data.tournamentHistory Count"));
			string saved = File.ReadAllText(Path.Combine(host.DataFolder, "tournament_history.json"));
			Assert.DoesNotContain("\"Cup 5\"", saved);
			Assert.Contains("\"Cup 6\"", saved);
			Assert.Contains("\"Cup 25\"", saved);
		}
	}
}
