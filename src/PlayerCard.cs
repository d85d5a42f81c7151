/*
 * Drives one playing card through a round as a per-frame state machine. Start copies a Player
 * record from InGameController into the card's text meshes and parks the card in a corner state.
 * From then on, Update calls whichever handler setCurrentStateTo last stored in _currentState.
 * setCurrentStateTo attaches and plays the clip whose index in InGameController.playerClips equals
 * the new enum value, and the transition handlers wait for that clip to stop before moving on.
 * Player and opponent cards coordinate through shared InGameController flags: the player picks a
 * stat by clicking, and the opponent card either mirrors that pick or picks a stat at random.
 */
using UnityEngine;
public class PlayerCard : MonoBehaviour {
	public Transform greenBG;
	/// <summary>
	/// These are the stat lines that whenRayHitted dims before highlighting one. Each entry needs a
	/// TextMesh component.
	/// </summary>
	public GameObject[] allObject;
	public GameObject playerType;
	public GameObject PlayerName;
	public GameObject BattingAvg;
	public GameObject BowlingAvg;
	public GameObject EconomyRate;
	public GameObject Runs;
	public GameObject Strikerate;
	public GameObject Wickets;
	
	public GameObject playerImage;
	public GameObject borderObject;
	/// <summary>
	/// Update sets this the first time canPlayAnimation is true, so the entry animation starts only
	/// once. It is public, so another object can clear it to allow another start.
	/// </summary>
	public bool callonce;
	/// <summary>
	/// Colour given to every stat line that is not the current selection.
	/// </summary>
	Color unselectedColor;
	public delegate void CurrentState();
	/// <summary>
	/// Update calls this on every frame, so a handler must be stored before the first Update; Start
	/// does this through setCurrentStateTo.
	/// </summary>
	public CurrentState _currentState;
	public Animation currentAnimation;
	/// <summary>
	/// Start and every setCurrentStateTo call reset this to 1, and it is applied to each new clip.
	/// </summary>
	private float animationSpeed;
	/// <summary>
	/// Name of the clip added by the last transition. The next transition removes that clip, so
	/// only the current state's clip stays attached.
	/// </summary>
	private string clipName;
	public PLAYER_STATES currentState,previousState;
	Player currentPlayer;
	/// <summary>
	/// The card data comes from getTheCurrentCard for this object, and the tag decides whether it
	/// is registered as the player's card or the opponent's. The portrait is loaded by the player's
	/// name from Resources/PlayerImages.
	/// </summary>
	void Start () 
	{
		unselectedColor = new Color(0.596f,0.2627f,0.3098f,1.0f);
		animationSpeed = 1.0f;
		if(currentAnimation == null){
			currentAnimation = transform.animation;
		}
		
		if(gameObject.tag == InGameController.PLAYER)
		{
			currentPlayer = InGameController.SharedInstance.getTheCurrentCard(gameObject);
			InGameController.SharedInstance.currentPlayer = currentPlayer;
		}
		else
		{
			currentPlayer = InGameController.SharedInstance.getTheCurrentCard(gameObject);
			InGameController.SharedInstance.OpponentPlayer = currentPlayer;
		}
		MySound.playSound(SOUND_CLIP.CARD_MOVE,transform,false);
		playerImage.renderer.material.mainTexture = (Texture2D)Resources.Load("PlayerImages/"+currentPlayer.PlayerName);
		PlayerName.GetComponent<TextMesh>().text = currentPlayer.PlayerName;
		
		
		// Each value gets padding from returnLengthSpace so that short values end in the same
		// column. For example, Runs 7 gets three spaces and Runs 145 gets one.
		string padding;
		padding = returnLengthSpace(currentPlayer.BattingAvg.ToString());
		BattingAvg.GetComponent<TextMesh>().text = "BATTING AVG.     "+padding+currentPlayer.BattingAvg;
		
		padding = returnLengthSpace(currentPlayer.BowlingAvg.ToString());
		BowlingAvg.GetComponent<TextMesh>().text = "BOWLING AVG.     "+padding+currentPlayer.BowlingAvg;
		
		padding = returnLengthSpace(currentPlayer.Runs.ToString());
		Runs.GetComponent<TextMesh>().text = "RUNS                 "+padding+currentPlayer.Runs;
		
		padding = returnLengthSpace(currentPlayer.Wickets.ToString());
		Wickets.GetComponent<TextMesh>().text = "WICKETS             "+padding+currentPlayer.Wickets;
		
		padding = returnLengthSpace(currentPlayer.Strikerate.ToString());
		print(padding.Length);
		Strikerate.GetComponent<TextMesh>().text = "STRIKE RATE        "+padding+currentPlayer.Strikerate;
		
		padding = returnLengthSpace(currentPlayer.EconomyRate.ToString());
		EconomyRate.GetComponent<TextMesh>().text = "ECONOMY RATE     "+padding+currentPlayer.EconomyRate;
		
		// Entering the corner state also attaches and plays that state's clip.
		if(gameObject.tag == InGameController.PLAYER)
			setCurrentStateTo(PLAYER_STATES.LEFTCORNERSTATES);
		else
			setCurrentStateTo(PLAYER_STATES.RIGHTCORNERSTATES);
	}
	
	/// <summary>
	/// Returns 3, 2 or 1 spaces for text of length 1, 2 or 3, and none otherwise, so a value plus
	/// its padding fills at least four characters. For example, "9" gets three spaces, while "35.5"
	/// and an empty string get none.
	/// </summary>
	string returnLengthSpace(string givenText)
	{
		string space=string.Empty;
		if(givenText.Length==1)
			space="   ";
		else if(givenText.Length==2)
			space="  ";
		else if(givenText.Length==3)
			space=" ";
		else space = string.Empty;
		
		return space;
	}
	#region The state Machine Blocks
	public void setCurrentStateTo(PLAYER_STATES state)
	{
		// Every transition hides the selection border first; only BACKSTATE can turn it back on.
		borderObject.SetActive(false);
		animationSpeed = 1.0f;
		switch(state)
		{
		case PLAYER_STATES.LEFTCORNERSTATES:
			_currentState = LeftCornerStates;
			break;
			
		case PLAYER_STATES.RIGHTCORNERSTATES:
			_currentState = RightCornerStates;
			break;
			
		case PLAYER_STATES.LEFTCORNERTOPLAYER:
			_currentState = LeftCornerToPlayer;
			break;
			
		case PLAYER_STATES.RIGHTCORNETOOPPONENT:
			_currentState = RightCornerToOpponent;
			break;
			
		// The four exit transitions play the card-move sound when they start.
		case PLAYER_STATES.PLAYERTOLEFTCORNER:
		
			_currentState = PlayerToLeftCorner;
				MySound.playSound(SOUND_CLIP.CARD_MOVE,transform,false);
			break;
			
		case PLAYER_STATES.PLAYERTORIGHTCORNER:
		
			_currentState = PlayerToRightCorner;
				MySound.playSound(SOUND_CLIP.CARD_MOVE,transform,false);
			break;
			
		case PLAYER_STATES.OPPONENTTOLEFTCORNER:
		
		
			_currentState = OpponentToLeftCorner;
				MySound.playSound(SOUND_CLIP.CARD_MOVE,transform,false);
			break;
			
		case PLAYER_STATES.OPPONENTTORIGHTCORNER:
		
			_currentState = OpponentToRightCorner;
				MySound.playSound(SOUND_CLIP.CARD_MOVE,transform,false);
			break;
			
		case PLAYER_STATES.BACKSTATE:
			_currentState = BackState;
			// The border appears only on the player's card during the player's turn, which marks
			// it as the card to click.
			if(gameObject.tag == InGameController.PLAYER && InGameController.SharedInstance.isPlayerTurn)
			{
				borderObject.SetActive(true);
			}
			break;
		
		case PLAYER_STATES.BACKTOFRONTSTATE:
			
			_currentState = BackToFrontState;
			MySound.playSound(SOUND_CLIP.CARD_SEEN,transform,false);
			break;
			
		case PLAYER_STATES.BACKTOIDLEOPPONENT:
			_currentState = BackToIdleOpponent;
			break;
			
		case PLAYER_STATES.FRONTSTATE:
			// Default pick, used when no branch below replaces it.
			string hitObjectName = "BattingAvg";

			// When the opponent's card opens: on the player's turn it mirrors the stat the player
			// clicked, and on the opponent's turn it picks one of the six stats at random.
			if(gameObject.tag == InGameController.OPPONENT)
			{
				if(InGameController.SharedInstance.isPlayerTurn)
				{
					InGameController.SharedInstance.checkThegameDecision = true;
					// The nested call sets the state to BACKTOFRONTSTATE and plays its sound and
					// clip. This outer call then resumes and overwrites the handler, the state and
					// the clip with FRONTSTATE. The net effect is the card-seen sound, with
					// previousState ending as BACKTOFRONTSTATE.
					setCurrentStateTo(PLAYER_STATES.BACKTOFRONTSTATE);
					// At this point currentlyHitObject still holds the player's chosen stat
					// object, and its name selects the matching stat on this card.
					hitObjectName = InGameController.SharedInstance.currentlyHitObject.name;
				}
				else
				{
					// Range with int arguments excludes the upper bound, so statIndex runs from 0
					// to 5 and each stat has a one-in-six chance.
					int statIndex=UnityEngine.Random.Range(0,6);
					if(statIndex==0)//"BattingAvg","Wickets","BowlingAvg","Runs","EconomyRate","Strikerate"
					hitObjectName="BattingAvg";
					else if(statIndex==1)
					hitObjectName="Wickets";
					else if(statIndex==2)
					hitObjectName="BowlingAvg";
					else if(statIndex==3)
					hitObjectName="Runs";
					else if(statIndex==4)
					hitObjectName="EconomyRate";
					else hitObjectName="Strikerate";
				}
				
				// Maps the name to this card's stat object of the same name, highlights it and
				// makes it the shared currentlyHitObject. A name that matches no case changes
				// neither.
				switch(hitObjectName)
				{
				case "BattingAvg":
				whenRayHitted(BattingAvg);
				InGameController.SharedInstance.currentlyHitObject = BattingAvg;
				break;
				
				case "Wickets":
				whenRayHitted(Wickets);
				InGameController.SharedInstance.currentlyHitObject = Wickets;
				break;
				
				case "BowlingAvg":
				whenRayHitted(BowlingAvg);
				InGameController.SharedInstance.currentlyHitObject = BowlingAvg;
				break;
				
				case "Runs":
				whenRayHitted(Runs);
				InGameController.SharedInstance.currentlyHitObject = Runs;
				break;
				
				case "EconomyRate":
				whenRayHitted(EconomyRate);
				InGameController.SharedInstance.currentlyHitObject = EconomyRate;
				break;
				
				case "Strikerate":
				whenRayHitted(Strikerate);
				InGameController.SharedInstance.currentlyHitObject = Strikerate;
				break;
				}
				
				// Set in both turns once the opponent's card shows its stat; BackState on the
				// player's card reacts to it.
				InGameController.SharedInstance.opponentCardOpened = true;
			}
			else 
			{
				// On the player's card, the opponent's turn mirrors the opponent's pick. On the
				// player's turn nothing is chosen here, because the player has already clicked a
				// stat.
				if(InGameController.SharedInstance.isOpponentTurn)
				{
					hitObjectName = InGameController.SharedInstance.currentlyHitObject.name;
					switch(hitObjectName)
					{
						case "BattingAvg":
						whenRayHitted(BattingAvg);
						InGameController.SharedInstance.currentlyHitObject = BattingAvg;
						break;
						
						case "Wickets":
						whenRayHitted(Wickets);
						InGameController.SharedInstance.currentlyHitObject = Wickets;
						break;
						
						case "BowlingAvg":
						whenRayHitted(BowlingAvg);
						InGameController.SharedInstance.currentlyHitObject = BowlingAvg;
						break;
						
						case "Runs":
						whenRayHitted(Runs);
						InGameController.SharedInstance.currentlyHitObject = Runs;
						break;
						
						case "EconomyRate":
						whenRayHitted(EconomyRate);
						InGameController.SharedInstance.currentlyHitObject = EconomyRate;
						break;
						
						case "Strikerate":
						whenRayHitted(Strikerate);
						InGameController.SharedInstance.currentlyHitObject = Strikerate;
						break;
					}
					InGameController.SharedInstance.checkThegameDecision = true;
				}
			
			}
			// Assigned after any nested transition, so the card always ends in FRONTSTATE.
			_currentState = FrontState;
			break;
			
		case PLAYER_STATES.FRONTTOBACKSTATE:
			_currentState = FrontToBackState;
			break;
		
		case PLAYER_STATES.BACKTOIDLEPLAYER:
			_currentState = BackToIdlePlayer;
			break;
		}
		// Clip swap: the previous state's clip is removed and the clip at playerClips[(int)state]
		// is attached, so playerClips must be ordered like PLAYER_STATES.
		previousState = currentState;
		currentState = state;
		
		
		if(currentAnimation[clipName] != null){
			currentAnimation.RemoveClip(clipName);
		}
		clipName = InGameController.SharedInstance.playerClips[(int)currentState].name;
		if(currentAnimation[clipName] == null){
			currentAnimation.AddClip(InGameController.SharedInstance.playerClips[(int)currentState],clipName);
		}
		// Stopping first makes the new clip start from the beginning at animationSpeed.
		currentAnimation.Stop();
		currentAnimation[clipName].speed = animationSpeed;
		currentAnimation.Play(clipName);
	}
	
	public void LeftCornerStates()
	{} 
	public void RightCornerStates(){}
	
	/// <summary>
	/// Transition handlers poll on each frame. An AnimationState stops being enabled once its clip
	/// has finished, and only then does the card move on.
	/// </summary>
	public void LeftCornerToPlayer()
	{
		if(!currentAnimation[InGameController.SharedInstance.playerClips[(int)currentState].name].enabled)
		{
			setCurrentStateTo(PLAYER_STATES.BACKSTATE);
		}
	}
	public void RightCornerToOpponent()
	{
		if(!currentAnimation[InGameController.SharedInstance.playerClips[(int)currentState].name].enabled)
		{
			setCurrentStateTo(PLAYER_STATES.BACKSTATE);
		}
	}
	
	/// <summary>
	/// Exit handlers destroy the card when its clip ends. Only PlayerToRightCorner and
	/// OpponentToLeftCorner call checkTheWholegameStatus first. Whichever way isPlayerWin goes,
	/// FrontToBackState sends exactly one card of the pair down one of these two paths.
	/// </summary>
	public void PlayerToLeftCorner()
	{
		if(!currentAnimation[InGameController.SharedInstance.playerClips[(int)currentState].name].enabled)
		{
			Destroy(gameObject);
		}
		
	}
	public void PlayerToRightCorner()
	{
		if(!currentAnimation[InGameController.SharedInstance.playerClips[(int)currentState].name].enabled)
		{
			InGameController.SharedInstance.checkTheWholegameStatus();
			Destroy(gameObject);
		}
	}
	
	public void OpponentToLeftCorner()
	{
		if(!currentAnimation[InGameController.SharedInstance.playerClips[(int)currentState].name].enabled)
		{
			InGameController.SharedInstance.checkTheWholegameStatus();
			Destroy(gameObject);
		}
	}
	public void OpponentToRightCorner()
	{
		if(!currentAnimation[InGameController.SharedInstance.playerClips[(int)currentState].name].enabled)
		{
			Destroy(gameObject);
		}
	}
	
	
	
	public void BackToFrontState()
	{
		if(!currentAnimation[InGameController.SharedInstance.playerClips[(int)currentState].name].enabled)
		{
			setCurrentStateTo(PLAYER_STATES.FRONTSTATE);
		}
	}
	public void BackToIdleOpponent()
	{
		
	}
	
	/// <summary>
	/// Face-down handling, run on every frame. The player's card listens for clicks on its own
	/// turn, and the opponent's card flips itself on the opponent's turn. Once the opponent's card
	/// is open, the player's card shows its border and listens again. Once a stat is selected, the
	/// opponent's card flips to answer it.
	/// </summary>
	public void BackState()
	{
		
		if(gameObject.tag == InGameController.PLAYER && InGameController.SharedInstance.isPlayerTurn)
		{
			RayCastThePlayer();
		}
		else if(InGameController.SharedInstance.isOpponentTurn && gameObject.tag == InGameController.OPPONENT)
		{
			setCurrentStateTo(PLAYER_STATES.BACKTOFRONTSTATE);
		}
		
	if(InGameController.SharedInstance.opponentCardOpened && gameObject.tag == InGameController.PLAYER)
			{
				if(!borderObject.activeSelf)
				{
					borderObject.SetActive(true);
				}
				RayCastThePlayer();
			}
		
		if(InGameController.SharedInstance.optionSelected && gameObject.tag == InGameController.OPPONENT)
		{
			setCurrentStateTo(PLAYER_STATES.BACKTOFRONTSTATE);
		}
	}

	//raystate
	public void FrontState()
	{
		// With LoseTheBet set, the player's card shows loseBg and the opponent's card shows winBg.
		// Without it, the opponent's card shows loseBg and the player's card shows winBg.
		if(InGameController.SharedInstance.LoseTheBet && gameObject.tag == InGameController.PLAYER)
		{
			greenBG.renderer.material.mainTexture = Resources.Load ("TEXTURES/loseBg") as Texture2D;
		}
		else if(!InGameController.SharedInstance.LoseTheBet && gameObject.tag == InGameController.OPPONENT)
		{
			greenBG.renderer.material.mainTexture = Resources.Load ("TEXTURES/loseBg") as Texture2D;
		}
		else
		{
			greenBG.renderer.material.mainTexture = Resources.Load ("TEXTURES/winBg") as Texture2D;	
		}
		
		// Until a stat is selected, the player's face-up card keeps accepting clicks.
		if(!InGameController.SharedInstance.optionSelected && gameObject.tag == InGameController.PLAYER)
		RayCastThePlayer();
		
		// Once InGameController reports the decision, the card flips back.
		if(InGameController.SharedInstance.gameDecisionDone)
		{
			setCurrentStateTo(PLAYER_STATES.FRONTTOBACKSTATE);
		}
	}
	
	/// <summary>
	/// After the flip-back clip ends, the tag and isPlayerWin pick one of four exits. A winning
	/// player's card goes left and a losing one goes right, and the opponent's card always goes to
	/// the same side as the player's.
	/// </summary>
	public void FrontToBackState()
	{
		if(!currentAnimation[InGameController.SharedInstance.playerClips[(int)currentState].name].enabled)
		{
			if(gameObject.tag == InGameController.PLAYER && InGameController.SharedInstance.isPlayerWin)
				setCurrentStateTo(PLAYER_STATES.PLAYERTOLEFTCORNER);
			else if(gameObject.tag == InGameController.PLAYER && !InGameController.SharedInstance.isPlayerWin)
				setCurrentStateTo(PLAYER_STATES.PLAYERTORIGHTCORNER);
			
			
			if(gameObject.tag == InGameController.OPPONENT && InGameController.SharedInstance.isPlayerWin)
				setCurrentStateTo(PLAYER_STATES.OPPONENTTOLEFTCORNER);
			else if(gameObject.tag == InGameController.OPPONENT && !InGameController.SharedInstance.isPlayerWin)
				setCurrentStateTo(PLAYER_STATES.OPPONENTTORIGHTCORNER);
		}
	}
	
	
	public void BackToIdlePlayer()
	{
		
	}
	#endregion
	
	/// <summary>
	/// Starts the entry move from the corner to the card's play position, chosen by tag.
	/// </summary>
	public void PlayTheAnimation()
	{
		
		if(gameObject.tag == InGameController.PLAYER)
			setCurrentStateTo(PLAYER_STATES.LEFTCORNERTOPLAYER);
		else
			setCurrentStateTo(PLAYER_STATES.RIGHTCORNETOOPPONENT);
	}
	
	void Update () 
	{
		
		// One-shot trigger: callonce blocks this after the first frame in which canPlayAnimation
		// is true.
		if(InGameController.SharedInstance.canPlayAnimation && !callonce)
		{
			callonce = true;
			PlayTheAnimation();
		}
			
		_currentState();
	}

	/// <summary>
	/// Acts only on the frame the left button goes down, and not while Time.timeScale is 0. It
	/// casts up to 1000 units from the main camera and uses a hit only when the collider's parent
	/// is tagged as the player's card, so clicks on the opponent's card are ignored.
	/// </summary>
	public void RayCastThePlayer()
	{
		if (Input.GetMouseButtonDown(0) && Time.timeScale != 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit _hit;
            if (Physics.Raycast(ray, out _hit, 1000))
            {
                GameObject go = _hit.collider.gameObject;
				if(go.transform.parent.tag == InGameController.PLAYER)
				{
					// Hitting BackCover leaves the chosen stat as it is; it only triggers the flip
					// in whenRayHitted.
					if(go.name != "BackCover")
					{
						
						InGameController.SharedInstance.currentlyHitObject = go;
					}
					whenRayHitted(go);
				}
            }
        }
	}
	
	/// <summary>
	/// BackCover starts the flip, but only for the player's card in BACKSTATE. Any other object is
	/// treated as a stat line: all lines are dimmed, this one turns white, greenBG slides to its
	/// height and is shown, and optionSelected is raised for both cards.
	/// </summary>
	public void whenRayHitted(GameObject hitObject)
    {
		print(hitObject.name);
		if(hitObject.name == "BackCover")
		{
			
			if(gameObject.tag == InGameController.PLAYER && currentState == PLAYER_STATES.BACKSTATE)
			{
				
				setCurrentStateTo(PLAYER_STATES.BACKTOFRONTSTATE);
			}
		}
		else
		{
			for(int i=0;i<allObject.Length;i++)
			{
				allObject[i].GetComponent<TextMesh>().color = unselectedColor;
			}
			hitObject.GetComponent<TextMesh>().color = Color.white;
			
			greenBG.position = new Vector3(greenBG.position.x,hitObject.transform.position.y,greenBG.position.z);
			greenBG.renderer.enabled = true;
			print("Jordan");
			
			InGameController.SharedInstance.optionSelected = true;
		}
	}
}
