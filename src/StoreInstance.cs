using UnityEngine;

// This class is deprecated and will be removed at some point. Use StoreRoot instead!
public class StoreInstance : MonoBehaviour
{
}
