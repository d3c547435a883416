/*
 * Works out whether a new score moves the player past someone on the friends leaderboard, and
 * plays the overtaking animation. The static showPositionSwap copies pdm.tempFriendsPlayersInfo,
 * puts in the player's bonus-adjusted score, sorts again and compares the player's old and new
 * positions, returning a PositionSwapData. The component's Start reads a stored result from
 * pdm.tempPositionSwapData, shows the pre-swap rows and plays the animation. playSpiral then
 * switches the rows to the updated ranks and fires the particles. getTabulatedScore scales a score
 * by a bonus factor based on the number of active friends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// meData and themData describe the two rows before the new score, and the Updated fields describe
/// them after it.
/// </summary>
public class PositionSwapData
{
    public GPGScore meData;
    public GPGScore themData;
    public GPGScore meDataUpdated;
    public GPGScore themDataUpdated;
    public bool isSwapTriggered;

    /// <summary>
    /// The Updated fields stay null unless showPositionSwap finds a swap.
    /// </summary>
    public PositionSwapData()
    {
        meData = null;
        themData = null;
        isSwapTriggered = false;
    }
}

public class PositionSwap : MonoBehaviour {

    public LeaderBoardEntryPicture meEntryNode;
    public LeaderBoardEntryPicture themEntryNode;
    public Animation animation;
    public ParticleSystem[] particleSystem;
    public ButtonShareGPGS shareButton;

    private PlayerDataManager pdm;
    private int playerScore;

	// Use this for initialization
	void Start ()
    {
        pdm = PlayerDataManager.Instance;
        pdm.getPlayerData();

        // create game stats data

        GameStats currGameStats = pdm.tempGameStats;

        if (currGameStats == null)
        {
            currGameStats = new GameStats();
        }

        PositionSwapData tempPos = pdm.tempPositionSwapData;

        string meScore = string.Empty;
        string themScore = string.Empty;

        if (tempPos.meData == null)
        {
            meScore = "NULL";
        }
        else
        {
            meScore = tempPos.meData.displayName + ", " + tempPos.meData.value;
        }

        if (tempPos.themData == null)
        {
            themScore = "NULL";
        }
        else
        {
            themScore = tempPos.themData.displayName + ", " + tempPos.themData.value;
        }

        GameHelper.Log("Position swap triggered is " + tempPos.isSwapTriggered
            + ". Me is " + meScore
            + "(" + tempPos.meData.rank + "," + tempPos.meDataUpdated.rank + ")."
            + " Them is " + themScore
            + "(" + tempPos.themData.rank + "," + tempPos.themDataUpdated.rank + ")."
            );

        // The rows first show the ranks from before the new score; playSpiral swaps in the updated
        // ones.
        initNodes(tempPos.meData, tempPos.themData);

        animation.Play("position_swap");
        // Timeline: the jingle plays at 0.5 s, the updated ranks appear at 2.0 s and the particles
        // start at 2.3 s.
        StartCoroutine(playSpiral(tempPos));

        if (shareButton != null)
        {
            shareButton.shareString = "I've overtook " + tempPos.themData.displayName + " in Magic Temple 2. Can you beat my high score?";
        }
    }

    IEnumerator playSpiral(PositionSwapData pData)
    {
        yield return new WaitForSeconds(0.5f);
        AudioManager.playOneShot(AudioManager.Instance.getAudioBank().gameplayMilestoneJingle);
        yield return new WaitForSeconds(1.5f);
        initNodes(pData.meDataUpdated, pData.themDataUpdated);
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < particleSystem.Length; ++i)
        {
            particleSystem[i].Play();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {

	}

    /// <summary>
    /// Both rows get a medal only for ranks 1 to 3, use the raw rank number as text and never use
    /// the coloured background.
    /// </summary>
    void initNodes(GPGScore meInfo, GPGScore themInfo)
    {
        string rankMedalSpriteName = null;

        switch ((int)meInfo.rank)
        {
            case 1:
                rankMedalSpriteName = "rank_medal_1";
                break;
            case 2:
                rankMedalSpriteName = "rank_medal_2";
                break;
            case 3:
                rankMedalSpriteName = "rank_medal_3";
                break;
            default:
                rankMedalSpriteName = null;
                break;
        }

        meEntryNode.updateInfo(meInfo.playerId, meInfo.displayName, (int)meInfo.value, meInfo.avatarUrl, meInfo.rank.ToString(), false, rankMedalSpriteName);



        switch ((int)themInfo.rank)
        {
            case 1:
                rankMedalSpriteName = "rank_medal_1";
                break;
            case 2:
                rankMedalSpriteName = "rank_medal_2";
                break;
            case 3:
                rankMedalSpriteName = "rank_medal_3";
                break;
            default:
                rankMedalSpriteName = null;
                break;
        }

        themEntryNode.updateInfo(themInfo.playerId, themInfo.displayName, (int)themInfo.value, themInfo.avatarUrl, themInfo.rank.ToString(), false, rankMedalSpriteName);
    }

    public static PositionSwapData showPositionSwap(int score)
    {
        PositionSwapData retVal = new PositionSwapData();
        PlayerDataManager pdm = PlayerDataManager.Instance;

        if (pdm.tempFriendsPlayersInfo != null)
        {
            if (pdm.tempFriendsPlayersInfo.Count > 1)
            {
                // The score used for the comparison includes the active-friend bonus.
                int tabulatedScore = getTabulatedScore(score);

                // Sorts the shared list in place, so myIndex below is a position in descending
                // score order.
                pdm.tempFriendsPlayersInfo.Sort(new GPGScoreDesc());

                int myIndex = 0;
                int newRank = 0;
                double currMyScore = 0f;
                double updatedMyScore = 0f;

                List<GPGScore> tempNewList = new List<GPGScore>();

                // Builds copies so that changing the player's value and rank does not alter the
                // shared list; meData still points at the player's original entry.
                for (int i = 0; i < pdm.tempFriendsPlayersInfo.Count; ++i)
                {
                    GPGScore gs = new GPGScore();
                    gs.playerId = pdm.tempFriendsPlayersInfo[i].playerId;
                    gs.value = pdm.tempFriendsPlayersInfo[i].value;
                    gs.avatarUrl = pdm.tempFriendsPlayersInfo[i].avatarUrl;
                    gs.displayName = pdm.tempFriendsPlayersInfo[i].displayName;
                    gs.rank = pdm.tempFriendsPlayersInfo[i].rank;
                    gs.formattedRank = pdm.tempFriendsPlayersInfo[i].formattedRank;

                    tempNewList.Add(gs);

                    if (pdm.tempFriendsPlayersInfo[i].playerId == pdm.playerData.googleId)
                    {
                        myIndex = i;
                        currMyScore = pdm.tempFriendsPlayersInfo[i].value;
                        retVal.meData = pdm.tempFriendsPlayersInfo[i];
                    }
                }

                // The new score replaces the player's old value outright, so the player can also
                // move down.
                tempNewList[myIndex].value = Convert.ToDouble(tabulatedScore);
                tempNewList.Sort(new GPGScoreDesc());


                for (int i = 0; i < tempNewList.Count; ++i)
                {
                    if (tempNewList[i].playerId == pdm.playerData.googleId)
                    {
                        // newRank is a zero-based index; the written rank is one higher.
                        newRank = i;
                        updatedMyScore = tempNewList[i].value;
                        tempNewList[i].rank = newRank + 1;
                    }
                }

                // A swap counts only when the new index is strictly smaller. For example, going
                // from index 3 to index 1 makes index 2 the "them" row: the player just overtaken,
                // now pushed down one place.
                if (newRank < myIndex)
                {
                    retVal.isSwapTriggered = true;
                    retVal.meDataUpdated = tempNewList[newRank];

                    if (newRank + 1 < tempNewList.Count)
                    {
                        retVal.themData = tempNewList[newRank + 1];

                        // A field-by-field copy with rank plus one, so themData keeps the pre-swap
                        // rank for the first display.
                        GPGScore gs = new GPGScore();
                        gs.avatarUrl = retVal.themData.avatarUrl;
                        gs.avatarUrlHiRes = retVal.themData.avatarUrlHiRes;
                        gs.displayName = retVal.themData.displayName;
                        gs.formattedRank = retVal.themData.formattedRank;
                        gs.formattedScore = retVal.themData.formattedScore;
                        gs.leaderboardId = retVal.themData.leaderboardId;
                        gs.playerId = retVal.themData.playerId;
                        gs.rank = retVal.themData.rank;
                        gs.value = retVal.themData.value;
                        gs.writeTimestamp = retVal.themData.writeTimestamp;
                        gs.rank += 1;

                        retVal.themDataUpdated = gs;
                    }

                    return retVal;
                }
                else
                {
                    retVal.isSwapTriggered = false;
                    return retVal;
                }
            }
            else
            {
                retVal.isSwapTriggered = false;
                return retVal;
            }
        }
        else
        {
            retVal.isSwapTriggered = false;
            return retVal;
        }
    }

    /// <summary>
    /// Rounds up after scaling; if the bonus percentage were 50, a score of 200 becomes ceil(200 ×
    /// 1.5) = 300.
    /// </summary>
    public static int getTabulatedScore(int score)
    {
        float bonusFactor = getFriendActiveBonusFactor();

        if (bonusFactor > 1)
        {
            return Mathf.CeilToInt(score * bonusFactor);
        }
        else
        {
            return score;
        }
    }

    /// <summary>
    /// Returns 0 when there is no active-friends list, and 1 plus the percentage divided by 100
    /// otherwise; a factor of 0 or exactly 1 leaves the score unchanged in getTabulatedScore.
    /// </summary>
    public static float getFriendActiveBonusFactor()
    {
        float bonusFactor = 0;

        if (PlayerDataManager.Instance.tempCurrentActiveFriends != null)
        {
            bonusFactor = 1 + (GameHelper.getFriendActiveBonusPercentage(PlayerDataManager.Instance.tempCurrentActiveFriends.Count) / 100f);
        }

        return bonusFactor;
    }
}
