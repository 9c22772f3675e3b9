/*
 * Checks SlotMachine's spin tokens and its spin evaluation. The Screen subclass fills the symbol
 * grid directly, so each evaluation test starts from a known screen. Tokens are queued, peeked
 * with NextToken, and used up with StartSpin.
 */
using Xunit;

namespace Slots.Tests
{
	public class SlotMachineTests
	{
		/// <summary>A machine whose screen a test sets, a row of symbols at a time.</summary>
		class Screen : SlotMachine
		{
			/// <summary>
			/// Each string is one row, top row first, with cells separated by single spaces; cell n
			/// goes to reel n. For example, the row "bell bell bell lemon bar" fills reels 0 to 4
			/// of row 0.
			/// </summary>
			public Screen(params string[] rows)
			{
				for (int row = 0; row < rows.Length; row++)
				{
					string[] cells = rows[row].Split(' ');
					for (int reel = 0; reel < cells.Length; reel++)
					{
						symbols[reel, row] = cells[reel];
					}
				}
			}
		}

		[Fact]
		public void RespinsGoBeforeFreeSpinsAndEachSpinTakesOneToken()
		{
			// A new machine with nothing queued reports NORMAL. The respin queued after two free
			// spins is still taken first, and each StartSpin uses one token, so after three spins
			// none are left.
			SlotMachine machine = new SlotMachine();
			Assert.Equal(SlotMachine.SpinType.NORMAL, machine.NextToken());
			machine.QueueTokens(SlotMachine.SpinType.FREESPIN, 2);
			machine.QueueTokens(SlotMachine.SpinType.RESPIN, 1);
			Assert.Equal(SlotMachine.SpinType.RESPIN, machine.NextToken());
			machine.StartSpin();
			Assert.Equal(SlotMachine.SpinType.RESPIN, machine.spinType);
			Assert.Equal(2, machine.GetTokenCount(SlotMachine.SpinType.FREESPIN));
			machine.StartSpin();
			machine.StartSpin();
			Assert.Equal(SlotMachine.SpinType.FREESPIN, machine.spinType);
			Assert.Equal(SlotMachine.SpinType.NORMAL, machine.NextToken());
		}

		[Fact]
		public void LinesPayFromTheLeftWithWildsStandingIn()
		{
			Screen machine = new Screen(
				"bell bell bell lemon bar",
				"wild cherry lemon bell seven",
				"seven bar cherry seven lemon");
			machine.bet = 2;
			machine.EvaluateSpin();
			ReelWinProperties top = machine.wins.Find(win => win.lineNumber == 2);
			Assert.Equal(20, top.amount);
			Assert.Equal(3, top.cells.Count);
			ReelWinProperties wild = machine.wins.Find(win => win.lineNumber == 6);
			Assert.Equal(20, wild.amount);
			Assert.Equal(new[] { 0, 1 }, wild.cells[0]);
			Assert.DoesNotContain(machine.wins, win => win.lineNumber == 1 || win.lineNumber == 8);
		}

		[Fact]
		public void ThreeFreeSpinSymbolsQueueFreeSpins()
		{
			// The freespin symbols sit on reels 0 and 4 of row 0 and on reel 2 of row 2. They
			// count wherever they are on the screen, not only along one line.
			Screen machine = new Screen(
				"freespin lemon bell cherry freespin",
				"cherry bar lemon cherry seven",
				"bar lemon freespin bell bar");
			machine.EvaluateSpin();
			// The 5 free spins gained are both counted and queued as FREESPIN tokens, and the
			// first win's text shows them as +5.
			Assert.Equal(5, machine.freespinsGained);
			Assert.Equal(5, machine.GetTokenCount(SlotMachine.SpinType.FREESPIN));
			Assert.Equal("+5", machine.wins[0].symbolText);
		}
	}
}
