/*
 * Records progress toward three objectives for each level as a 3x3 grid of flags, setting them as
 * the player's x position moves past fixed thresholds. Start prepares and clears the grid, and
 * ObjectiveCheck is called afterward to mark the objectives reached so far.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour 
{
	private int _PlayerID;
	private Texture _PlayerImage;
	private string _PlayerName;
	private int _CurrentLevel;
	private int _TotalDiamonds;	
	private int _GamesPlayed;
	private int _GamesWon;

	public GameObject m_player;
	public bool[] m_LevelUnLocked;
	public int m_Played;
	public bool[][] m_ObjectiveArray;
	/// <summary>
	/// Fills in any missing row with a three-slot array and then resets every flag to false, so
	/// ObjectiveCheck can index rows 0 to 2 without null checks.
	/// </summary>
	void Start () 
	{
		if (m_ObjectiveArray == null)
		{
			m_ObjectiveArray = new bool[3][];
		}
		for (int i = 0; i <= 2; i ++)
		{
			if (m_ObjectiveArray[i] == null)
			{
				m_ObjectiveArray[i] = new bool[3];
			}
			for (int j = 0; j <= 2; j ++)
			{
				m_ObjectiveArray[i][j] = false;
			}
		}
	}
	
	void Update () 
	{
	}

	/// <summary>
	/// Only levels 1 and 2 map to rows (level minus one). The thresholds are cumulative: on level 1
	/// an x of -250 marks objectives 0 and 1 and returns false. The method returns true only once
	/// the third threshold is passed. Any other level changes nothing and returns false.
	/// </summary>
	public bool ObjectiveCheck(int level)
	{
		int firstLevel = 1;
		switch (level) {

		case 1:
			if(m_player.transform.position.x <= -130.0f)
			{
				m_ObjectiveArray[level-firstLevel][0] = true;
			}
			if(m_player.transform.position.x <= -246.0f)
			{
				m_ObjectiveArray[level-firstLevel][1] = true;
			}
			if(m_player.transform.position.x <= -371.0f)
			{
				m_ObjectiveArray[level-firstLevel][2] = true;
				return true;
			}
		break;

		case 2:
			if(m_player.transform.position.x <= -53.0f)
			{
				m_ObjectiveArray[level-firstLevel][0] = true;
			}
			if(m_player.transform.position.x <= -150.0f)
			{
				m_ObjectiveArray[level-firstLevel][1] = true;
			}
			if(m_player.transform.position.x <= -219.0f)
			{
				m_ObjectiveArray[level-firstLevel][2] = true;
				return true;
			}
		break;
		}
		return false;
	}
}
