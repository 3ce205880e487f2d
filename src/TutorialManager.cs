/*
 * Holds the tutorial state shared through the singleton: the allowed input names, the enabled
 * flag, the active tutorial, the player's completed actions as bit flags, and the success flag.
 * DoesUserDoneCorrectAction records each reported action name as a flag and answers whether that
 * input is allowed. Tutorial reads these fields each frame to decide completion and to advance the
 * step. SetActiveTutorial, Pause/UnPause and StopTutorials change the mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager : SingleTon<TutorialManager>
{
    public List<string> m_ActionsAllowed = new List<string>();
    public bool m_TutorialsEnabled;
    public TutorialTypes m_ActiveTutorial;
    /// <summary>
    /// Completed actions as a bitmask. Flags stay set until code clears them explicitly, such as
    /// the clears in Tutorial's panning and cage steps.
    /// </summary>
    public ActionsAvailable m_ActionDonebyPlayer;
    GUISkin _guiSkin;
    bool _currentTutorialStatus;

    bool _isCurrentTutorialSuccess;
    public bool IsCurrentTutorialSuccess { get { return _isCurrentTutorialSuccess; } set { _isCurrentTutorialSuccess = value; } }

    void Start()
    {
        // This is null if the resource is missing or is not a GUISkin.
        _guiSkin = Resources.Load("GUI/Skin") as GUISkin;
    }

    #region Player Correct Action

    public void SetCurrentPlayerAction(string actionName)
    {
        // Names without a case, such as "Attack" or "Ability", set no flag; they only matter for
        // the allowed-list check.
        switch (actionName)
        {
            case "MoveLeft":
                m_ActionDonebyPlayer |= ActionsAvailable.eAA_MoveLeft;
                // Outside ResetAfterPinching only the one-direction flag is set. The
                // either-direction flag belongs to the reset step alone.
                if(m_ActiveTutorial == TutorialTypes.eTT_ResetAfterPinching)
                {
                    m_ActionDonebyPlayer |= ActionsAvailable.eAA_MoveleftOrRight;
                }
                break;

            case "MoveRight":
                m_ActionDonebyPlayer |= ActionsAvailable.eAA_MoveRight;
                if (m_ActiveTutorial == TutorialTypes.eTT_ResetAfterPinching)
                {
                    m_ActionDonebyPlayer |= ActionsAvailable.eAA_MoveleftOrRight;
                }
                break;

            case "PlayerSelect":
                m_ActionDonebyPlayer |= ActionsAvailable.eAA_ExpandPlayerSelection;
                break;

            case "PlayerSelect_Fill_B":
                m_ActionDonebyPlayer |= ActionsAvailable.eAA_SelectBoman;
                break;

            case "Panning":
                m_ActionDonebyPlayer |= ActionsAvailable.eAA_Panning;
                break;

            case "Pinching":
                m_ActionDonebyPlayer |= ActionsAvailable.eAA_PinchIn;
                break;

            case "Combat":
                m_ActionDonebyPlayer |=  ActionsAvailable.eAA_Combat;
                break;

            case "LockPicked":
                m_ActionDonebyPlayer |= ActionsAvailable.eAA_LockPick;
                break;

            case "PrisonBreak":
                m_ActionDonebyPlayer |= ActionsAvailable.eAA_BomansPrisonBreak;
                break;
            case "HackLasers":
                m_ActionDonebyPlayer |= ActionsAvailable.eAA_HackLasers;
                break;
        }
    }

    public bool DoesUserDoneCorrectAction(string actionName)
    {
        // While tutorials are off, every input is allowed and no flag is recorded.
        if (!m_TutorialsEnabled)
        {
            return true;
        }

        // The flag is recorded before the allowed check, so an action that is not allowed still
        // counts as done.
        SetCurrentPlayerAction(actionName);
       
        if (!m_ActionsAllowed.Contains(actionName))
        {
            return false;
        }

        return true;
    }
    #endregion

    public void SetActiveTutorial(TutorialTypes type)
    {
        m_ActiveTutorial = type;
        // This clears any success left over from the previous step, so the new step cannot advance
        // at once.
        IsCurrentTutorialSuccess = false;
    }

    public void PauseTutorials()
    {
        // A second Pause before UnPause would save false, and UnPause would then leave tutorials
        // off.
        _currentTutorialStatus = m_TutorialsEnabled;
        m_TutorialsEnabled = false;
    }

    public void UnPauseTutorials()
    {
        m_TutorialsEnabled = _currentTutorialStatus;
    }

    public void StopTutorials()
    {
        m_TutorialsEnabled = false;
    }

    #region ENUMS
    /// <summary>
    /// Each value is one bit, so Tutorial can OR several into one requirement and test them with a
    /// mask.
    /// </summary>
    [System.Flags]
    public enum ActionsAvailable
    {
        eAA_MoveLeft = 1 << 0,
        eAA_MoveRight = 1 << 1,
        eAA_PinchIn = 1 << 2,
        eAA_ResetAfterPinching = 1 << 3,
        eAA_Panning = 1 << 4,
        eAA_ExpandPlayerSelection = 1 << 5,
        eAA_SelectBoman = 1 << 6,
        eAA_Combat = 1 << 7,
        eAA_LockPick = 1 << 8,
        eAA_MoveleftOrRight = 1 << 9,
        eAA_BomansPrisonBreak = 1 << 10,
        eAA_HackLasers = 1 << 11,


        eAA_NOTHING = 2049,
        eAA_MAX = 2050
    }

    /// <summary>
    /// The declared order does not set the sequence; Tutorial names each next step explicitly.
    /// </summary>
    public enum TutorialTypes
    {
        eTT_Moving = 0,
        eTT_CameraPanning,
        eTT_CameraPinching,
        eTT_CCTVMalFunction,
        eTT_IntroduceAI,
        eTT_BreakBomansCage,
        eTT_SwitchChar,
        eTT_ResetAfterPinching,
        eTT_Combat,
        eTT_BomanLockPick,
        eTT_LaserHacking,
        eAA_ENDOFTUTORIAL,
        eTT_MAX,
    }
    #endregion
}
