/*
 * Checks location purchases, unlocks by level and the list of newly unlocked locations in
 * SlotsApp.Data. Most tests drive the host; when one HostRun is run twice, both runs share its
 * data folder, so the second run reads what the first saved. One test instead builds the app in
 * this process through Scene, to read the knobs parsed from a server answer file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Slots.Tests
{
	public class LocationTests
	{
		[Fact]
		public void PurchasedLocationCostsCreditsOnceAndIsKept()
		{
			// One HostRun object is used so that both runs below use the same data folder.
			HostRun host = new HostRun();
			// The location is bought twice in the same run. The first call must succeed, and the
			// balance read after both calls shows the second purchase charged nothing more.
			string output = host.Run("frames 1\ncall SlotsApp.Data PurchaseLocation Casino\ncall SlotsApp.Data PurchaseLocation Casino\ncall App.Player credits\n");
			Assert.Equal("True\n", HostRun.After(output, "call SlotsApp.Data PurchaseLocation Casino"));
			Assert.Equal("2500\n", HostRun.After(output, "call App.Player credits"));
			// This fresh process reads only saved data, so both the purchase and the reduced
			// balance must have been saved.
			output = host.Run("frames 1\ncall SlotsApp.Data isLocationPurchased Casino\ncall App.Player credits\n");
			Assert.Equal("True\n", HostRun.After(output, "call SlotsApp.Data isLocationPurchased Casino"));
			Assert.Equal("2500\n", HostRun.After(output, "call App.Player credits"));
		}

		[Fact]
		public void ServerKnobsAreKeptAsTheirModel()
		{
			Scene.Load();
			string server = Path.Combine(Path.GetTempPath(), "slots-knobs-" + Guid.NewGuid().ToString("N") + ".json");
			File.WriteAllText(server, "{\"knobs\": {\"spin_bonus\": 3}}");
			// SLOTS_SERVER is set before the app is added and a frame runs, then cleared so later
			// tests in this process do not read the file. Tests in this assembly run one at a
			// time, so this change does not reach a test running alongside.
			Environment.SetEnvironmentVariable("SLOTS_SERVER", server);
			Scene.Add<SlotsApp>("App");
			Scene.Start();
			Engine.Frame();
			Environment.SetEnvironmentVariable("SLOTS_SERVER", null);
			// The JSON number 3 comes back boxed as a long, so it is compared with 3L.
			Assert.Equal(3L, SlotsApp.Data.getKnobs().values["spin_bonus"]);
		}

		[Fact]
		public void PurchaseIsRefusedWithTooFewCredits()
		{
			// At 2499 credits the purchase must return False, and the location must stay unbought.
			string output = new HostRun().Run("frames 1\ncall App.Player credits 2499\ncall SlotsApp.Data PurchaseLocation Plato\ncall SlotsApp.Data isLocationPurchased Plato\n");
			Assert.Equal("False\n", HostRun.After(output, "call SlotsApp.Data PurchaseLocation Plato"));
			Assert.Equal("False\n", HostRun.After(output, "call SlotsApp.Data isLocationPurchased Plato"));
		}

		[Fact]
		public void LocationIsUnlockedFromItsLevel()
		{
			// SLOTS_POWER_SPIN is passed as the host argument. Casino stays locked until the
			// player level is set to 40 within the same run.
			string output = new HostRun().Run("frames 1\ncall SlotsApp.Data IsLocationUnlocked Casino\ncall App.Player level 40\ncall SlotsApp.Data IsLocationUnlocked Casino\n", "SLOTS_POWER_SPIN");
			Assert.Equal("False\n", HostRun.After(output, "call SlotsApp.Data IsLocationUnlocked Casino"));
			Assert.Equal("True\n", HostRun.After(output, "call SlotsApp.Data IsLocationUnlocked Casino", 2));
		}

		[Fact]
		public void NewlyUnlockedLocationsAreKeptWithoutDuplicates()
		{
			HostRun host = new HostRun();
			// Tumble is added twice and Stacked once. The list read back must hold each name once,
			// in the order first added.
			host.Run("frames 1\ncall SlotsApp.Data AddNewlyUnlockedLocations Tumble\ncall SlotsApp.Data AddNewlyUnlockedLocations Tumble\ncall SlotsApp.Data AddNewlyUnlockedLocations Stacked\n");
			// This run reads the list before removing Tumble, so its listing still shows both
			// names; the call with the argument 3 then prints Tumble.
			string output = host.Run("frames 1\ncall SlotsApp.Data newlyUnlockedLocations\ncall SlotsApp.Data RemoveNewlyUnlockedLocation Tumble\ncall SlotsApp.Data IsNewMachineUnlocked 3\n", "SLOTS_POWER_SPIN");
			Assert.Equal("Tumble\nStacked\n", HostRun.After(output, "call SlotsApp.Data newlyUnlockedLocations"));
			Assert.Equal("Tumble\n", HostRun.After(output, "call SlotsApp.Data IsNewMachineUnlocked 3"));
			// A third run shows that the removal of Tumble was saved.
			output = host.Run("frames 1\ncall SlotsApp.Data newlyUnlockedLocations\n");
			Assert.Equal("Stacked\n", HostRun.After(output, "call SlotsApp.Data newlyUnlockedLocations"));
		}
	}
}
