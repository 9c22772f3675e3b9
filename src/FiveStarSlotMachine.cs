/// <summary>
/// Five Star: its free spins end with the choice of a bonus (FreeSpinUI).
/// </summary>
public class FiveStarSlotMachine : SlotMachine
{
}
