/*
 * Builds an avatar picker with one clickable child per sprite in the first child's atlas, then
 * highlights whichever child the base centring logic settles on. Start clones the template child,
 * assigns sprite names in atlas order and, at the end of the frame, asks the nearest
 * UIPlayerProfile ancestor to centre on the player's current avatar, because that profile's lookup
 * needs AvatarSpriteList to be filled. LateUpdate reacts only when the centred child changes,
 * retints every child and then raises onCenterChange.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICenterOnAvatar : UICenterOnChild
{
	public delegate void OnCenterChangeDel();  
    
    List< GameObject > avatarsList;
		
    List<UISprite> avatarSpriteList;
    public List< UISprite > AvatarSpriteList{ get{ return avatarSpriteList; }}
    Color inactiveCol = new Color(0.5f, 0.5f, 0.5f, 1);

	public OnCenterChangeDel onCenterChange;

	GameObject oldCenterOnObj;
	
    void Start()
    {
        avatarsList = new List<GameObject>();
        avatarSpriteList = new List<UISprite>();
		
		GameObject firstChildObj = transform.GetChild( 0 ).gameObject;
        avatarsList.Add( firstChildObj );
        avatarSpriteList.Add(firstChildObj.GetComponent<UISprite>());
		
		ButtonBase buttonBase = ButtonBase.SetClickEvent(firstChildObj, OnAvatarClick, ButtonBase.TweenType.TweenColor);
		buttonBase.tweenerType = ButtonBase.TweenType.None;
		
		List<UISpriteData> spList = avatarSpriteList[0].atlas.spriteList;
        // Starts at 1 because the existing first child serves as entry 0; an atlas of 8 sprites
        // yields the original child plus 7 clones.
        for ( int i = 1; i < spList.Count; ++i )
        {
            GameObject newGO = Instantiate(firstChildObj) as GameObject;
			newGO.transform.parent = transform;
			newGO.transform.localPosition = Vector3.zero;
			newGO.transform.localScale = Vector3.one;
			
            avatarsList.Add( newGO );
            avatarSpriteList.Add(newGO.GetComponent<UISprite>());

			buttonBase = ButtonBase.SetClickEvent(newGO, OnAvatarClick, ButtonBase.TweenType.TweenColor);
			buttonBase.tweenerType = ButtonBase.TweenType.None;			
        }	
		
        for ( int i = 0; i < spList.Count; ++i )
        {
			avatarSpriteList[ i ].spriteName = spList[ i ].name;
        }

        UIGrid grid = transform.GetComponent<UIGrid>();
        grid.Reposition();
		StartCoroutine(UpdataVal());
    }

	IEnumerator UpdataVal()
	{
		// Waits until the end of the frame, then walks up the parents; the search stops at the
		// first transform carrying UIPlayerProfile or after the root.
		yield return new WaitForEndOfFrame();

		Transform tParent = transform;
		UIPlayerProfile profile;
		do
		{
			profile = tParent.gameObject.GetComponent<UIPlayerProfile>();
			if(null != profile)
			{
				break;
			}
			tParent = tParent.parent;
		}
		while(null != tParent);
		if(null != profile)
		{
			profile.UpdateVal();
		}
	}

    void LateUpdate()
    {
		// oldCenterOnObj holds the last handled target, so the tweens and the callback fire once
		// per change rather than every frame.
		if( oldCenterOnObj == centeredObject )
		{
			return;
		}
		
        for ( int i = 0; i < avatarsList.Count; ++i)
        {
            if ( avatarsList[ i ] == centeredObject )
            {
				// The centred child tweens to full size and white over 0.3 s, and all others tween
				// to 0.9 scale and grey.
				TweenScale.Begin(avatarsList[ i ], 0.3f, Vector3.one);
				TweenColor.Begin(avatarsList[ i ], 0.3f, Color.white);
            }
            else
            {
				TweenScale.Begin(avatarsList[ i ], 0.3f, Vector3.one * 0.9f);
				TweenColor.Begin(avatarsList[ i ], 0.3f, inactiveCol);
            }            
        }
		
		if (onCenterChange != null) onCenterChange();
		
		oldCenterOnObj = centeredObject;
    }
	
    void OnAvatarClick(ButtonBase btnBase)
    {
		// Clicking the avatar that is already centred does nothing.
		if( centeredObject == btnBase.gameObject )
		{
			return;
		}
		CenterOn(btnBase.transform);
    }	
}
