/*
 * Records a friend's id together with when that friend was last invited.
 */
using System;

public class FriendInviteInfo
{
	public string friendId;
	public DateTime lastInvite;
}
