/*
 * An MArray of TargetBase that adds nothing of its own: null targets are skipped and bad reads
 * give null.
 */
using UnityEngine;

namespace Sniper.Core.Executable
{
	public class TargetBaseArray : MArray<TargetBase>
	{
	}
}
