/*
 * A target type that uses TargetBase behaviour unchanged, with no members of its own.
 */
using UnityEngine;

public class RoundTarget : TargetBase
{
}
