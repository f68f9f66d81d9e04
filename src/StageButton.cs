/*
 * Component holding a public button index, with an empty Start.
 */
using UnityEngine;

public class StageButton : MonoBehaviour
{
    public int buttonIndex = 0;
    private UISprite btnSprite;
    private UILabel btnLabel;

    void Start()
    {
    }
}
