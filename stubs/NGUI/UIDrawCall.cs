// Replaces NGUI's UIDrawCall (written for this project from its callers): only the panel clipping modes are used.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, SoftClip }
}
