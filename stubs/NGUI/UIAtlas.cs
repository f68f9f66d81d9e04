// Replaces NGUI's UIAtlas (written for this project from its callers): the sprite list and the material.
// There is no art here, so an atlas holds the sprites it was given and nothing else.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    public Material spriteMaterial;
}
