using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Plays the engine's part: builds the scene, runs frames of 1/30 s and turns typed lines into
// mouse presses on the player's card (a part's name) or screen states for the tween manager
// (a line in capitals). After each line, and once at the start, four seconds of frames run.
InGameController controller = SceneBuilder.Build();
Dictionary<PlayerCard,PLAYER_STATES> shown = new Dictionary<PlayerCard,PLAYER_STATES>();
int playerDeckSize = -1;

void RunFourSeconds()
{
	for(int frame=0;frame<120;frame++)
	{
		Host.RunFrame(1/30f);
		foreach(PlayerCard card in UnityEngine.Object.FindObjectsOfType(typeof(PlayerCard)).Cast<PlayerCard>())
		{
			// A card shows nothing before its Start has dealt it a player.
			if(card.PlayerName.GetComponent<TextMesh>().text == null || shown.TryGetValue(card,out PLAYER_STATES state) && state == card.currentState)
				continue;
			shown[card] = card.currentState;
			GameObject row = card.allObject.FirstOrDefault(r => r.GetComponent<TextMesh>().color.Equals(Color.white));
			Texture bar = card.greenBG.renderer.material.mainTexture;
			Console.WriteLine(card.tag+" card: "+card.currentState+" | "+card.PlayerName.GetComponent<TextMesh>().text+" | row: "+(row == null ? "none" : row.GetComponent<TextMesh>().text)+" | bar: "+(card.greenBG.renderer.enabled && bar != null ? bar.name : "none"));
		}
		if(playerDeckSize >= 0 && playerDeckSize != controller.playerDeck.Count)
			Console.WriteLine("Round over: player "+controller.playerDeck.Count+" cards, opponent "+controller.opponentDeck.Count+" cards; "+(controller.isPlayerTurn ? "player's" : "opponent's")+" turn");
		playerDeckSize = controller.playerDeck.Count;
	}
}

RunFourSeconds();
string line;
while((line = Console.ReadLine()) != null)
{
	line = line.Trim();
	bool screenState = line.Length > 0 && line == line.ToUpperInvariant();
	if(screenState)
		LeanTweenManager.SharedInstance.LeanTweens(line);
	else if(line.Length > 0)
	{
		PlayerCard card = SceneBuilder.LiveCard(InGameController.PLAYER);
		GameObject part = card == null ? null : SceneBuilder.PartOf(card,line);
		if(part == null)
			Console.WriteLine("unknown part: "+line);
		else
			Host.Press(part.transform.position);
	}
	RunFourSeconds();
	if(screenState)
		for(int i=0;i<LeanTweenManager.SharedInstance.btnRect.Length;i++)
		{
			Rect rect = LeanTweenManager.SharedInstance.btnRect[i].rect;
			Console.WriteLine("btnRect["+i+"]: x "+rect.x+", y "+rect.y+", width "+rect.width+", height "+rect.height);
		}
}
