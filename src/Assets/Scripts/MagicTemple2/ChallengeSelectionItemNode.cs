/*
 * A row in the opponent picker. It holds the ChallengePotentialOpponentData it represents, handed
 * back by getChallengeOpponentData. updateInfo stores the shown id, name and score, loads the
 * picture through NetworkImage's cache and puts the name on the label.
 */
using UnityEngine;

public class ChallengeSelectionItemNode : MonoBehaviour {
    public UILabel nameLabel;
    public NetworkImage image;
    private ChallengePotentialOpponentData opponentData;
    private string cyrivoId;
    private string username;
    private int highscore;
    
	void Start () {
	
	}
	
	void Update () {
	
	}
    
    public void setChallengeOpponentData(ChallengePotentialOpponentData data)
    {
        this.opponentData = data;
    }
    
    public ChallengePotentialOpponentData getChallengeOpponentData()
    {
        return this.opponentData;
    }
    
    public void updateInfo(string userCyrivoId, string userNickname, int userHighscore, string imageUrl = null)
    {
        this.cyrivoId = userCyrivoId;
        this.username = userNickname;
        this.highscore = userHighscore;
        
        image.checkCacheAndLoadImage(null, imageUrl);
        nameLabel.text = username;
    }
}
