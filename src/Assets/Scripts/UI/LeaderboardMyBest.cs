/*
 * Lists the player's locally saved best scores as numbered rows in an NGUI grid, highest score
 * first. refresh builds the list only the first time it is called, reading
 * playerData.localHighscores. initializeLeaderboard sorts that list in place with MyBestScoreDesc,
 * and createSingleBoardEntry instantiates one row per score showing rank, score, combo and play
 * time. Rows here are created from a prefab path and destroyed immediately rather than pooled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One locally recorded run; timePlayed is read as seconds when it is formatted.
/// </summary>
public class MyBestScore
{
    public int score;
    public float timePlayed;
    public int comboCount;
}

public class MyBestScoreDesc : IComparer<MyBestScore>
{
    /// <summary>
    /// Returns -1 when x scores higher, so List.Sort puts higher scores first; equal scores return
    /// 0, and List.Sort does not keep their original order.
    /// </summary>
    public int Compare(MyBestScore x, MyBestScore y)
    {
        if (x.score > y.score)
            return -1;

        if (x.score < y.score)
            return 1;

        return 0;
    }
}

public class LeaderboardMyBest : MonoBehaviour
{
    public UIGrid grid;
    public GameObject loadingMessage;
    public UILabel generalInfoLabel;
    public string entryNodePrefabTextOnly = "/LeaderBoardEntryTextOnlyLocalScore";

    /// <summary>
    /// Set after the first refresh; later refresh calls leave the existing rows untouched.
    /// </summary>
    private bool isInitialized;
    public UIPanel parentPanel;


	void Start ()
    {
    }

    public void deleteAllEntries()
    {
        if (grid == null)
        {
            return;
        }

        // The result includes the grid itself and nested children in depth-first order. Walking it
        // backwards destroys children before their parents, so no entry refers to an object
        // already destroyed with its parent.
        Transform[] childTransform = grid.gameObject.GetComponentsInChildren<Transform>();

        for (int i = childTransform.Length - 1; i >= 0; --i)
        {
            if (childTransform[i].gameObject != grid.gameObject)
            {
                DestroyImmediate(childTransform[i].gameObject);
            }
        }
    }

    public void toggleMessage(bool isLoading, string messageStr = "", bool isHideAll = false)
    {
        try
        {
            if (isHideAll)
            {
                loadingMessage.SetActive(false);
                generalInfoLabel.gameObject.SetActive(false);
                return;
            }
            if (isLoading)
            {
                loadingMessage.SetActive(true);
                generalInfoLabel.gameObject.SetActive(false);
            }
            else
            {
                loadingMessage.SetActive(false);
                generalInfoLabel.gameObject.SetActive(true);
                generalInfoLabel.text = messageStr;
            }
        }
        catch (MissingReferenceException)
        {
            // This means that the user close the overlay while it is still loading

            GameHelper.LogError("Leaderboard already deleted/closed.");
        }
    }

    public void refresh()
    {
        if(!isInitialized)
        {
            deleteAllEntries();
            // With isLoading true the message text is not used; only the loading indicator shows.
            toggleMessage(true, "Loading scores...");

            initializeLeaderboard(PlayerDataManager.Instance.playerData.localHighscores);
            isInitialized = true;
        }
    }

    void Update ()
    {
	
	}
	
	public void initializeLeaderboard(List<MyBestScore> bestScores)
    {
        if (grid == null)
        {
            return;
        }

        deleteAllEntries();


        if (bestScores != null)
        {
            if (bestScores.Count == 0)
            {
                toggleMessage(false, "You don't have any recorded scores currently!");
            }
            else
            {
                toggleMessage(false, string.Empty);

                // Sorts the saved list itself, so playerData.localHighscores stays in descending
                // order afterwards.
                bestScores.Sort(new MyBestScoreDesc());

                for (int i = 0; i < bestScores.Count; ++i)
                {
                    // Ranks are 1-based: the top score is rank 1.
                    int currentIndex = i + 1;
                    createSingleBoardEntry(bestScores[i], currentIndex);
                }
            }
        }
        else
        {
            toggleMessage(false, "You don't have any recorded scores currently!");
        }

        grid.Reposition();
    }		
	
	public void createSingleBoardEntry(MyBestScore currBestScore
		, int currentRank)
    {
        // The field starts with a slash, so the resulting path is
        // "Prefabs/Classic/LeaderBoardEntryTextOnlyLocalScore".
        GameObject newBoardObj = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic" + entryNodePrefabTextOnly, grid.gameObject.transform);

        newBoardObj.transform.localScale = Vector3.one;
        
        LeaderBoardEntryMyBestScore boardEntry = newBoardObj.GetComponent<LeaderBoardEntryMyBestScore>();
                
        int scoreValue = currBestScore.score;
        int comboValue = currBestScore.comboCount;
        TimeSpan ts = TimeSpan.FromSeconds(currBestScore.timePlayed);
        // Minutes are not wrapped at an hour: 125 seconds gives "2:05", and 3725 seconds gives
        // "62:05".
        string playTimeValue = ((int)ts.TotalMinutes).ToString("D") + ":" + ts.Seconds.ToString("D2");
        string formattedRank = currentRank.ToString();
        // Even ranks get the striped background, as in the global list.
        bool isBgColored = currentRank % 2 == 0 ? true : false;
        
        string rankMedalSpriteName = null;
        switch (currentRank)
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
        }

        
        boardEntry.updateInfo(scoreValue, comboValue, playTimeValue, formattedRank, isBgColored, rankMedalSpriteName);
    }
}
