/*
 * Builds a scene with two levels and the big-win manager, reloads its data and checks the win
 * thresholds it computes for each machine.
 */
using System.Collections.Generic;
using Xunit;

namespace Slots.Tests
{
	public class BigWinCollectionsTests
	{
		[Fact]
		public void ThresholdsGrowFromTheSmallestCreditPackage()
		{
			Scene.Load();
			Scene.Levels(SlotMachine.MachineType.ReelsOne, SlotMachine.MachineType.Casino);
			Scene.Add<BigWinCollectionsManager>("BigWins");
			Scene.Start();
			BigWinCollectionsManager.reloadData();
			// The smallest credit package has 2,000 credits: 0.5% and 0.75% of it, stepped by 2, 3, 4, 5.
			Assert.Equal(new List<decimal> { 10, 20, 60, 240, 1200, 2400 }, BigWinCollectionsManager.getValuesForMachine("ReelsOne"));
			// Casino starts at 15, and its steps begin one place further along the cycle: 15×3=45,
			// ×4=180, ×5=900, ×2=1800, ×3=5400.
			Assert.Equal(new List<decimal> { 15, 45, 180, 900, 1800, 5400 }, BigWinCollectionsManager.getValuesForMachine("Casino"));
		}
	}
}
