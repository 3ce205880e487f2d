using UnityEngine;

/// <summary>
/// Shows its message when the player's CharacterController enters the trigger. The trigger is
/// switched off when the player leaves, so it fires only once.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class NonInteractiveTutorialTrigger : MonoBehaviour 
{
	[Multiline]
	public string m_MessageToDisplay;

    void Start()
    {
        // On "Bank01" and "Bank02" the trigger is disabled from the start if the level's saved
        // "Bank1Tutorial" or "Bank2Tutorial" value matches the string given here for it.
        if (Application.loadedLevelName == "Bank01" && SingleTon<SaveManager>.Instance.GetString("Bank1Tutorial") == "XmYfGh")
        {
            this.GetComponent<BoxCollider>().enabled = false;
        }
        else if(Application.loadedLevelName == "Bank02" && SingleTon<SaveManager>.Instance.GetString("Bank2Tutorial") == "HmGtYs")
        {
           this.GetComponent<BoxCollider>().enabled = false;
        }
    }

	void OnTriggerEnter (Collider other) 
	{
		if(other is CharacterController)
		{
			if(other.tag.Contains("Player"))
			{
				SingleTon<NonInteractiveTutorial>.Instance.ShowMessage(m_MessageToDisplay);
			}
		}
	}

	void OnTriggerExit (Collider other) 
	{
		if(other is CharacterController)
		{
			if(other.tag.Contains("Player"))
			{
				GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	
}
