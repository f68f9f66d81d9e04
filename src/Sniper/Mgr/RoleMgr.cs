/*
 * Maps an arena AI avatar id to a role id: 2, 4 and 5 map to fixed roles.
 */
using System;
using System.Collections.Generic;
using Sniper.ProtoBuf;
using Sniper.Util;
using UnityEngine;

namespace Sniper.Mgr
{
	public class RoleMgr : BaseMgr<RoleMgr>
	{
		/// <summary>
		/// 角色Id对应的role的Id，玩家模拟的正式玩家头像Id
		/// </summary>
		Dictionary<int, int> map_RoleIds = new Dictionary<int, int> (){
			{ 2, 10001 },
			{ 4, 10002 },
			{ 5, 10003 }
		};

		int[] roleIds = new int[] { 10001, 10002, 10003 };

		/// <summary>
		/// 竞技场AI角色对应的玩家模拟的正式玩家头像
		/// </summary>
		/// <returns>The role identifier of avatar.</returns>
		/// <param name="avatarID">Avatar I.</param>
		public int GetRoleIdOfAvatar (int avatarID)
		{
			if (map_RoleIds.ContainsKey (avatarID)) {
				return map_RoleIds [avatarID];
			}
			// Any other id gets one of the three role ids at random, since the integer Range
			// excludes its upper bound.
			return roleIds [UnityEngine.Random.Range (0, roleIds.Length)];
		}
	}
}
