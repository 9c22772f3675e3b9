/*
 * Static hooks and login strings shared through the class, plus a serialized reference to a
 * screen-blocker object.
 */
using System; // For Action<>
using UnityEngine;

public class FacebookEditorController : MonoBehaviour {
    /// <summary>
    /// Empty-lambda defaults let callers invoke these hooks before anything is assigned, with no
    /// null check.
    /// </summary>
    public static Action doFBEditorLogin = () => { };
    public static Action loginPressed = () => { };
    public static Action cancelPressed = () => { };
    public static Action<string,string> loginComplete = ( a, b ) => { };

    public static string userId = string.Empty;
    public static string token = string.Empty;
    
    public GameObject wholeScreenBlocker;
}
