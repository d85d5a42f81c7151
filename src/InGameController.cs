using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
/// <summary>
/// Deals the players into two decks, puts a pair of cards on the table each round, decides the
/// round on the chosen stat and ends the match when a deck is empty.
/// </summary>
public class InGameController : MonoBehaviour {
	public const string PLAYER = "Player";
	public const string OPPONENT = "Opponent";
	// One clip for each PLAYER_STATES value, in that order.
	public AnimationClip[] playerClips;
	public GameObject playerCardPrefab;
	public GameObject opponentCardPrefab;
	public List<Player> playerDeck = new List<Player>();
	public List<Player> opponentDeck = new List<Player>();
	public Player currentPlayer;
	public Player OpponentPlayer;
	public GameObject currentlyHitObject;
	public bool canPlayAnimation;
	public bool isPlayerTurn;
	public bool isOpponentTurn;
	public bool checkThegameDecision;
	public bool gameDecisionDone;
	public bool isPlayerWin;
	public bool LoseTheBet;
	public bool optionSelected;
	public bool opponentCardOpened;
	
	private static InGameController _instance = null;
	
	public static InGameController SharedInstance{
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(InGameController)) as InGameController;
			}
			return _instance;
		}
		set{
			_instance = value;
		}
	}
	
	void Start () 
	{
		// One player a line: playerType,PlayerName,BattingAvg,BowlingAvg,EconomyRate,Runs,Strikerate,Wickets
		List<Player> players = new List<Player>();
		foreach(string line in ((TextAsset)Resources.Load("Players")).text.Split('\n'))
		{
			string[] field = line.Trim().Split(',');
			if(field.Length < 8)
				continue;
			Player player = new Player();
			player.playerType = field[0];
			player.PlayerName = field[1];
			player.BattingAvg = float.Parse(field[2],CultureInfo.InvariantCulture);
			player.BowlingAvg = float.Parse(field[3],CultureInfo.InvariantCulture);
			player.EconomyRate = float.Parse(field[4],CultureInfo.InvariantCulture);
			player.Runs = int.Parse(field[5]);
			player.Strikerate = float.Parse(field[6],CultureInfo.InvariantCulture);
			player.Wickets = int.Parse(field[7]);
			players.Add(player);
		}
		for(int i=players.Count-1;i>0;i--)
		{
			int j = UnityEngine.Random.Range(0,i+1);
			Player swap = players[i];
			players[i] = players[j];
			players[j] = swap;
		}
		for(int i=0;i<players.Count;i++)
		{
			if(i%2==0)
				playerDeck.Add(players[i]);
			else
				opponentDeck.Add(players[i]);
		}
		isPlayerTurn = true;
		isOpponentTurn = false;
		putCardsOnTable();
		canPlayAnimation = true;
	}
	
	void putCardsOnTable()
	{
		Instantiate(playerCardPrefab).SetActive(true);
		Instantiate(opponentCardPrefab).SetActive(true);
	}
	
	public Player getTheCurrentCard(GameObject card)
	{
		if(card.tag == PLAYER)
			return playerDeck[0];
		return opponentDeck[0];
	}
	
	void Update () 
	{
		if(!checkThegameDecision)
			return;
		// The stat rows are named after Player's fields.
		string stat = currentlyHitObject.name;
		System.Reflection.FieldInfo field = typeof(Player).GetField(stat);
		float playerValue = Convert.ToSingle(field.GetValue(currentPlayer));
		float opponentValue = Convert.ToSingle(field.GetValue(OpponentPlayer));
		if(stat == "BowlingAvg" || stat == "EconomyRate")
			isPlayerWin = playerValue < opponentValue;
		else
			isPlayerWin = playerValue > opponentValue;
		LoseTheBet = !isPlayerWin;
		gameDecisionDone = true;
		checkThegameDecision = false;
	}
	
	/// <summary>
	/// Called once a round, when the cards have gone to the winner's corner: the winner takes both
	/// top cards and the next turn, and a new pair is dealt unless a deck is empty.
	/// </summary>
	public void checkTheWholegameStatus()
	{
		List<Player> winnerDeck = isPlayerWin ? playerDeck : opponentDeck;
		Player playerCard = playerDeck[0];
		Player opponentCard = opponentDeck[0];
		playerDeck.RemoveAt(0);
		opponentDeck.RemoveAt(0);
		winnerDeck.Add(playerCard);
		winnerDeck.Add(opponentCard);
		gameDecisionDone = false;
		optionSelected = false;
		opponentCardOpened = false;
		isPlayerTurn = isPlayerWin;
		isOpponentTurn = !isPlayerWin;
		if(playerDeck.Count == 0 || opponentDeck.Count == 0)
		{
			print(playerDeck.Count == 0 ? "Match over: the opponent wins" : "Match over: the player wins");
			return;
		}
		putCardsOnTable();
	}
}
