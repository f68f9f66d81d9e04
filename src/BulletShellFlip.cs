/*
 * Flies a shell along a quadratic Bezier curve from a start point through a middle point to an end
 * point, spinning it each frame. When it arrives, it restores its start pose and deactivates
 * itself. StartFlip arms the motion, and Update advances it only while canFlip is set.
 */
using UnityEngine;

public class BulletShellFlip : MonoBehaviour {

    private bool canFlip;
    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 midPos;
    private Quaternion startRotation;
    float t = 0;
    private float speed;
    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// 开始飞散
    /// </summary>
    /// <param name="s">子弹位置</param>
    /// <param name="m">中间点</param>
    /// <param name="e">结束点</param>
    public void StartFlip(Vector3 s, Vector3 m, Vector3 e, float sp = 1)
    {
        canFlip = true;
        // s is taken in the parent's local space, while m and e are used directly as world
        // positions.
        startPos = transform.parent.TransformPoint(s);
        startRotation = transform.rotation;
        midPos = m + Vector3.zero;
        endPos = e + Vector3.zero;
        speed = sp;
        t = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!canFlip)
        {
            return;
        }
        Rotate();
        SetPos();
    }

    /// <summary>
    /// The rate is 40 * (t - 0.5) squared, clamped to at least 3. It is 10 at both ends and 3 near
    /// the middle, so the shell moves fastest leaving and arriving.
    /// </summary>
    float Speed(float t)
    {
        float s = 10f;
        t = t - 0.5f;
        float fs = t * t * 4f * s;
        return Mathf.Max(fs, 3f);
    }

    private void SetPos()
    {
        t += Time.deltaTime * Speed(t) * speed;
        if (t > 1)
        {
            t = 1;
            canFlip = false;
        }
        transform.position = SecondOrderBezzier.BezzierLerp_V3(startPos, midPos, endPos, t);
        // After finishing, the shell goes back to its start position and rotation and is disabled,
        // so the next StartFlip begins from a clean pose.
        if (!canFlip)
        {
            transform.position = startPos;
            transform.rotation = startRotation;
            gameObject.SetActive(false);
        }
    }

    private void Rotate()
    {
        // The spin is per frame rather than per second, so its speed follows the frame rate.
        transform.Rotate(Vector3.one * 15f);
    }
}
