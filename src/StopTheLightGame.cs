/*
 * Runs a timing mini-game in which moving lights are stopped one at a time with a click, and
 * stopping the third light inside its safe zone grants access. OnEnable resets the round, hides
 * the HUD, pauses tutorials and starts the first light's LightMover. Each click stops the current
 * light and, if it stopped inside the safe zone, starts the next one in lights. A miss or the
 * third hit ends the round, and a result message shows for two seconds. After that the object
 * deactivates itself, restores the HUD, unpauses play and tutorials, and enables either the
 * diamonds or the enemies.
 */
using UnityEngine;
using System.Collections.Generic;

public class StopTheLightGame : MonoBehaviour 
{
    private GameObject currentLight;
    private int currentLightNo;
    public List<GameObject> lights;
    public GameObject m_BonusLvlDiamonds;
    public GameObject m_BonusLvlEnemies;
    private bool isGameOver;
    private bool isAccessGranted;
    public GameObject accessLight;
    public Material greenLight;
    public GameObject m_3DText;

    public bool IsGameOver
    {
        get { return this.isGameOver; }
    }

    public bool IsAccessGranted
    {
        get { return this.isAccessGranted; }
    }
    private float _tsGameOver;
    private GameObject _hud;

    public AudioClip FailSound;
    public AudioClip SuccessSound;

    // Use this for initialization
    void Start()
    {
        this.currentLight = this.lights[0];
        StartCoroutine(this.currentLight.GetComponent<LightMover>().StartMoving());

        m_CurrrentLevel = Application.loadedLevel;
        HUD = GameObject.FindGameObjectWithTag("HUD");

    }

	void OnEnable()
	{
		  SingleTon<TutorialManager>.Instance.PauseTutorials();
      _tsGameOver = 0;
      m_3DText.SetActive(false);

		  this.isGameOver = false;
      this.isAccessGranted = false;
      _hud = GameObject.FindGameObjectWithTag("HUD");
      _hud.SetActive(false);

      // Every activation restarts from the first light and index 0, so the mini-game can be
      // replayed by re-enabling the object.
      this.currentLight = this.lights[0];
		  StartCoroutine(this.currentLight.GetComponent<LightMover>().StartMoving());
      this.currentLightNo = 0;


	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			this.currentLight.GetComponent<LightMover>().StopMoving();
			if (this.currentLight.GetComponent<LightMover>().IsLightInSafeZone()) 
			{
                GlobalHelper.PlayAudioClipIfNotPlaying(this.transform, this.SuccessSound);

				// Index 2 is the last light used, so lights needs at least three entries.
				if (this.currentLightNo == 2) 
				{
					this.isGameOver = true;
					this.isAccessGranted = true;
					this.accessLight.GetComponent<Renderer>().material = this.greenLight;
				} 
				else 
				{
					this.currentLightNo ++;
					this.currentLight = this.lights[this.currentLightNo];
					StartCoroutine(this.currentLight.GetComponent<LightMover>().StartMoving());
				}
			} 
			else 
			{

                GlobalHelper.PlayAudioClipIfNotPlaying(this.transform, this.FailSound);
				this.isGameOver = true;
				this.isAccessGranted = false;
			}
		}


      if (this.isGameOver)
      {
        // This counts seconds since the round ended. The message shows while the count is under 2,
        // and teardown runs on the first frame at or past 2.
        _tsGameOver += Time.deltaTime;

         if(_tsGameOver < 2f)
          {
          if(!this.isAccessGranted)
            {
          Debug.Log("Access Denied");
              m_3DText.GetComponent<TextMesh>().text = "Defete the gaurds to get out";
               m_3DText.SetActive(true);
          }
		  else
		  {
			  Debug.Log("Access Granted");
              m_3DText.GetComponent<TextMesh>().text = "You Won! Collect the Diamonds";
               m_3DText.SetActive(true);
		  }
		}
       else
       {
        _tsGameOver = 0;
        m_3DText.SetActive(false);
        // Deactivating stops further Update calls, so the teardown below runs once per round.
        gameObject.SetActive(false);

        HUD3D._isGamePaused = false;

        _hud.SetActive(true);
        if (this.isAccessGranted)
        {
          if (m_BonusLvlEnemies != null)
          {
              m_BonusLvlEnemies.SetActive(false);
          }
          if (m_BonusLvlDiamonds != null)
          {
              m_BonusLvlDiamonds.SetActive(true);
          }
        }
        else
        {
          if (m_BonusLvlEnemies != null)
          {
              m_BonusLvlEnemies.SetActive(true);
          }
          if (m_BonusLvlDiamonds != null)
          {
              m_BonusLvlDiamonds.SetActive(false);
          }

        }
		  SingleTon<TutorialManager>.Instance.UnPauseTutorials();
       }
      }

      if (gameObject.activeSelf)
      {
        // While the object stays active, the pause flag is set again every frame, keeping play
        // paused during the mini-game.
        HUD3D._isGamePaused = true;
      }
	}

    private int m_CurrrentLevel;
    private GameObject HUD;
}
