/*
 * An MArray of GameObjects that adds no members, so nulls are skipped and bad reads give null.
 */
using UnityEngine;

namespace Sniper.Core.Executable
{
	public class GameObjectArray : MArray<GameObject>
	{
	}
}
