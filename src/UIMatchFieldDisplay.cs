/*
 * Links the match field scroll list to a physics object. Each clip move of the scroll panel pushes
 * rigidbodyLock along x with a velocity change proportional to how far the list moved. SetInfo
 * must be called first, so that OnMove has a scroll view and a starting position.
 */
using UnityEngine;

public class UIMatchFieldDisplay : MonoBehaviour {
	public Rigidbody rigidbodyLock;

    UIScrollView m_uiScrollView;

	[HideInInspector]
    public Camera camLock;

    Vector3 lastPos = Vector3.zero;

    void Awake()
    {
        camLock = transform.Find("Camera Lock").GetComponent<Camera>();
        camLock.depth = -2.0f;
    }

    public void SetInfo(UIScrollView uiScrollView)
    {
        if (null == uiScrollView)
        {
            return;
        }
        m_uiScrollView = uiScrollView;
        m_uiScrollView.panel.onClipMove += OnMove;
        lastPos = m_uiScrollView.transform.localPosition;
    }

    void SetCardLockScroll(float delta = 0)
    {
        // The velocity change is clamped to ±15 per move.
        rigidbodyLock.AddForce(Mathf.Clamp(delta, -15.0f, 15.0f) * Vector3.right, ForceMode.VelocityChange);
    }


    void OnMove(UIPanel mPanel)
    {
        Vector3 pos = m_uiScrollView.transform.localPosition;

        if (m_uiScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            // The move on the scroll axis is scaled by 0.06, so a 100-unit leftward move gives +6.
            // A vertical scroll also pushes along x.
            SetCardLockScroll((lastPos.x - pos.x) * 0.06f);
        }
        else if (m_uiScrollView.movement == UIScrollView.Movement.Vertical)
        {
            SetCardLockScroll((lastPos.y - pos.y) * 0.06f);
        }

        // Storing the position makes each call measure only the move since the previous clip move.
        lastPos = pos;

    }

	public float testForce = 10.0f;
	public Vector3 dir;
    public ForceMode forceMode = ForceMode.Acceleration;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.A)) {
		
			rigidbodyLock.AddForce(testForce * dir, forceMode);
		}
	}


}
