/*
 * Checks that data-bound labels stay empty until the data is in place two frames later, then show
 * player, level, store and contact values, with a message text for an unknown key, and checks
 * getDataForKey for a store index, missing arguments and a VIP player.
 */
using Xunit;

namespace Slots.Tests
{
	public class DataLabelTests
	{
		[Fact]
		public void LabelsShowTheirDataOnceItIsReady()
		{
			string output = new HostRun().Run("show Labels/player_credits\nframes 2\nshow Labels\n");
			// Shown before any frame has run, the label is still empty.
			Assert.Equal("Labels/player_credits on \"\"\n", HostRun.After(output, "show Labels/player_credits"));
			string labels = HostRun.After(output, "show Labels");
			Assert.Contains("Labels/player_level on \"1\"", labels);
			Assert.Contains("Labels/player_credits on \"5000\"", labels);
			Assert.Contains("Labels/level_credits on \"+1000\"", labels);
			Assert.Contains("Labels/credit_store_price on \"1.99\"", labels);
			Assert.Contains("Labels/credit_store_id on \"slots_credits1\"", labels);
			Assert.Contains("Labels/contact_email on \"support@example.com\"", labels);
			// A key with no data shows the handler's message as the label text rather than a
			// blank.
			Assert.Contains("Labels/player_mood on \"DataHandler. No data for key player_mood\"", labels);
			Assert.Contains("Receiver: OnLabelBound reached", HostRun.After(output, "frames 2"));
		}

		[Fact]
		public void DataForKeyCountsStoreIndexesFromOneAndWritesVipsToTheirAddress()
		{
			string output = new HostRun().Run("frames 2\ncall SlotsApp.Data getDataForKey credit_store_sale_price 4 -\ncall SlotsApp.Data getDataForKey credit_store_credits - -\ncall App.Player TotalPurchase 150\ncall SlotsApp.Data getDataForKey contact_email - -\n");
			Assert.Equal("19.99\n", HostRun.After(output, "call SlotsApp.Data getDataForKey credit_store_sale_price 4 -"));
			// A store key given "-" for both arguments ends in ArgumentNullException, printed as
			// an error line while the run goes on.
			Assert.StartsWith("Error: ArgumentNullException", HostRun.After(output, "call SlotsApp.Data getDataForKey credit_store_credits - -"));
			// After a total purchase of 150 the contact address becomes the VIP one.
			Assert.Equal("vip@example.com\n", HostRun.After(output, "call SlotsApp.Data getDataForKey contact_email - -"));
		}
	}
}
