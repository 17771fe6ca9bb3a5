/*
 * A challenge between two roles, with id, name, score and integral for each side, plus a start
 * time and State.
 */
using System;

public class ChallengeOp
{
	public string BeginId;
	public int BeginIntegral;
	public string BeginName;
	public int BeginScore;
	public DateTime BeginTime;
	public string EndId;
	public int EndIntegral;
	public string EndName;
	public int EndScore;
	public string mId;
	public int SenceNum;
	public int State;
}
