using UnityEngine;

/// <summary>
/// A machine's logo on the tournament panel; a click launches the machine.
/// </summary>
public class LaunchTournamentButton : MonoBehaviour
{
	public UISprite logo;
	public string machineName;
	public int slot;
	private TournamentGamePanel panel;

	public void init(TournamentGamePanel panel, int index)
	{
		this.panel = panel;
		slot = index;
	}

	public void setLevel(string machineName)
	{
		this.machineName = machineName;
		logo.spriteName = machineName;
	}

	void OnClick()
	{
		panel.LaunchMachine(machineName);
	}
}
