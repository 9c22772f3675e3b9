// Plain stand-in for the in-app purchase SDK's purchase handler base (not rebuilt). The game's
// purchase flow (PurchasesService) calls ProcessPurchase or HandlePurchaseFailed by name on each
// handler in the scene.
using UnityEngine;

public class DefaultHandler : MonoBehaviour
{
}
