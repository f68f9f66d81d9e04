/*
 * Drives a paged offer strip: the back and forward buttons center the neighbouring grid child
 * through UICenterOnChild, and Refresh works out which child is centered, writes an "OFFER
 * n/total" label and hides each button at its end of the strip. Awake wires the buttons and, when
 * m_ScrollView is assigned, takes the grid and centering component from its first child and runs
 * Refresh on every panel clip move. The first Refresh is deferred to the end of the first frame so
 * centering has settled. currentIndex is written only by Refresh and read by both click handlers.
 */
using UnityEngine;
using System.Collections;


public class OfferPageTurn : MonoBehaviour
{
    private Transform tBtnBack;
    private Transform tBtnForward;
    private UILabel labOfferPage;

    public UIScrollView m_ScrollView;
    private UIGrid m_Grid;
    private UICenterOnChild m_CenterOnChild;
    /// <summary>
    /// Index of the centered grid child; it keeps its last value when no child matches the centered
    /// object in Refresh.
    /// </summary>
    private int currentIndex = 0;

    void Awake()
    {
        tBtnBack = transform.Find("Back");
        tBtnForward = transform.Find("Forward");
        labOfferPage = transform.Find("LabOfferPage").GetComponent<UILabel>();

        ButtonBase.SetClickEvent(tBtnBack.GetChild(0), OnClickBack, ButtonBase.TweenType.TweenScale);
        ButtonBase.SetClickEvent(tBtnForward.GetChild(0), OnClickForward, ButtonBase.TweenType.TweenScale);
        if (null != m_ScrollView)
        {
            m_Grid = m_ScrollView.transform.GetChild(0).GetComponent<UIGrid>();
            m_CenterOnChild = m_ScrollView.transform.GetChild(0).GetComponent<UICenterOnChild>();
            m_ScrollView.panel.onClipMove += OnMove;
        }

        StartCoroutine(AfterStart());
    }

    void OnClickBack(ButtonBase button)
    {
        if (currentIndex >= 1)
        {
            // Centers the previous child, then refreshes right away so the label and buttons
            // reflect the new target.
            m_CenterOnChild.CenterOn(m_Grid.transform.GetChild(currentIndex - 1));
            Refresh();
        }
    }

    void OnClickForward(ButtonBase button)
    {
        // Needs at least two children and a next child; with 3 children, forward acts only from
        // index 0 or 1.
        if (currentIndex < m_Grid.transform.childCount - 1 && m_Grid.transform.childCount > 1)
        {
            m_CenterOnChild.CenterOn(m_Grid.transform.GetChild(currentIndex + 1));
            Refresh();
        }
    }
    void OnMove(UIPanel panel)
    {
        Refresh();
    }
    IEnumerator AfterStart()
    {
        yield return new WaitForEndOfFrame();
        Refresh();
    }
    public void Refresh()
    {
        for (int i = 0; i < m_Grid.transform.childCount; ++i)
        {
            if (object.ReferenceEquals(m_CenterOnChild.centeredObject, m_Grid.transform.GetChild(i).gameObject))
            {
                currentIndex = i;
                break;
            }
        }
        // The page number is clamped into 1..childCount; with index 2 of 3 children the label
        // reads "OFFER 3/3".
        labOfferPage.text = "OFFER " + Mathf.Clamp(currentIndex + 1, 1, m_Grid.transform.childCount) + "/" + m_Grid.transform.childCount;

        // Back is hidden on the first page; the activeSelf checks mean SetActive is called only
        // when the state actually changes.
        if (currentIndex <= 0)
        {
            if (tBtnBack.gameObject.activeSelf)
            {
                BubbleTools.SetActive(tBtnBack.gameObject, false, true);
            }
        }
        else if (currentIndex > 0 && m_Grid.transform.childCount > 1 && !tBtnBack.gameObject.activeSelf)
        {
            BubbleTools.SetActive(tBtnBack.gameObject, true, true);
        }

        // Forward is hidden on the last page, which includes a single-child grid because index 0
        // >= 1 - 1.
        if (currentIndex >= m_Grid.transform.childCount - 1)
        {
            if (tBtnForward.gameObject.activeSelf)
            {
                BubbleTools.SetActive(tBtnForward.gameObject, false, true);
            }
        }
        else if (currentIndex < m_Grid.transform.childCount - 1 && m_Grid.transform.childCount > 1 && !tBtnForward.gameObject.activeSelf)
        {
            BubbleTools.SetActive(tBtnForward.gameObject, true, true);
        }
    }
}
