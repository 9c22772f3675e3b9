using UnityEngine;

/// <summary>
/// Client logging: an error goes to the log and to the server.
/// </summary>
public static class D
{
	public static void LogClientError(string message, Object context)
	{
		Debug.LogError(message, context);
		GameServer.Post("client_error", message);
	}
}
