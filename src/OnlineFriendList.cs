/*
 * Fills a scroll list from m_Friends with Name, No and Score columns on enable, and listens for
 * item releases only while enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnlineFriendList : ScrollList {

	public List<string> m_Friends;
	public List<string> m_Scores;

	void OnEnable() {
		base.OnEnable ();
		ScrollItemOnReleased += OnReleased;
		InitiateNewList ( m_Friends,  m_ListItemPrefab, new string[] {"Name","No","Score"});
	}

	void OnReleased( GameObject obj ) {

	}

	// Update is called once per frame
	void Update () {
		base.Update ();
		if (Input.GetKeyDown (KeyCode.A)) {
			InitiateNewList ( m_Scores,  m_ListItemPrefab, new string[] {"Name","No","Score"});		
		} else if(Input.GetKeyDown(KeyCode.U)){
			// Adds twenty comma-separated test rows to m_Scores, then refreshes the shown list
			// with it.
			for (int t = 0; t < 20; t++) {
				m_Scores.Add("Blah,10,100");		
			}
			UpdateList(m_Scores);
		}
	}

	void OnDisable() {
		base.OnDisable ();
		// Removes the handler added in OnEnable, so each enable leaves a single subscription.
		ScrollItemOnReleased -= OnReleased;
	}

}
