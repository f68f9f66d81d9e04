/*
 * PanelBase subclass that adds no members and overrides nothing.
 */
using UnityEngine;


public class UIScreenListener : PanelBase
{
}
