/*
 * Declares a class with no members, state or behavior.
 */
using UnityEngine;

using Google.ProtocolBuffers;

public class MatchMsgMgr
{
}
