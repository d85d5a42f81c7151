using System.Linq;
using UnityEngine;
/// <summary>
/// Builds in code the scene the engine would load: the camera, the controller with its clips and
/// the two card prefabs, and the tween manager. The example and the tests start from here.
/// </summary>
public static class SceneBuilder {
	public static InGameController Build()
	{
		Host.Clear();
		InGameController.SharedInstance = null;
		LeanTweenManager.SharedInstance = null;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0,0,-10);
		camera.AddComponent<Camera>();
		InGameController controller = new GameObject("InGameController").AddComponent<InGameController>();
		controller.playerClips = new AnimationClip[14];
		for(int i=0;i<controller.playerClips.Length;i++)
		{
			controller.playerClips[i] = new AnimationClip();
			controller.playerClips[i].name = ((PLAYER_STATES)i).ToString();
			controller.playerClips[i].length = 0.5f;
		}
		controller.playerCardPrefab = card(InGameController.PLAYER,240);
		controller.opponentCardPrefab = card(InGameController.OPPONENT,720);
		new GameObject("LeanTweenManager").AddComponent<LeanTweenManager>();
		return controller;
	}
	
	// An inactive card prefab centred at x, its parts laid out from top to bottom.
	static GameObject card(string tag, float x)
	{
		GameObject card = new GameObject(tag+"Card");
		card.tag = tag;
		card.transform.position = new Vector3(x,320,0);
		card.SetActive(false);
		card.AddComponent<Animation>();
		PlayerCard playerCard = card.AddComponent<PlayerCard>();
		part(card,"BackCover",560).AddComponent<BoxCollider>().size = new Vector3(200,60,1);
		playerCard.PlayerName = part(card,"PlayerName",500);
		playerCard.playerType = part(card,"playerType",470);
		playerCard.playerImage = part(card,"playerImage",430);
		playerCard.playerImage.AddComponent<Renderer>();
		string[] rows = {"BattingAvg","BowlingAvg","EconomyRate","Runs","Strikerate","Wickets"};
		playerCard.allObject = new GameObject[rows.Length];
		for(int i=0;i<rows.Length;i++)
		{
			playerCard.allObject[i] = part(card,rows[i],380-50*i);
			playerCard.allObject[i].AddComponent<BoxCollider>().size = new Vector3(200,40,1);
		}
		playerCard.BattingAvg = playerCard.allObject[0];
		playerCard.BowlingAvg = playerCard.allObject[1];
		playerCard.EconomyRate = playerCard.allObject[2];
		playerCard.Runs = playerCard.allObject[3];
		playerCard.Strikerate = playerCard.allObject[4];
		playerCard.Wickets = playerCard.allObject[5];
		playerCard.PlayerName.AddComponent<TextMesh>();
		playerCard.playerType.AddComponent<TextMesh>();
		// Rows not chosen are drawn in the card's own colour; the chosen one turns white.
		foreach(GameObject row in playerCard.allObject)
			row.AddComponent<TextMesh>().color = new Color(0.596f,0.2627f,0.3098f,1.0f);
		playerCard.greenBG = part(card,"greenBG",380).transform;
		playerCard.greenBG.gameObject.AddComponent<Renderer>().enabled = false;
		playerCard.borderObject = part(card,"border",320);
		playerCard.borderObject.SetActive(false);
		return card;
	}
	
	static GameObject part(GameObject card, string name, float y)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = card.transform;
		part.transform.position = new Vector3(card.transform.position.x,y,0);
		return part;
	}
	
	/// <summary>The live card of a side, or null between rounds and after the match.</summary>
	public static PlayerCard LiveCard(string tag)
	{
		return Object.FindObjectsOfType(typeof(PlayerCard)).Cast<PlayerCard>().FirstOrDefault(c => c.tag == tag);
	}
	
	/// <summary>A part of a live card by its name, or null.</summary>
	public static GameObject PartOf(PlayerCard card, string name)
	{
		return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.parent == card.transform && t.gameObject.name == name).Select(t => t.gameObject).FirstOrDefault();
	}
}
