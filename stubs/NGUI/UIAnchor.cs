// Replaces NGUI's UIAnchor (written for this project from its callers): screens only read its transform.
// Nothing is drawn, so there is no screen edge to stick to; the anchor keeps the position it was given.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
