/*
 * Drives the app through HostRun scripts to check how the biggest win is kept for each machine:
 * the collection window's labels, the thresholds, the conversion of old-format saved preferences,
 * and which amounts count as a new best or map to a level. Two runs on one HostRun share its data
 * folder, which is how keeping a value across a restart is checked.
 */
using System.IO;
using Xunit;

namespace Slots.Tests
{
	public class BigWinHostTests
	{
		[Fact]
		public void BiggestWinIsKeptAndReadBackWithTheThresholds()
		{
			HostRun host = new HostRun();
			string output = host.Run("frames 2\ncall BigWinCollectionsManager showCollectionInfo Casino\nframes 1\nshow Popups/BigWinInfoWindow/Collection/Machine\ncall BigWinCollectionsManager saveWin Casino 5000\nshow Popups/BigWinInfoWindow/Collection\ncall Levels/Bonanza SetActive true\ncall Levels:LevelManager RebuildLevelList\ncall BigWinCollectionsManager getValuesForMachine Bonanza\n");
			Assert.Equal("Popups/BigWinInfoWindow/Collection/Machine on \"Casino\"\n", HostRun.After(output, "show Popups/BigWinInfoWindow/Collection/Machine"));
			// Milestones at or below the saved 5,000 carry a star prefix; the fourth, 6,000, is
			// not reached yet.
			Assert.Contains("BigWin on \"5,000\"\nPopups/BigWinInfoWindow/Collection/Milestone1 on \"* 200\"\nPopups/BigWinInfoWindow/Collection/Milestone2 on \"* 1,000\"\nPopups/BigWinInfoWindow/Collection/Milestone3 on \"* 2,000\"\nPopups/BigWinInfoWindow/Collection/Milestone4 on \"6,000\"", HostRun.After(output, "show Popups/BigWinInfoWindow/Collection"));
			// Bonanza, made active before the level list is rebuilt, gets its own thresholds: 450,
			// then ×5, ×2, ×3, ×4, ×5. Replace strips the decimal zeros the values are printed
			// with.
			Assert.Equal("450\n2250\n4500\n13500\n54000\n270000\n", HostRun.After(output, "call BigWinCollectionsManager getValuesForMachine Bonanza").Replace(".000", ""));
			// A second run on the same host reads back what the first one saved.
			output = host.Run("frames 1\ncall BigWinCollectionsManager getLastSavedBigWin Casino\ncall BigWinCollectionsManager getValuesForMachine Casino\n");
			Assert.Equal("5000\n", HostRun.After(output, "call BigWinCollectionsManager getLastSavedBigWin Casino"));
			// Casino's thresholds step the same way from 200: ×5=1000, ×2=2000, ×3=6000, ×4=24000,
			// ×5=120000.
			Assert.Equal("200\n1000\n2000\n6000\n24000\n120000\n", HostRun.After(output, "call BigWinCollectionsManager getValuesForMachine Casino").Replace(".0\n", "\n"));
		}

		[Fact]
		public void LegacyPrefsAreConvertedAndTheWinMappedOntoTheNewTiers()
		{
			HostRun host = new HostRun();
			// Old-format keys: a machine and win pair, and a list of machine names each followed
			// by six thresholds.
			File.WriteAllText(Path.Combine(host.DataFolder, "PlayerPrefs.json"), "{\"PREFS_BigWinCollectionsData_KEY\": \"Casino,5000\", \"PREFS_BigWinCollectionsGeneratedData_KEY\": \"ReelsOne,10,20,60,240,1200,2400,Casino,300,900,3600,7000,8000,9000\"}");
			string output = host.Run("frames 1\ncall BigWinCollectionsManager getValuesForMachine Casino\ncall BigWinCollectionsManager getLastSavedBigWin Casino\ncall BigWinCollectionsManager getValuesForMachine Tumble\n");
			// The first three legacy thresholds are kept and the rest are rebuilt from 3600:
			// ×5=18000, ×2=36000, ×3=108000.
			Assert.Equal("300\n900\n3600\n18000\n36000\n108000\n", HostRun.After(output, "call BigWinCollectionsManager getValuesForMachine Casino"));
			// The old win of 5000 becomes the highest new threshold not above it, 3600, because
			// the next one is 18000.
			Assert.Equal("3600\n", HostRun.After(output, "call BigWinCollectionsManager getLastSavedBigWin Casino"));
			Assert.NotEqual("1000\n10000\n30000\n100000\n1000000\n1000000000\n", HostRun.After(output, "call BigWinCollectionsManager getValuesForMachine Tumble"));
			// The run writes BWC_Conv as 2 into the saved preferences.
			Assert.Contains("\"BWC_Conv\": 2", File.ReadAllText(Path.Combine(host.DataFolder, "PlayerPrefs.json")));
		}

		[Fact]
		public void OnlyABiggerWinIsSavedAndLevelsCountFromTheFirstThreshold()
		{
			string label = "Popups/BigWinInfoWindow/Collection/BigWin";
			// The label is overwritten with "none" after the window shows, so any later refresh of
			// it becomes visible.
			string output = new HostRun().Run("frames 1\ncall BigWinCollectionsManager saveWin Casino 5000\ncall BigWinCollectionsManager showCollectionInfo Casino\nframes 1\ncall " + label + ":UILabel text none\n"
				+ "call BigWinCollectionsManager saveWin Casino 5000\ncall BigWinCollectionsManager saveWin Casino 4000\nshow " + label + "\ncall BigWinCollectionsManager saveWin Casino 6000\nshow " + label + "\n"
				+ "call BigWinCollectionsManager getClosestLevelFromAmount Casino 199\ncall BigWinCollectionsManager getClosestLevelFromAmount Casino 200\ncall BigWinCollectionsManager getClosestLevelFromAmount Casino 99999999\n");
			// Saving 5000 again or 4000 leaves the label as it was set, so neither counts as a new
			// best.
			Assert.Equal(label + " on \"none\"\n", HostRun.After(output, "show " + label));
			Assert.Equal(label + " on \"6,000\"\n", HostRun.After(output, "show " + label, 2));
			// 199 is below the first threshold of 200 and gives -1. 200 gives level 0, and any
			// amount past the last threshold gives level 5.
			Assert.Equal("-1\n", HostRun.After(output, "call BigWinCollectionsManager getClosestLevelFromAmount Casino 199"));
			Assert.Equal("0\n", HostRun.After(output, "call BigWinCollectionsManager getClosestLevelFromAmount Casino 200"));
			Assert.Equal("5\n", HostRun.After(output, "call BigWinCollectionsManager getClosestLevelFromAmount Casino 99999999"));
		}
	}
}
