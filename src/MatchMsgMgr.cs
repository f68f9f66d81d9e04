using UnityEngine;

using Google.ProtocolBuffers;
using Protocol;

public class MatchMsgMgr
{
}
