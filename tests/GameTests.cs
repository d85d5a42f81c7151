/*
 * Drives the game frame by frame with xunit: Begin seeds Random with 7, builds the scene and runs
 * the frame where the controller deals, RunUntil steps 1/30 s frames until a condition holds, and
 * Press puts a mouse press on a card part for one frame. Cards are looked up again by tag after
 * each round, since every round instantiates new copies of the prefabs. The scene, input, time and
 * random state live in static members shared by every test, which is why parallel test runs are
 * turned off for the assembly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	const string PLAYER = InGameController.PLAYER, OPPONENT = InGameController.OPPONENT;

	// Builds the scene and runs the frame in which the controller deals; the cards start next frame.
	static InGameController Begin() {
		// Build uses no randomness, so the seed fixes the shuffle that Start does in the frame
		// below, and with it the decks every run.
		UnityEngine.Random.InitState(7);
		InGameController controller = SceneBuilder.Build();
		Host.RunFrame(1 / 30f);
		return controller;
	}

	/// <summary>
	/// Stops as soon as done holds or after 300 frames, ten seconds at 1/30 s, and returns done's
	/// last value; a false result lets a test assert that something never happens, as in the
	/// end-of-match test.
	/// </summary>
	static bool RunUntil(Func<bool> done) {
		for(int frame = 0; frame < 300 && !done(); frame++)
			Host.RunFrame(1 / 30f);
		return done();
	}

	/// <summary>
	/// PartOf only finds children of an active card, and a missing part throws here; RunFrame
	/// clears the press at its end, so the press counts for exactly this one frame.
	/// </summary>
	static void Press(PlayerCard card, string part) {
		Host.Press(SceneBuilder.PartOf(card, part).transform.position);
		Host.RunFrame(1 / 30f);
	}

	/// <summary>
	/// Waits for the side's live card to reach BACKSTATE, asserting it does within the 300 frames.
	/// </summary>
	static PlayerCard Arrived(string tag) {
		Assert.True(RunUntil(() => SceneBuilder.LiveCard(tag) != null && SceneBuilder.LiveCard(tag).currentState == PLAYER_STATES.BACKSTATE));
		return SceneBuilder.LiveCard(tag);
	}

	static string Text(GameObject part) {
		return part.GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// SceneBuilder colours every stat row otherwise, so white marks the chosen row.
	/// </summary>
	static bool Highlighted(GameObject row) {
		return row.GetComponent<TextMesh>().color.Equals(Color.white);
	}

	[Fact]
	public void DealingShowsTheNameThePictureAndThePaddedStats() {
		InGameController controller = Begin();
		Player player = controller.playerDeck[0];
		// The stats change after dealing but before the card's Start, so the card must take them
		// from the deck when it starts; the texts below pin the exact spacing each label gets
		// before its value.
		player.BattingAvg = 5; player.BowlingAvg = 45; player.Runs = 123; player.Wickets = 1234; player.Strikerate = 45.67f; player.EconomyRate = 4.5f;
		PlayerCard card = Arrived(PLAYER);
		Assert.Same(player, controller.currentPlayer);
		Assert.Same(controller.opponentDeck[0], controller.OpponentPlayer);
		Assert.Equal(player.PlayerName, Text(card.PlayerName));
		Assert.Equal(player.PlayerName, card.playerImage.renderer.material.mainTexture.name);
		Assert.Equal("CARD_MOVE", card.GetComponent<AudioSource>().clip.name);
		Assert.Equal("BATTING AVG.        5", Text(card.BattingAvg));
		Assert.Equal("BOWLING AVG.       45", Text(card.BowlingAvg));
		Assert.Equal("RUNS                  123", Text(card.Runs));
		Assert.Equal("WICKETS             1234", Text(card.Wickets));
		Assert.Equal("STRIKE RATE        45.67", Text(card.Strikerate));
		Assert.Equal("ECONOMY RATE      4.5", Text(card.EconomyRate));
	}

	[Fact]
	public void OnThePlayersTurnTheChosenRowDecidesAndTheWinnerTakesBothCards() {
		InGameController controller = Begin();
		PlayerCard player = Arrived(PLAYER), opponent = Arrived(OPPONENT);
		Assert.True(player.borderObject.activeSelf);
		Press(player, "BackCover");
		Assert.Equal("CARD_SEEN", player.GetComponent<AudioSource>().clip.name);
		Assert.True(RunUntil(() => player.currentState == PLAYER_STATES.FRONTSTATE));
		Assert.Equal(PLAYER_STATES.BACKSTATE, opponent.currentState);
		// Choosing Runs must highlight only that row, move greenBG to its height and show it; the
		// opponent's card then turns over by itself with the same row highlighted.
		Press(player, "Runs");
		Assert.True(Highlighted(player.Runs) && !Highlighted(player.Wickets));
		Assert.Equal(player.Runs.transform.position.y, player.greenBG.position.y);
		Assert.True(player.greenBG.renderer.enabled);
		Assert.True(RunUntil(() => opponent.currentState == PLAYER_STATES.FRONTSTATE));
		Assert.True(Highlighted(opponent.Runs));
		// The winner is worked out from the dealt cards instead of being fixed: for Runs the
		// higher value wins, and an equal pair counts as a player loss.
		bool win = controller.currentPlayer.Runs > controller.OpponentPlayer.Runs;
		Assert.True(RunUntil(() => controller.gameDecisionDone));
		Assert.Equal(win, controller.isPlayerWin);
		Assert.True(RunUntil(() => player.currentState != PLAYER_STATES.FRONTSTATE && player.currentState != PLAYER_STATES.FRONTTOBACKSTATE));
		Assert.Equal(win ? "winBg" : "loseBg", player.greenBG.renderer.material.mainTexture.name);
		Assert.Equal(win ? "loseBg" : "winBg", opponent.greenBG.renderer.material.mainTexture.name);
		Assert.Equal(win ? PLAYER_STATES.PLAYERTOLEFTCORNER : PLAYER_STATES.PLAYERTORIGHTCORNER, player.currentState);
		Assert.Equal(win ? PLAYER_STATES.OPPONENTTOLEFTCORNER : PLAYER_STATES.OPPONENTTORIGHTCORNER, opponent.currentState);
		Assert.NotSame(player, Arrived(PLAYER));
		// The counts expect three cards a side: each gives up its top card and the winner takes
		// both, so the winner has 3 + 1 = 4 and the loser 3 - 1 = 2.
		Assert.Equal(win ? 4 : 2, controller.playerDeck.Count);
		Assert.Equal(win ? 2 : 4, controller.opponentDeck.Count);
		Assert.Equal(win, controller.isPlayerTurn);
		Assert.Equal(!win, controller.isOpponentTurn);
	}

	[Fact]
	public void OnTheOpponentsTurnItsCardChoosesTheRowThePlayersCardShows() {
		InGameController controller = Begin();
		// One run more for the opponent's top card makes the player lose on Runs, so the next
		// round is the opponent's turn.
		controller.opponentDeck[0].Runs = controller.playerDeck[0].Runs + 1;
		PlayerCard player = Arrived(PLAYER);
		Press(player, "BackCover");
		Assert.True(RunUntil(() => player.currentState == PLAYER_STATES.FRONTSTATE));
		Press(player, "Runs");
		player = Arrived(PLAYER);
		Assert.True(controller.isOpponentTurn);
		PlayerCard opponent = SceneBuilder.LiveCard(OPPONENT);
		Assert.True(RunUntil(() => opponent.currentState == PLAYER_STATES.FRONTSTATE));
		// The row the opponent's card chose, held by the controller; once the player turns its
		// card over, the row of the same name on it must be highlighted too.
		GameObject row = controller.currentlyHitObject;
		Assert.True(Highlighted(row));
		Assert.True(RunUntil(() => player.borderObject.activeSelf));
		Assert.Equal(PLAYER_STATES.BACKSTATE, player.currentState);
		Press(player, "BackCover");
		Assert.True(RunUntil(() => controller.gameDecisionDone));
		Assert.True(Highlighted(SceneBuilder.PartOf(player, row.name)));
	}

	[Fact]
	public void LowerWinsForBowlingAvgAndEconomyRateHigherForTheRestAndEqualIsNoPlayerWin() {
		InGameController controller = Begin();
		Arrived(PLAYER);
		// Each case gives the stat, the two players and whether the player wins; the two ties
		// expect isPlayerWin false and LoseTheBet true.
		foreach((string stat, Player mine, Player theirs, bool win) in new[] {
			("BowlingAvg", new Player { BowlingAvg = 20 }, new Player { BowlingAvg = 30 }, true),
			("EconomyRate", new Player { EconomyRate = 5 }, new Player { EconomyRate = 4 }, false),
			("BowlingAvg", new Player { BowlingAvg = 30 }, new Player { BowlingAvg = 30 }, false),
			("Runs", new Player { Runs = 100 }, new Player { Runs = 50 }, true),
			("Strikerate", new Player { Strikerate = 70 }, new Player { Strikerate = 80 }, false),
			("Wickets", new Player { Wickets = 9 }, new Player { Wickets = 9 }, false) }) {
			controller.currentPlayer = mine;
			controller.OpponentPlayer = theirs;
			// Update finds the Player field by the name of currentlyHitObject, so a bare
			// GameObject named after the stat is enough; the flag makes the next frame's Update
			// decide once and clear it.
			controller.currentlyHitObject = new GameObject(stat);
			controller.checkThegameDecision = true;
			Host.RunFrame(1 / 30f);
			Assert.Equal(win, controller.isPlayerWin);
			Assert.Equal(!win, controller.LoseTheBet);
			Assert.True(controller.gameDecisionDone && !controller.checkThegameDecision);
		}
	}

	[Fact]
	public void WhenASideLosesItsLastCardNoPairIsDealtAndTheResultIsPrinted() {
		InGameController controller = Begin();
		// With one opponent card, lower on Runs, the first round empties the opponent's deck, and
		// the player's three cards become four.
		controller.opponentDeck.RemoveRange(1, controller.opponentDeck.Count - 1);
		controller.opponentDeck[0].Runs = controller.playerDeck[0].Runs - 1;
		// print writes to Console here, so swapping Console.Out captures the result line; finally
		// puts it back even when an assertion fails.
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			PlayerCard player = Arrived(PLAYER);
			Press(player, "BackCover");
			Assert.True(RunUntil(() => player.currentState == PLAYER_STATES.FRONTSTATE));
			Press(player, "Runs");
			Assert.True(RunUntil(() => controller.opponentDeck.Count == 0));
			// False after ten seconds with no live player card shows that no new pair was dealt.
			Assert.False(RunUntil(() => SceneBuilder.LiveCard(PLAYER) != null));
		} finally {
			Console.SetOut(console);
		}
		Assert.Equal(4, controller.playerDeck.Count);
		Assert.Contains("Match over: the player wins", output.ToString());
	}

	[Fact]
	public void APressOnBackCoverOfAFaceUpCardChangesNothing() {
		InGameController controller = Begin();
		PlayerCard player = Arrived(PLAYER);
		Press(player, "BackCover");
		Assert.True(RunUntil(() => player.currentState == PLAYER_STATES.FRONTSTATE));
		// BackCover's box spans y 530 to 590, clear of the rows from y 380 down, so this press can
		// only reach BackCover itself.
		Press(player, "BackCover");
		Host.RunFrame(1 / 30f);
		Assert.Equal(PLAYER_STATES.FRONTSTATE, player.currentState);
		Assert.False(controller.optionSelected);
		Assert.Null(controller.currentlyHitObject);
	}

	[Fact]
	public void TweensReachTheirTargetsAfterTheirDelays() {
		Host.Clear();
		LeanTweenManager manager = new GameObject("LeanTweenManager").AddComponent<LeanTweenManager>();
		manager.LeanTweens("MAINMENU");
		for(int frame = 0; frame < 5; frame++)
			Host.RunFrame(1 / 30f);
		// Five frames are 1/6 s of tween time; the rect expected then is the one a fresh set of
		// buttons still has ten seconds after an unknown state, checked at the end.
		Assert.Equal(new Rect(1060, 176, 32, 7), manager.btnRect[0].rect);
		RunUntil(() => false); // ten seconds
		Assert.Equal(new Rect(489, 146, 472, 109), manager.btnRect[0].rect);
		manager.LeanTweens("SHOW_GRENADE");
		RunUntil(() => false); // ten seconds
		Assert.Equal(new Rect(405, 510, 32, 7), manager.btnRect[22].rect);
		Assert.Equal(new Rect(480, 470, 32, 7), manager.btnRect[23].rect);
		Assert.Equal(new Rect(555, 510, 32, 7), manager.btnRect[24].rect);
		manager.LeanTweens("UNKNOWN");
		// fresh is the array btnRect holds right after the unknown state; ten seconds later its
		// rects have not moved, button 22 sitting at x 1060, y 286.
		LTRect[] fresh = manager.btnRect;
		RunUntil(() => false); // ten seconds
		Assert.Equal(new Rect(1060, 176, 32, 7), fresh[0].rect);
		Assert.Equal(new Rect(1060, 286, 32, 7), fresh[22].rect);
	}
}
