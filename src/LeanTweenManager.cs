/*
 * Lays out and animates the button rectangles for each screen state with LeanTween. LeanTweens
 * takes a state name, rebuilds all 25 LTRect slots at their start rectangles, and then starts
 * staggered scale and move tweens for the slots that state uses. btnRect is public, so other
 * components can read the rectangles while they animate. A single instance is reached through
 * SharedInstance, which finds one in the scene when needed. Positions follow the 960 by 640 layout
 * in Constants, and many start positions lie outside it so the buttons slide in.
 */
using UnityEngine;
public class LeanTweenManager : MonoBehaviour {
	/// <summary>
	/// Empty until the first LeanTweens call, which replaces it. It holds 25 slots, each with a
	/// fixed meaning.
	/// </summary>
	[HideInInspector]
	public LTRect[] btnRect;
	int setCurrentPosition;
	//"MAINMENU","LOADING","LEVELSELECTION","INGAME","ARCADE" "TRAINING" "SHOW_GRENADE" "HIDE_GRENADE"
	
	private static LeanTweenManager _instance = null;
		
			/// <summary>
			/// Lazy lookup: a get with no cached instance searches the scene with FindObjectOfType
			/// and caches the result. If the scene has none, it returns null and searches again on
			/// the next get. The setter lets another object replace or clear the cache.
			/// </summary>
			public static LeanTweenManager SharedInstance{
				
					get{
					if(_instance == null)
						{
							_instance = FindObjectOfType(typeof(LeanTweenManager)) as LeanTweenManager;
						}
						return _instance;
					}
					
					set{
						_instance = value;
					}
	}
	
	/// <summary>
	/// A state name that matches no case only resets the rectangles. Tweens started by an earlier
	/// call keep driving the LTRect objects that call created, and this call removes those objects
	/// from the array.
	/// </summary>
	public void LeanTweens(string currentState)
	{
		// A fresh array on each call means every slot restarts from its start rectangle below, so
		// calling the same state twice replays its entrance.
		btnRect = new LTRect[25];
		
		// LTRect takes x, y, width and height. Both menu buttons start at x 1060, past the 960
		// right edge, as small 32 by 7 rectangles.
		btnRect[0] =new LTRect(1060,176,32,7);//PLAY BUTTON
		btnRect[1] =new LTRect(1060,286,32,7);//tutorial
		// Slot 22 starts at the same rectangle as slot 1; the main menu moves it to a third row,
		// 110 below slot 1 (256 to 366). Slots 23 and 24, moved only by the grenade states, start
		// at the same rectangle as slot 22.
		btnRect[22] =new LTRect(1060,286,32,7);//tutorial
		btnRect[23] =new LTRect(1060,286,32,7);
		btnRect[24] =new LTRect(1060,286,32,7);
		// Slots 2 to 5 start at 1 by 1, so their scale tweens grow them from a point. Slots 2 and
		// 5 start at their final position and only grow, while slots 3 and 4 also drop 40, from y
		// 405 to 445.
		btnRect[2] =new LTRect(40,563,1,1);//Arcade Icon
		btnRect[3] =new LTRect(613,405,1,1);//Training Icon
		btnRect[4] =new LTRect(741,405,1,1);//MiusicIcon
		btnRect[5] =new LTRect(810,490,1,1);//Muscic btn
		
		
		// Slots 6 to 15 start as points near their targets. Slot 6 starts at 3.2 by 1.4 at
		// (486,326) and opens to 692 by 322 at (140,165).
		btnRect[6] =new LTRect(486,326,3.2f,1.4f);
		btnRect[7] =new LTRect(297,277,1,1);
		btnRect[8] =new LTRect(483,277,1,1);
		btnRect[9] =new LTRect(660,277,1,1);
		btnRect[10] =new LTRect(39,40,1,1);
		btnRect[11] =new LTRect(919,40,1,1);
		btnRect[12] =new LTRect(149,600,1,1);
		btnRect[13] =new LTRect(807,600,1,1);
		btnRect[14] =new LTRect(480,576,1,1);
		btnRect[15] =new LTRect(33,35,1,1);
		
		
		// Slots 16 to 18 start above the top edge with zero size, and no case here moves them.
		btnRect[16] =new LTRect(0,-100,0,0);
		btnRect[17] =new LTRect(420,-250,0,0);
		btnRect[18] =new LTRect(960,-100,0,0);
		// Slots 19 to 21 start at the bottom edge of the 960 by 640 layout, so they are
		// hidden until PLAYERWIN lifts them to 507.
		btnRect[19] =new LTRect(286,Constants.customHeight,119,75);
		btnRect[20] =new LTRect(423,Constants.customHeight,119,75);
		btnRect[21] =new LTRect(555,Constants.customHeight,119,75);
		
		// Each case only starts tweens and the switch returns at once; the animations run over the
		// following frames, staggered by their delays.
		switch(currentState)
		{
			// Play button: after 0.2 s it moves from (1060,176) to (489,146) and grows from 32 by
			// 7 to 472 by 109 over 0.7 s, with an elastic overshoot. The next two buttons follow
			// 0.3 s later, stacked at y 256 and 366, and the four icons then enter 0.1 s apart
			// from 1.0 s.
			case "MAINMENU":
			LeanTween.scale(btnRect[0],new Vector2(472,109),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.2f);
			LeanTween.move(btnRect[0],new Vector2(489,146),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.2f);
			
			LeanTween.scale(btnRect[1],new Vector2(472,109),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
			LeanTween.move(btnRect[1],new Vector2(489,256),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
			
			LeanTween.scale(btnRect[22],new Vector2(472,109),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
			LeanTween.move(btnRect[22],new Vector2(489,366),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
			
			LeanTween.scale(btnRect[2],new Vector2(63,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.0f);
			LeanTween.move(btnRect[2],new Vector2(40.0f,563),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.0f);
			
			LeanTween.scale(btnRect[3],new Vector2(63,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.1f);
			LeanTween.move(btnRect[3],new Vector2(613,445),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.1f);
			
			LeanTween.scale(btnRect[4],new Vector2(63,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[4],new Vector2(741,445),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			
			LeanTween.scale(btnRect[5],new Vector2(148,142),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.3f);
			LeanTween.move(btnRect[5],new Vector2(810,490),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.3f);
			break;
			
			
			// These are moves only, with no scale, so slots 10 and 11 keep their 1 by 1 start size
			// while they travel. Slot 10 goes from (39,40) to (680,55) over 1 s, and slot 11 from
			// (919,40) to (35,535) over 0.8 s.
			case "LOADING":
			LeanTween.move(btnRect[10],new Vector2(680,55),1.0f).setEase(LeanTweenType.easeInOutCubic);
			
			LeanTween.move(btnRect[11],new Vector2(35,535),0.8f).setEase(LeanTweenType.easeOutExpo);
			break;
			
			// The slot 6 panel opens first. Slots 7 to 9 then appear as a row of 117 by 153 cards
			// at y 201, about 180 apart and 0.2 s apart. At 1.2 s, slots 10 to 14 all arrive
			// together.
			case "LEVELSELECTION":
			LeanTween.scale(btnRect[6],new Vector2(692,322),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.2f);
			LeanTween.move(btnRect[6],new Vector2(140,165),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.2f);
			
			LeanTween.scale(btnRect[7],new Vector2(117,153),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
			LeanTween.move(btnRect[7],new Vector2(239,201),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.5f);
			
			LeanTween.scale(btnRect[8],new Vector2(117,153),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.7f);
			LeanTween.move(btnRect[8],new Vector2(425,201),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.7f);
			
			LeanTween.scale(btnRect[9],new Vector2(117,153),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.9f);
			LeanTween.move(btnRect[9],new Vector2(602,201),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(0.9f);
			
			LeanTween.scale(btnRect[10],new Vector2(64,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[10],new Vector2(7,8),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			
			LeanTween.scale(btnRect[11],new Vector2(63,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[11],new Vector2(888,8),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			
			LeanTween.scale(btnRect[12],new Vector2(295,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[12],new Vector2(2,568),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			
			LeanTween.scale(btnRect[13],new Vector2(295,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[13],new Vector2(660,568),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			
			
			LeanTween.scale(btnRect[14],new Vector2(205,118),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[14],new Vector2(378,517),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			break;
			
			// Reuses the level-selection targets for slots 11 to 14 and adds slot 15, a 63 by 64
			// button at (2,3). Slot 10 stays at its start point.
			case "INGAME":
			LeanTween.scale(btnRect[11],new Vector2(63,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[11],new Vector2(888,8),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			
			LeanTween.scale(btnRect[12],new Vector2(295,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[12],new Vector2(2,568),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			
			LeanTween.scale(btnRect[13],new Vector2(295,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[13],new Vector2(660,568),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			
			
			LeanTween.scale(btnRect[14],new Vector2(205,118),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[14],new Vector2(378,517),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			
			LeanTween.scale(btnRect[15],new Vector2(63,64),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			LeanTween.move(btnRect[15],new Vector2(2,3),0.7f).setEase(LeanTweenType.easeOutElastic).setDelay(1.2f);
			break;
			
			
			// ARCADE and TRAINING both run the same single move as the second LOADING tween.
			case "ARCADE":
			LeanTween.move(btnRect[11],new Vector2(35,535),0.8f).setEase(LeanTweenType.easeOutExpo);
			break;
			
			case "TRAINING":
			LeanTween.move(btnRect[11],new Vector2(35,535),0.8f).setEase(LeanTweenType.easeOutExpo);
			break;
			
			// Slot 15 is moved but not scaled, so it stays 1 by 1 at (75,45). The three 119 by 75
			// rectangles rise 133 units, from 640 to 507, starting 2.5, 2.6 and 2.7 s after the
			// call.
			case "PLAYERWIN":
			LeanTween.move(btnRect[15],new Vector2(75,45),0.5f).setEase(LeanTweenType.easeSpring);
			LeanTween.move(btnRect[19],new Vector2(286,507),1.0f).setEase(LeanTweenType.easeOutElastic).setDelay(2.5f);
			
			LeanTween.move(btnRect[20],new Vector2(423,507),1.0f).setEase(LeanTweenType.easeOutElastic).setDelay(2.6f);
			
			LeanTween.move(btnRect[21],new Vector2(555,507),1.0f).setEase(LeanTweenType.easeOutElastic).setDelay(2.7f);
			break;
			
			// A quick 0.2 s fan-out from the shared start (1060,286). Slot 23 lands 40 above its
			// neighbours, which sit 75 to either side of x 480. No scale tween runs, so all three
			// keep the 32 by 7 start size.
			case "SHOW_GRENADE":
			LeanTween.move(btnRect[22],new Vector2(405,510),0.2f).setEase(LeanTweenType.easeOutCirc);
			LeanTween.move(btnRect[23],new Vector2(480,470),0.2f).setEase(LeanTweenType.easeOutCirc);
			LeanTween.move(btnRect[24],new Vector2(555,510),0.2f).setEase(LeanTweenType.easeOutCirc);
			break;
			
			// Because the array was just rebuilt, slots 22 and 23 set off from the start rectangle
			// (1060,286), not from the fanned positions. Both head to the same point (480,560)
			// with an ease-in curve.
			case "HIDE_GRENADE":
			LeanTween.move(btnRect[22],new Vector2(480,560),0.2f).setEase(LeanTweenType.easeInCirc);
			LeanTween.move(btnRect[23],new Vector2(480,560),0.2f).setEase(LeanTweenType.easeInCirc);
			break;
			
		}
		
	}
	
	
}
