/*
 * Runs a four-digit code-guessing minigame. Enabling it picks a code of four distinct digits,
 * hides the HUD and pauses tutorials. Update then routes clicks on named colliders to digit entry,
 * delete, submit or cursor moves. Each submission is copied into one of five attempt rows and
 * coloured per digit. After a win or the fifth miss, a message shows for two seconds. A win ends
 * the game through the HUD; a loss clears the board and lets the player retry the same code.
 */
using UnityEngine;
using System.Collections.Generic;

public class SequenceGame : MonoBehaviour 
{
	public List<GameObject> digitalPanel;
	public List<GameObject> attempt1 = new List<GameObject>();
	public List<GameObject> attempt2 = new List<GameObject>();
	public List<GameObject> attempt3 = new List<GameObject>();
	public List<GameObject> attempt4 = new List<GameObject>();
	public List<GameObject> attempt5 = new List<GameObject>();
	private List<GameObject> currentAttempt;

	public List<Material> digitsMaterials;
	int cursorPosition;

	public Camera minigameCam;
	
	int attemtNo;
	
	bool isGameOver;
	bool isAccessGranted;
	public GameObject m_3DText;

	/// <summary>
	/// Filled by GenerateSequence; -1 in playerGuess marks an empty slot, since digits are 0 to 9.
	/// </summary>
	int[] correctNo = new int[4];
	int[] playerGuess = new int[4];

	float _tsGameOver;

	private GameObject _hud;

	public GameObject cursor;

	public AudioClip ButtonClick;
	public AudioClip FailSound;
	public AudioClip SuccessSound;

	int m_CurrrentLevel;
	private GameObject HUD;
	void Start()
	{
		m_CurrrentLevel = Application.loadedLevel;
		HUD = GameObject.FindGameObjectWithTag("HUD");
	}

	void OnEnable()
	{
		// BlinkCursor reschedules itself every half second until Reset cancels all invokes.
		Invoke("BlinkCursor",0.5f);
		attemtNo = 0;
		cursorPosition = 0;
		GenerateSequence();
		currentAttempt = attempt1;
		SingleTon<TutorialManager>.Instance.PauseTutorials();
		_tsGameOver = 0;
		m_3DText.SetActive(false);

		isGameOver = false;
		isAccessGranted = false;

		_hud = GameObject.FindGameObjectWithTag("HUD");;
		_hud.SetActive(false);
	}

	void OnDisable()
	{
		Reset();
	}


	/// <summary>
	/// Reset all variables.
	/// </summary>
	void Reset()
	{
		CancelInvoke();
		cursorPosition = 0;
		currentAttempt = attempt1;
		attemtNo = 0;
		isGameOver = false;
		isAccessGranted = false;

		for(int i=0; i<4; i++)
		{
			digitalPanel[i].GetComponent<Renderer>().material = digitsMaterials[10];
			attempt1[i].GetComponent<Renderer>().material = digitsMaterials[10];
			attempt2[i].GetComponent<Renderer>().material = digitsMaterials[10];
			attempt3[i].GetComponent<Renderer>().material = digitsMaterials[10];
			attempt4[i].GetComponent<Renderer>().material = digitsMaterials[10];
			attempt5[i].GetComponent<Renderer>().material = digitsMaterials[10];
			playerGuess[i] = -1;
		}
	}

	void GenerateSequence()
	{
		// Shuffling all ten digits and taking the first four gives four distinct digits, and 0 can
		// appear in any slot.
		int[] list = {1,2,3,4,5,6,7,8,9,0};
		GSUtil.Shuffle(list);
		
		for(int i=0;i<4;i++){
			Debug.Log(list[i]);
			correctNo[i] = list[i];
			playerGuess[i] = -1;
		}

	}

	void BlinkCursor()
	{
		cursor.GetComponent<Renderer>().enabled = !cursor.GetComponent<Renderer>().enabled;
		Invoke("BlinkCursor",0.5f);
	}
	
	// Update is called once per frame
	void Update()
	{
		if(isGameOver == false)
		{
			cursor.transform.position = digitalPanel[cursorPosition].transform.position + new Vector3(0,-0.4f,0);
			
			if ( Input.GetMouseButtonDown(0) )
			{
				Ray ray = minigameCam.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				
				// Forward the ray into the scene and see if it hits anything
				if ( Physics.Raycast(ray.origin,ray.direction,out hit) ) 
				{
					
					string objectName = hit.collider.name;
					
					Debug.Log(""+objectName);
					
					// Digit buttons are named by their single character, which Convert.ToInt32
					// parses to the digit value.
					if(objectName.Length == 1)
					{
						GlobalHelper.PlayAudioClipIfNotPlaying(transform, ButtonClick);
						AddDigit(System.Convert.ToInt32(objectName));
					}
					else
					{
						switch (objectName)					
						{
						case "Del":
							
							DeleteDigit();
							
							break;

						case "Submit":
							
							// submit only when all four values are given
							
							for(int i=0; i<4; i++)
							{
								// Leaves Update early, so Submit does nothing until every slot
								// holds a digit.
								if(playerGuess[i] == -1)
									return;
							}
							EvaluateInput();							
							break;

						case "Digit1":
							cursorPosition = 0;
							break;

						case "Digit2":
							cursorPosition = 1;
							break;

						case "Digit3":
							cursorPosition = 2;
							break;

						case "Digit4":
							cursorPosition = 3;
							break;

						case "CloseBtn":

							
							break;
							
						}
					}
				}
			}
		}
		else
		{
			_tsGameOver += Time.deltaTime;

			if(_tsGameOver < 2f)
			{
				if(isAccessGranted == false)
				{
					Debug.Log("Access Denied");
					m_3DText.GetComponent<TextMesh>().text = "Access Denied.. Try Again";
					m_3DText.SetActive(true);
				}
				else
				{
					Debug.Log("Access Granted");
					m_3DText.GetComponent<TextMesh>().text = "Access Granted";
					m_3DText.SetActive(true);
				}
			}
			else
			{
				// After the two-second message, a win restores the HUD and reports the result, 1
				// with a multiplayer manager or 0 without. A loss resets the board and restarts
				// the cursor blink that Reset cancelled.
				_tsGameOver = 0f;
				m_3DText.SetActive(false);

				if(isAccessGranted == true)
				{

					this.gameObject.SetActive(false);
					HUD3D._isGamePaused = false;
					_hud.SetActive(true);

					if(MultiplayerGameManager.Instance != null)
					{	
						_hud.GetComponent<HUD3D>().GameOver(1);
						MultiplayerGameManager.Instance.SendGameEnd(1,true);
					}
					else
					{
						_hud.GetComponent<HUD3D>().GameOver(0);
					}
				}
				else
				{
					Reset();
					Invoke("BlinkCursor",0.5f);
				}
			}
		}
		
		// Re-asserts the pause every frame while active; after the win branch deactivates this
		// object, the pause is no longer forced.
		if(gameObject.activeSelf)
			HUD3D._isGamePaused = true;

	}
	
	/// <summary>
	/// Add a new digit.
	/// </summary>
	/// <param name="inputDigit">Input digit.</param>
	void AddDigit(int inputDigit)
	{
		for(int i=0; i<4; i++)
		{
			// A digit already used in the guess is ignored, matching the code's distinct digits.
			if(playerGuess[i] == inputDigit)
				return;
		}
	
		playerGuess[cursorPosition] = inputDigit;
		digitalPanel[cursorPosition].GetComponent<Renderer>().material = digitsMaterials[inputDigit];
		
		// advance index when you are not at end
		if(cursorPosition != 3)
		{
			cursorPosition++;
		}
		
		// if at end then stay there
	}

	/// <summary>
	/// Delete the digit.
	/// </summary>
	void DeleteDigit()
	{
		// Clears the slot under the cursor, then moves left. After four entries the cursor rests
		// on slot 3, so Del clears slot 3 and moves to slot 2.
		playerGuess[cursorPosition] = -1;
		digitalPanel[cursorPosition].GetComponent<Renderer>().material = digitsMaterials[10];
		
		// decrease index when you are not at start
		if(cursorPosition > 0)
		{
			cursorPosition--;
		}
		
		// if at start then stay there
	}

	/// <summary>
	/// Evaluates the player's input.
	/// </summary>
	void EvaluateInput()
	{
		
		cursorPosition = 0;
		bool isResultBad = false;
		
		for(int i=0; i<4; i++)
		{
			// The entered digit faces move into the current attempt row before the panel is
			// blanked.
			currentAttempt[i].GetComponent<Renderer>().material = digitalPanel[i].GetComponent<Renderer>().material;
			digitalPanel[i].GetComponent<Renderer>().material = digitsMaterials[10];
			
			if(playerGuess[i] == correctNo[i])
			{
				currentAttempt[i].GetComponent<Renderer>().material.SetColor("_Emission", Color.green);
			}
			else
			{
				isResultBad = true;
				currentAttempt[i].GetComponent<Renderer>().material.SetColor("_Emission", Color.red);
				
				// A wrong digit turns blue when it appears elsewhere in the code. With code 1234
				// and guess 1325, the slots show green, blue, blue and red.
				for(int j=0; j<4; j++)
				{
					if( j != i)
					{	
						if(playerGuess[i] == correctNo[j])
						{
							currentAttempt[i].GetComponent<Renderer>().material.SetColor("_Emission", Color.blue);
						}
					}
				}
			}
			playerGuess[i] = -1;
		}
		
		if(isResultBad == true)
		{
			GlobalHelper.PlayAudioClipIfNotPlaying(transform, FailSound);
			// attemtNo counts 0 to 4 across the five rows, so a miss on the fifth row ends the
			// game as denied.
			if(attemtNo >= 4)
			{
				isGameOver = true;
				isAccessGranted = false;
			}
			else
			{
				attemtNo++;
				if(attemtNo == 1)
					currentAttempt = attempt2;
				else if(attemtNo == 2)
					currentAttempt = attempt3;
				else if(attemtNo == 3)
					currentAttempt = attempt4;	
				else if(attemtNo == 4)
					currentAttempt = attempt5;	
			}
		}
		else
		{
			GlobalHelper.PlayAudioClipIfNotPlaying(transform, SuccessSound);
			isGameOver = true;
			isAccessGranted = true;
		}
	}
}
