/// <summary>
/// The scenes: START is the lobby, GAME a machine.
/// </summary>
public enum SceneEnum
{
	START,
	GAME
}
