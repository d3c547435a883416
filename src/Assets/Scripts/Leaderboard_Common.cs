/*
 * Comparers that order leaderboard data by score. The GPGScore pair compares value, and the
 * Hashtable pair compares the "score" entry after Convert.ToInt32. The Desc versions return -1
 * when x is higher, which puts high scores first. The Asc versions reverse this, and equal scores
 * return 0.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class GPGScoreDesc : IComparer<GPGScore>
{
	public int Compare(GPGScore x, GPGScore y)
	{
		if (x.value > y.value)
		{
			return -1;
		}
		else if (x.value < y.value)
		{
			return 1;
		}
		else
		{			
			return 0;
		}
	}
}

public class GPGScoreAsc : IComparer<GPGScore>
{
	public int Compare(GPGScore x, GPGScore y)
	{
		if (x.value > y.value)
		{
			return 1;
		}
		else if (x.value < y.value)
		{			
			return -1;
		}
		else
		{			
			return 0;
		}
	}
}


public class FacebookFriendScoreDesc : IComparer
{
	public int Compare(object x, object y)
	{
		Hashtable xHash = (Hashtable)x;
		Hashtable yHash = (Hashtable)y;
		
		if (Convert.ToInt32(xHash["score"]) > Convert.ToInt32(yHash["score"]))
		{
			return -1;
		}
		else if (Convert.ToInt32(xHash["score"]) < Convert.ToInt32(yHash["score"]))
		{
			return 1;
		}
		else
		{			
			return 0;
		}
	}
}

public class FacebookFriendScoreAsc : IComparer
{
	public int Compare(object x, object y)
	{
		Hashtable xHash = (Hashtable)x;
		Hashtable yHash = (Hashtable)y;
		
		if (Convert.ToInt32(xHash["score"]) > Convert.ToInt32(yHash["score"]))
		{
			return 1;
		}
		else if (Convert.ToInt32(xHash["score"]) < Convert.ToInt32(yHash["score"]))
		{			
			return -1;
		}
		else
		{			
			return 0;
		}
	}
}
