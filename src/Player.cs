/*
 * Plain data record for one card: its type, name and six batting and bowling figures.
 */
using UnityEngine;
public class Player{
	public string playerType;
	public string PlayerName;
	public float BattingAvg;
	public float BowlingAvg;
	public float EconomyRate;
	public int Runs;
	public float Strikerate;
	public int Wickets;
}
