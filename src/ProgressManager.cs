/*
 * Scores one level run against three per-level objectives, turns the result into zero to three
 * stars, saves objective flags through SaveManager and unlocks later levels. Start clears the
 * run's flags and counters, loads the objectives text file, works out the current level number
 * from the loaded scene name and shows that level's three objective lines. During play the public
 * flags, kill counters and character slots are changed from outside through the public fields and
 * IncrementKills. At level end UpdateEndResult calls ObjectiveCheck, which saves flags, then
 * UpdateLevelUnlocking, which reads them, so that order matters. LevelFail is the failure path: it
 * shows the fail panel and pauses through HUD3D.
 */
using System;
using UnityEngine;

public class ProgressManager : MonoBehaviour
{
    public GameObject m_Hud;
    /// <summary>
    /// Holds this run's diamond count as text. Start leaves it at "0", and ObjectiveCheck reads it
    /// back with int.Parse, so it must always hold a plain integer.
    /// </summary>
    public TextMesh m_Collectible;
    public TextMesh m_Timer;
    /// <summary>
    /// Set to "Level Completed!" by UpdateEndResult on every call; failure goes through LevelFail.
    /// </summary>
    public TextMesh m_levelStatus;
    /// <summary>
    /// The three objective texts are filled by DisplayObjectives from the objectives file.
    /// </summary>
    public TextMesh m_Objective1;
    public TextMesh m_Objective2;
    public TextMesh m_Objective3;
    public GameObject m_ContinueBttn;
    public GameObject m_UnlockLevelBttn;
    /// <summary>
    /// Activated by LevelFail.
    /// </summary>
    public GameObject m_LevelFailObj;
    /// <summary>
    /// Shown by LevelFail only when no MultiplayerGameManager instance exists.
    /// </summary>
    public GameObject m_LevelFailRestart;
    /// <summary>
    /// Must carry a ScoreCard component, because UpdateEndResult calls SetNextLevel on it.
    /// </summary>
    public GameObject m_ScoreCard;
    public int m_Diamonds;
    /// <summary>
    /// Checked against m_SELLEROEnemyKillLimit for objective 2 of Bank01.
    /// </summary>
    public int m_SELLEROKills;
    /// <summary>
    /// Each of these flags makes an objective fail once it is true: laser for Bank02 objective 2,
    /// camera for Bank02 objective 3, water for "DockYard 1" objective 2, falling obstacle for
    /// DockYard objective 2, and character death for Level1 objective 2.
    /// </summary>
    public bool _HitByLaser = false;
    public bool _CameraDetected = false;
    public bool _FellInWater = false;
    /// <summary>
    /// When true, this grants objective 3 of Bank01.
    /// </summary>
    public bool _VivaanHack = false;
    public bool _HitByFallingObstacle = false;
    public bool m_CharacterDead = false;
    /// <summary>
    /// Level number from 1 up, set by CheckLevel and used by DisplayObjectives to choose lines.
    /// </summary>
    public int _Currentlevel;
    public int _TempDiamonds = 0;
    /// <summary>
    /// Elapsed minutes read from HUD3D in ObjectiveCheck. Time objectives pass when this is less
    /// than or equal to the limit.
    /// </summary>
    public int _Minutes;
    /// <summary>
    /// Count of objectives met in the last scoring, from 0 to 3.
    /// </summary>
    public int _Stars = 0;
    /// <summary>
    /// Raised one at a time by IncrementKills. It feeds the kill objectives of Level2 and Level1.
    /// </summary>
    public int _TotalKills = 0;
    public int _TotalStars;
    /// <summary>
    /// Six character slots. Slot 0 starts true, so every run counts at least one character. The
    /// count objectives differ in which slots they check.
    /// </summary>
    public bool[] m_CharacterUsed = new bool[6];
    /// <summary>
    /// Start overwrites whatever is assigned here with the "LevelObjectives" resource.
    /// </summary>
    public TextAsset _ObjTextAsset;
    /// <summary>
    /// One entry per line of the objectives file, three entries per level; see DisplayObjectives.
    /// </summary>
    private string[] _ObjectivesList;
    /// <summary>
    /// Result of the last ObjectiveCheck, one flag per objective.
    /// </summary>
    private bool[] _ObjectiveDone = new bool[3];
    /// <summary>
    /// m_StarH is shown for stars earned and m_StarN for stars not earned.
    /// </summary>
    public Texture m_StarN;
    public Texture m_ButtonN;
    public Texture m_StarH;
    public Texture m_ButtonH;
    /// <summary>
    /// Colour for objective texts that were met (H) and missed (N).
    /// </summary>
    public Color m_ObjectiveH;
    public Color m_ObjectiveN;
    /// <summary>
    /// Diamond thresholds. Level N passes its first objective when the run's count is at least this
    /// value, so the default 0 always passes. N follows the order in _Levels: 1 is Bank01 and 8 is
    /// Level1.
    /// </summary>
    public int m_Level1Diamonds = 0;
    public int m_Level2Diamonds = 0;
    public int m_Level3Diamonds = 0;
    public int m_Level4Diamonds = 0;
    public int m_Level5Diamonds = 0;
    public int m_Level6Diamonds = 0;
    public int m_Level7Diamonds = 0;
    public int m_Level8Diamonds = 0;
    /// <summary>
    /// Time limits in whole minutes for levels 5 and 6, and kill thresholds for levels 7 and 8.
    /// </summary>
    public int m_Level5TimeLimit = 0;
    public int m_Level6TimeLimit = 0;
    public int m_Level7KillLimit = 0;
    public int m_Level8KillLimit = 0;
    public int m_SELLEROEnemyKillLimit = 0;
    /// <summary>
    /// Star renderers. UpdateEndResult writes indexes 0 to 2, so at least three are needed.
    /// </summary>
    public GameObject[] m_StarTex;

    void Start()
    {
        _VivaanHack = false;
        //All Ojectives bool to zero
        m_SELLEROKills = 0;
        // Slot 0 is always counted as used, so a run that never changes character still has one
        // used.
        m_CharacterUsed[0] = true;
        _HitByLaser = false;
        _CameraDetected = false;
        _HitByFallingObstacle = false;
        _FellInWater = false;
        for (int i = 1; i < 6; i++)
        {
            m_CharacterUsed[i] = false;
        }
        _TotalKills = 0;
        m_CharacterDead = false;

        //Retrive total collected diamonds
        m_Diamonds = SaveManager.Instance.GetInt("TotalDiamonds");

        //Update HUD diamond collected text
        UpdateDiamondScore();

        //Resetting HUD diamond collected text
        m_Collectible.text = "0";

        //Retirve total stars collected
        _TotalStars = SaveManager.Instance.GetInt("TotalStars");


        // If the resource is missing or is not text, the as-cast gives null and the Split on the
        // next line throws.
        _ObjTextAsset = Resources.Load("LevelObjectives") as TextAsset;  // load external Objectives file
        // The split is on '\n' only, so a file with CRLF endings keeps a trailing '\r' on each
        // entry.
        _ObjectivesList = _ObjTextAsset.text.Split('\n');  // split every line into a string
        
		// Must come before DisplayObjectives, which indexes the list by _Currentlevel.
		_Currentlevel = CheckLevel();
		DisplayObjectives ();
    }
    void Update()
    {
    }

    /// <summary>
    /// Scores the finished run, shows the result on the HUD, then saves unlocks and moves the score
    /// card on.
    /// </summary>
    public void UpdateEndResult()
    {
        // Reset first, because the loop below adds to this count.
        _Stars = 0;
        //Checking objective score
        _ObjectiveDone = ObjectiveCheck(Application.loadedLevelName);
        Debug.Log(_ObjectiveDone[0] + " " + _ObjectiveDone[1] + " " + _ObjectiveDone[2]);
        //Updating HUD Objectives
        for (int i = 0; i < _ObjectiveDone.Length; i++)
        {
            
            if (_ObjectiveDone[i])
            {
                _Stars++;
                Debug.Log(_Stars);
                // The objective texts are looked up by the names "ObjectivesText1" to
                // "ObjectivesText3". If one is missing, Find returns null and GetComponent throws.
                GameObject.Find("ObjectivesText" + (i + 1).ToString()).GetComponent<TextMesh>().color = m_ObjectiveH;
            }
            else
            {
                GameObject.Find("ObjectivesText" + (i + 1).ToString()).GetComponent<TextMesh>().color = m_ObjectiveN;
            }
        }

        // Stars light from the left. With two objectives met, for example, stars 0 and 1 get
        // m_StarH and star 2 gets m_StarN.
        switch (_Stars)
        {
            case 0:
                m_StarTex[0].GetComponent<Renderer>().material.mainTexture = m_StarN;
                m_StarTex[1].GetComponent<Renderer>().material.mainTexture = m_StarN;
                m_StarTex[2].GetComponent<Renderer>().material.mainTexture = m_StarN;
                break;

            case 1:
                m_StarTex[0].GetComponent<Renderer>().material.mainTexture = m_StarH;
                m_StarTex[1].GetComponent<Renderer>().material.mainTexture = m_StarN;
                m_StarTex[2].GetComponent<Renderer>().material.mainTexture = m_StarN;
                break;

            case 2:
                m_StarTex[0].GetComponent<Renderer>().material.mainTexture = m_StarH;
                m_StarTex[1].GetComponent<Renderer>().material.mainTexture = m_StarH;
                m_StarTex[2].GetComponent<Renderer>().material.mainTexture = m_StarN;
                break;

            case 3:
                m_StarTex[0].GetComponent<Renderer>().material.mainTexture = m_StarH;
                m_StarTex[1].GetComponent<Renderer>().material.mainTexture = m_StarH;
                m_StarTex[2].GetComponent<Renderer>().material.mainTexture = m_StarH;
                break;
        }
        
        m_levelStatus.text = "Level Completed!";

        //Unlasking Next level, only getting All three objectives
        UpdateLevelUnlocking();

        // Runs after UpdateLevelUnlocking, so any unlock flag saved for this run is already
        // stored.
        m_ScoreCard.GetComponent<ScoreCard>().SetNextLevel();
    }
    /// <summary>
    /// For a known scene, counts how many objectives are already saved as 1, judges the three
    /// objectives for this run, and returns that run result. The save is written only if the run
    /// meets at least as many objectives as are saved. Example: saved 1,1,0 and the run meets only
    /// objective 3; 1 is less than 2, so the save stays and the method returns false,false,true.
    /// The save is replaced as a whole, not merged: a run meeting 1 and 3 over a saved 1,1,0 leaves
    /// 1,0,1.
    /// </summary>
    public bool[] ObjectiveCheck(string levelName)
    {
        int _CountCheck = 0;
        int _ObjectiveCompleted = 0;
        // The HUD object must be named "HUD" and its _Minutes string must parse as an integer, or
        // this throws.
        _Minutes = int.Parse(GameObject.Find("HUD").GetComponent<HUD3D>()._Minutes);
        // Starts all false, so the default case returns three falses and saves nothing.
        bool[] ObjectiveSuccess = new bool[3];
        ObjectiveSuccess[0] = false;
        ObjectiveSuccess[1] = false;
        ObjectiveSuccess[2] = false;
        // Scene names map to save-key numbers in the order of _Levels: Bank01 is 1, Bank02 is 2,
        // DockYard is 3, "DockYard 1" is 4, DubaiNight is 5, "DubaiNight 1" is 6, Level2 is 7 and
        // Level1 is 8.
        switch (levelName)
        {
            case "Bank01":
                _CountCheck = 0;
                _ObjectiveCompleted = 0;
                // A saved objective counts only when its value is exactly 1.
                if (SaveManager.Instance.GetInt("Level1Objective1") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level1Objective2") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level1Objective3") == 1)
                    _CountCheck++;

                // Diamonds collected in this run, taken from the HUD text.
                _TempDiamonds = int.Parse(m_Collectible.text);
                if (_TempDiamonds >= m_Level1Diamonds)
                    ObjectiveSuccess[0] = true;
                // m_SELLEROKills is reset to 0 in Start and is separate from _TotalKills.
                if (m_SELLEROKills >= m_SELLEROEnemyKillLimit)
                    ObjectiveSuccess[1] = true;
                if (_VivaanHack) //Special case condition
                    ObjectiveSuccess[2] = true;

                if (ObjectiveSuccess[0])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[1])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[2])
                    _ObjectiveCompleted++;

                // Uses >= so a tie still overwrites. With nothing saved the count is 0, so any run
                // is saved.
                if (_ObjectiveCompleted >= _CountCheck)
                {
                    // All three keys are cleared before being set, so the save matches this run
                    // exactly.
                    SaveManager.Instance.SetInt("Level1Objective1", 0);
                    SaveManager.Instance.SetInt("Level1Objective2", 0);
                    SaveManager.Instance.SetInt("Level1Objective3", 0);
                    if (ObjectiveSuccess[0])
                        SaveManager.Instance.SetInt("Level1Objective1", 1);
                    if (ObjectiveSuccess[1])
                        SaveManager.Instance.SetInt("Level1Objective2", 1);
                    if (ObjectiveSuccess[2])
                        SaveManager.Instance.SetInt("Level1Objective3", 1);
                }

                return ObjectiveSuccess;
            case "Bank02":
                _CountCheck = 0;
                _ObjectiveCompleted = 0;
                if (SaveManager.Instance.GetInt("Level2Objective1") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level2Objective2") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level2Objective3") == 1)
                    _CountCheck++;

                _TempDiamonds = int.Parse(m_Collectible.text);
                if (_TempDiamonds >= m_Level2Diamonds)
                    ObjectiveSuccess[0] = true;
                // Both of these pass by avoiding the hazard: no laser hit and no camera detection.
                if (!_HitByLaser)
                    ObjectiveSuccess[1] = true;
                if (!_CameraDetected)
                    ObjectiveSuccess[2] = true;
                if (ObjectiveSuccess[0])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[1])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[2])
                    _ObjectiveCompleted++;
                if (_ObjectiveCompleted >= _CountCheck)
                {
                    SaveManager.Instance.SetInt("Level2Objective1", 0);
                    SaveManager.Instance.SetInt("Level2Objective2", 0);
                    SaveManager.Instance.SetInt("Level2Objective3", 0);
                    if (ObjectiveSuccess[0])
                        SaveManager.Instance.SetInt("Level2Objective1", 1);
                    if (ObjectiveSuccess[1])
                        SaveManager.Instance.SetInt("Level2Objective2", 1);
                    if (ObjectiveSuccess[2])
                        SaveManager.Instance.SetInt("Level2Objective3", 1);
                }

                return ObjectiveSuccess;
            case "DockYard":
                _CountCheck = 0;
                _ObjectiveCompleted = 0;
                if (SaveManager.Instance.GetInt("Level3Objective1") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level3Objective2") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level3Objective3") == 1)
                    _CountCheck++;

                _TempDiamonds = int.Parse(m_Collectible.text);
                if (_TempDiamonds >= m_Level3Diamonds)
                    ObjectiveSuccess[0] = true;
                if (!_HitByFallingObstacle)
                    ObjectiveSuccess[1] = true;
                // Counts slots 0 to 4 only. With slots 0, 2 and 3 used, for example, the count is
                // 3 and the objective passes.
                int _charactersUsed = 0;
                for (int i = 0; i < 5; i++)
                {
                    if (m_CharacterUsed[i])
                        _charactersUsed++;
                }
                if (_charactersUsed >= 3)
                    ObjectiveSuccess[2] = true;

                if (ObjectiveSuccess[0])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[1])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[2])
                    _ObjectiveCompleted++;
                if (_ObjectiveCompleted >= _CountCheck)
                {
                    SaveManager.Instance.SetInt("Level3Objective1", 0);
                    SaveManager.Instance.SetInt("Level3Objective2", 0);
                    SaveManager.Instance.SetInt("Level3Objective3", 0);
                    if (ObjectiveSuccess[0])
                        SaveManager.Instance.SetInt("Level3Objective1", 1);
                    if (ObjectiveSuccess[1])
                        SaveManager.Instance.SetInt("Level3Objective2", 1);
                    if (ObjectiveSuccess[2])
                        SaveManager.Instance.SetInt("Level3Objective3", 1);
                }

                return ObjectiveSuccess;
            case "DockYard 1":
                _CountCheck = 0;
                _ObjectiveCompleted = 0;
                if (SaveManager.Instance.GetInt("Level4Objective1") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level4Objective2") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level4Objective3") == 1)
                    _CountCheck++;

                _TempDiamonds = int.Parse(m_Collectible.text);
                if (_TempDiamonds >= m_Level4Diamonds)
                    ObjectiveSuccess[0] = true;
                if (!_FellInWater)
                    ObjectiveSuccess[1] = true;
                _charactersUsed = 0;
                for (int i = 0; i < 5; i++)
                {
                    if (m_CharacterUsed[i])
                        _charactersUsed++;
                }
                // Needs four of slots 0 to 4.
                if (_charactersUsed >= 4)
                    ObjectiveSuccess[2] = true;
                if (ObjectiveSuccess[0])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[1])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[2])
                    _ObjectiveCompleted++;
                if (_ObjectiveCompleted >= _CountCheck)
                {
                    SaveManager.Instance.SetInt("Level4Objective1", 0);
                    SaveManager.Instance.SetInt("Level4Objective2", 0);
                    SaveManager.Instance.SetInt("Level4Objective3", 0);
                    if (ObjectiveSuccess[0])
                        SaveManager.Instance.SetInt("Level4Objective1", 1);
                    if (ObjectiveSuccess[1])
                        SaveManager.Instance.SetInt("Level4Objective2", 1);
                    if (ObjectiveSuccess[2])
                        SaveManager.Instance.SetInt("Level4Objective3", 1);
                }

                return ObjectiveSuccess;
            case "DubaiNight":
                _CountCheck = 0;
                _ObjectiveCompleted = 0;
                if (SaveManager.Instance.GetInt("Level5Objective1") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level5Objective2") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level5Objective3") == 1)
                    _CountCheck++;

                _TempDiamonds = int.Parse(m_Collectible.text);
                if (_TempDiamonds >= m_Level5Diamonds)
                    ObjectiveSuccess[0] = true;
                _charactersUsed = 0;
                for (int i = 0; i < 5; i++)
                {
                    if (m_CharacterUsed[i])
                        _charactersUsed++;
                }
                // Needs all five of slots 0 to 4.
                if (_charactersUsed >= 5)
                    ObjectiveSuccess[1] = true;
                // With a limit of 0, only a HUD minute reading of 0 passes.
                if (_Minutes <= m_Level5TimeLimit)
                    ObjectiveSuccess[2] = true;
                if (ObjectiveSuccess[0])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[1])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[2])
                    _ObjectiveCompleted++;
                if (_ObjectiveCompleted >= _CountCheck)
                {
                    SaveManager.Instance.SetInt("Level5Objective1", 0);
                    SaveManager.Instance.SetInt("Level5Objective2", 0);
                    SaveManager.Instance.SetInt("Level5Objective3", 0);
                    if (ObjectiveSuccess[0])
                        SaveManager.Instance.SetInt("Level5Objective1", 1);
                    if (ObjectiveSuccess[1])
                        SaveManager.Instance.SetInt("Level5Objective2", 1);
                    if (ObjectiveSuccess[2])
                        SaveManager.Instance.SetInt("Level5Objective3", 1);
                }

                return ObjectiveSuccess;
            case "DubaiNight 1":
                _CountCheck = 0;
                _ObjectiveCompleted = 0;
                if (SaveManager.Instance.GetInt("Level6Objective1") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level6Objective2") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level6Objective3") == 1)
                    _CountCheck++;

                _TempDiamonds = int.Parse(m_Collectible.text);
                if (_TempDiamonds >= m_Level6Diamonds)
                    ObjectiveSuccess[0] = true;

                if (_Minutes <= m_Level6TimeLimit)
                    ObjectiveSuccess[1] = true;

                // Passes only when slot 0 is the only one used; using any other slot makes it
                // fail.
                if (m_CharacterUsed[0] && !m_CharacterUsed[1] && !m_CharacterUsed[2] && !m_CharacterUsed[3] && !m_CharacterUsed[4] && !m_CharacterUsed[5])
                    ObjectiveSuccess[2] = true;

                if (ObjectiveSuccess[0])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[1])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[2])
                    _ObjectiveCompleted++;
                if (_ObjectiveCompleted >= _CountCheck)
                {
                    SaveManager.Instance.SetInt("Level6Objective1", 0);
                    SaveManager.Instance.SetInt("Level6Objective2", 0);
                    SaveManager.Instance.SetInt("Level6Objective3", 0);
                    if (ObjectiveSuccess[0])
                        SaveManager.Instance.SetInt("Level6Objective1", 1);
                    if (ObjectiveSuccess[1])
                        SaveManager.Instance.SetInt("Level6Objective2", 1);
                    if (ObjectiveSuccess[2])
                        SaveManager.Instance.SetInt("Level6Objective3", 1);
                }

                return ObjectiveSuccess;
            case "Level2":
                _CountCheck = 0;
                _ObjectiveCompleted = 0;
                if (SaveManager.Instance.GetInt("Level7Objective1") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level7Objective2") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level7Objective3") == 1)
                    _CountCheck++;

                _TempDiamonds = int.Parse(m_Collectible.text);
                if (_TempDiamonds >= m_Level7Diamonds)
                    ObjectiveSuccess[0] = true;
                _charactersUsed = 0;
                // This level counts all six slots and needs every one of them.
                for (int i = 0; i < m_CharacterUsed.Length; i++)
                {
                    if (m_CharacterUsed[i])
                        _charactersUsed++;
                }
                if (_charactersUsed >= 6)
                    ObjectiveSuccess[1] = true;
                // The kill objective passes at or above the limit, so a limit of 0 always passes.
                if (_TotalKills >= m_Level7KillLimit)
                    ObjectiveSuccess[2] = true;

                if (ObjectiveSuccess[0])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[1])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[2])
                    _ObjectiveCompleted++;
                if (_ObjectiveCompleted >= _CountCheck)
                {
                    SaveManager.Instance.SetInt("Level7Objective1", 0);
                    SaveManager.Instance.SetInt("Level7Objective2", 0);
                    SaveManager.Instance.SetInt("Level7Objective3", 0);
                    if (ObjectiveSuccess[0])
                        SaveManager.Instance.SetInt("Level7Objective1", 1);
                    if (ObjectiveSuccess[1])
                        SaveManager.Instance.SetInt("Level7Objective2", 1);
                    if (ObjectiveSuccess[2])
                        SaveManager.Instance.SetInt("Level7Objective3", 1);
                }

                return ObjectiveSuccess;
            case "Level1":
                _CountCheck = 0;
                _ObjectiveCompleted = 0;
                if (SaveManager.Instance.GetInt("Level8Objective1") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level8Objective2") == 1)
                    _CountCheck++;
                if (SaveManager.Instance.GetInt("Level8Objective3") == 1)
                    _CountCheck++;

                _TempDiamonds = int.Parse(m_Collectible.text);
                if (_TempDiamonds >= m_Level8Diamonds)
                    ObjectiveSuccess[0] = true;
                // Passes as long as the character never died in this run.
                if (!m_CharacterDead)
                    ObjectiveSuccess[1] = true;
                if (_TotalKills >= m_Level8KillLimit)
                    ObjectiveSuccess[2] = true;

                if (ObjectiveSuccess[0])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[1])
                    _ObjectiveCompleted++;
                if (ObjectiveSuccess[2])
                    _ObjectiveCompleted++;
                if (_ObjectiveCompleted >= _CountCheck)
                {
                    SaveManager.Instance.SetInt("Level8Objective1", 0);
                    SaveManager.Instance.SetInt("Level8Objective2", 0);
                    SaveManager.Instance.SetInt("Level8Objective3", 0);
                    if (ObjectiveSuccess[0])
                        SaveManager.Instance.SetInt("Level8Objective1", 1);
                    if (ObjectiveSuccess[1])
                        SaveManager.Instance.SetInt("Level8Objective2", 1);
                    if (ObjectiveSuccess[2])
                        SaveManager.Instance.SetInt("Level8Objective3", 1);
                }

                return ObjectiveSuccess;
            // Unknown scene: nothing is read or saved.
            default:
                return ObjectiveSuccess;

        }

    }
    /// <summary>
    /// Shows the saved diamond total on the HUD. In Start this is then overwritten with "0".
    /// </summary>
    void UpdateDiamondScore()
    {
        m_Diamonds = SaveManager.Instance.GetInt("TotalDiamonds");
        m_Collectible.text = m_Diamonds.ToString();
    }
    /// <summary>
    /// One kill per call, counted by the kill objectives of Level2 and Level1.
    /// </summary>
    public void IncrementKills()
    {
        _TotalKills = _TotalKills + 1;
    }
    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. It sets every star to
    /// unlit and the count text to zero.
    /// </summary>
    void Reset()
    {
        for (int i = 0; i < m_StarTex.Length; i++)
        {
            m_StarTex[i].GetComponent<Renderer>().material.mainTexture = m_StarN;

        }
        // The text may not be assigned yet when the component is first added.
        if (m_Collectible != null)
        {
            m_Collectible.text = "0";
        }

    }
    /// <summary>
    /// Shows the failure panel. Restart is offered only outside multiplayer. Pausing uses the
    /// static HUD3D flag, which affects all HUDs.
    /// </summary>
    public void LevelFail()
    {
        m_LevelFailObj.SetActive(true);
        
        if (MultiplayerGameManager.Instance != null)
        {
            m_LevelFailRestart.SetActive(false);
        }
        else
        {
            m_LevelFailRestart.SetActive(true);
        }
        HUD3D._isGamePaused = true;
    }
    /// <summary>
    /// For each level 1 to 7 whose three saved objectives are all 1, sets key "Level" plus the next
    /// number to 1. Example: Level3Objective1 to 3 all 1 sets "Level4". Every level is checked on
    /// each call, not only the current one, and unlocks are never cleared. Level 8's objectives
    /// unlock nothing.
    /// </summary>
    void UpdateLevelUnlocking()
    {
        for (int i = 1; i <= 7; i++)
        {
            int tempObj1 = 0, tempObj2 = 0, tempObj3 = 0;
            tempObj1 = SaveManager.Instance.GetInt("Level" + (i).ToString() + "Objective1");
            tempObj2 = SaveManager.Instance.GetInt("Level" + (i).ToString() + "Objective2");
            tempObj3 = SaveManager.Instance.GetInt("Level" + (i).ToString() + "Objective3");

            if (tempObj1 == 1 && tempObj2 == 1 && tempObj3 == 1)
            {
                SaveManager.Instance.SetInt("Level" + (i + 1).ToString(), 1);
            }
        }

    }

    /// <summary>
    /// Linear search of _Levels by scene name, returning the position counted from 1. A scene not
    /// in the list falls back to 1, so level 1's objectives are shown. "MainMenu" gives 9.
    /// </summary>
    int CheckLevel()
    {
        int _tempLevelInt = 1;
        for (int i = 0; i < _Levels.Length; i++)
        {
            if (Application.loadedLevelName == _Levels[i])
            {
                _tempLevelInt = i + 1;
                break;
            }
        }
        return _tempLevelInt;
    }

    /// <summary>
    /// Level L reads entries 3L-2, 3L-1 and 3L. Level 2, for example, reads entries 4, 5 and 6.
    /// Entry 0 is never shown, and the file needs at least 3L+1 entries or the lookup throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void DisplayObjectives()
    {
        m_Objective3.text = _ObjectivesList[_Currentlevel * 3];
        m_Objective2.text = _ObjectivesList[(_Currentlevel * 3) - 1];
        m_Objective1.text = _ObjectivesList[(_Currentlevel * 3) - 2];
      
    }
    /// <summary>
    /// Position in this array sets the level number. The field initializer has run before Start, so
    /// CheckLevel can use it.
    /// </summary>
    private string[] _Levels = { "Bank01", "Bank02", "DockYard", "DockYard 1", "DubaiNight", "DubaiNight 1", "Level2", "Level1", "MainMenu" };
}
