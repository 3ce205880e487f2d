/*
 * Fills a ScrollList with friend rows, adding its release handler on each enable and removing it
 * on disable so it is never subscribed twice; key A rebuilds from scores and key U adds ten sample
 * rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendsScrollList : ScrollList {

	public List<string> m_Friends;
	public List<string> m_Scores;
	// Use this for initialization
	new void OnEnable () 
	{
		base.OnEnable ();
		ScrollItemOnReleased += OnReleased;
		InitiateNewList(m_Friends,m_ListItemPrefab,new string[] {"Name","No","Score"});
	}

	void OnReleased(GameObject obj)
	{
	}
	
	// Update is called once per frame
	new void Update () 
	{
		base.Update();

		if(Input.GetKeyDown(KeyCode.A))
		{
			InitiateNewList(m_Scores,m_ListItemPrefab,new string[] {"Name","No"});
		}
		else if(Input.GetKeyDown (KeyCode.U))
		{
			for(int i=0;i<10;i++)
			m_Friends.Add("Blah,10,100");
			UpdateList (m_Friends);
		}
	}
	
	new void OnDisable () 
	{
		base.OnDisable ();
		ScrollItemOnReleased -= OnReleased;
	}

}
