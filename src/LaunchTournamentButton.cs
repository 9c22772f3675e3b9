using UnityEngine;

/// <summary>
/// A machine's logo on the tournament panel; a click launches the machine.
/// </summary>
public class LaunchTournamentButton : MonoBehaviour
{
	public UISprite logo;
	public string machineName;
	private TournamentGamePanel panel;
	private int index;

	public void init(TournamentGamePanel panel, int index)
	{
		this.panel = panel;
		this.index = index;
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
