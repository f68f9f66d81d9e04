/*
 * Keeps an NGUI scroll view's panel sized to its content and springs the content back into place
 * after each drag. Start hooks OnDragFinished, records the panel's starting bottom anchor offset
 * and runs SetScrollView half a second later. SpringResetPosition runs on every finished drag and
 * ends by calling SetScrollView again. For horizontal movement the clip width follows the content
 * width; for vertical movement the bottom anchor is set from the count of active grid items and is
 * never lower than the recorded starting value.
 */
using UnityEngine;

public class ScrollViewResetHelper : MonoBehaviour
{
  public UIScrollView scrollView;
  private UIPanel mPanel;

  private int originBottomabsolute;

  void Start()
  {
    if(null == scrollView)
    {
      scrollView = this.gameObject.GetComponent<UIScrollView>();
    }

    scrollView.onDragFinished += OnDragFinished;

    // Read before SetScrollView first changes the anchor, so it stays the lower limit for every
    // later bottom-anchor value.
    originBottomabsolute = scrollView.panel.bottomAnchor.absolute;

    StartCoroutine(AfterStart(0.5f));
  }

  System.Collections.IEnumerator AfterStart(float delay)
  {
    yield return new WaitForSeconds(delay);

    SetScrollView();
  }

  void OnDragFinished()
  {
    SpringResetPosition();
  }

  void SetScrollView()
  {
    scrollView.dragEffect = UIScrollView.DragEffect.Momentum;

    if(UIScrollView.Movement.Horizontal == scrollView.movement)
    {
      float boundSizeX = scrollView.bounds.size.x;

      if (scrollView.panel.clipping == UIDrawCall.Clipping.SoftClip)
      {
        boundSizeX += scrollView.panel.clipSoftness.x * 2f;
      }

      Vector4 panelBaseClipRegin = scrollView.panel.finalClipRegion;
      // z is the clip width. For example, content 400 wide with softness 10 gives (400 + 20) * 1.5
      // = 630.
      panelBaseClipRegin.z = boundSizeX * 1.5f;

      scrollView.panel.baseClipRegion = panelBaseClipRegin;
    }
    else if(UIScrollView.Movement.Vertical == scrollView.movement)
    {
      int basicNum = 0;

      UIGrid tempUIGrid = scrollView.transform.GetChild(0).GetComponent<UIGrid>();

      if (null != tempUIGrid)
      {
        for (int i = 0, max = tempUIGrid.transform.childCount; i < max; i++)
        {
          if (NGUITools.GetActive(tempUIGrid.transform.GetChild(i).gameObject))
          {
            basicNum++;
          }
        }

        float boundSizeY = scrollView.bounds.size.y;
        // With 4 active items, factor is 6 / 4 = 1.5, so 400 of content height counts as 600.
        float factor = (basicNum + 2) / (float) basicNum;

        int topabsolute = scrollView.panel.topAnchor.absolute;
        // Takes the higher of the two values. For example, top 0, scaled height 600 and a starting
        // bottom of -300 give -600, which is not above -300, so -300 is kept and the spring effect
        // is switched on below.
        int temporigin = topabsolute - (int) (boundSizeY * factor) > originBottomabsolute ? topabsolute - (int) (boundSizeY * factor) : originBottomabsolute;
        int origin = temporigin;
        origin = temporigin;
        if (topabsolute - (int) (boundSizeY * factor) > originBottomabsolute)
        {
          scrollView.dragEffect = UIScrollView.DragEffect.Momentum;
        }
        else
        {
          scrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        }

        scrollView.panel.bottomAnchor.absolute = origin;
      }
    }
  }

  public void SpringResetPosition()
  {
    // Acts only on an axis that can move while the scroll view reports that it should not.
    if(!scrollView.shouldMoveHorizontally && scrollView.canMoveHorizontally ||
      !scrollView.shouldMoveVertically && scrollView.canMoveVertically)
    {
      if (null == mPanel)
      {
        mPanel = this.GetComponent<UIPanel>();
      }

      scrollView.DisableSpring();

      Bounds b = scrollView.bounds;

      // Content with zero width or height is left where it is, after the spring has already been
      // disabled.
      if (b.min.x == b.max.x || b.min.y == b.max.y) return;

      Vector4 rg = mPanel.finalClipRegion;

      float hw = rg.z * 0.5f;
      float hh = rg.w * 0.5f;

      float left = b.min.x + hw;
      float right = b.max.x - hw;
      float bottom = b.min.y + hh;
      float top = b.max.y - hh;

      if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
      {
        left -= mPanel.clipSoftness.x;
        right += mPanel.clipSoftness.x;
        bottom -= mPanel.clipSoftness.y;
        top += mPanel.clipSoftness.y;
      }

      Vector2 co = NGUIMath.GetPivotOffset(scrollView.contentPivot);

      // Target content point from the pivot: a top-left pivot (0, 1) gives x0 = left and y0 = top.
      float x0 = Mathf.Lerp(left, right, co.x);
      float y0 = Mathf.Lerp(top, bottom, 1f - co.y);

      Vector3 sp = scrollView.transform.localPosition;

      if (scrollView.canMoveHorizontally)
      {
        sp.x += rg.x - x0;
      }

      if (scrollView.canMoveVertically)
      {
        sp.y += rg.y - y0;
      }

      SpringPanel.Begin(this.gameObject, sp, 10f);

      SetScrollView();
    }
  }
}
