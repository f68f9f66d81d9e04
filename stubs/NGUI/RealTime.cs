// Replaces NGUI's RealTime (written for this project from its callers): frame time that ignores Time.timeScale.
using UnityEngine;

public static class RealTime
{
    public static float deltaTime => Time.unscaledDeltaTime;
}
