/*
 * Drives an on-screen tutorial from state shared through the TutorialManager singleton. Each
 * frame, Update reads the active tutorial type. A Set*Conditions method writes the prompt, adds
 * input names to the allowed list and sets the flag combination the player must complete. Once the
 * player's recorded flags cover that combination, the success text shows, and after a delay
 * GratifyForSuccess sets the manager's success flag. On a later frame AfterCompletionGoTo sees
 * that flag and switches to the next tutorial type, so progress needs the success flag, the action
 * flags and the prompt all going through the manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour {

    public TextMesh m_TextToDisplay;
    public TutorialManager.ActionsAvailable m_ActionToPerform;
    public TutorialManager.TutorialTypes  m_TutorialType;

    /// <summary>
    /// Shown in place of the prompt once the required flags are all done.
    /// </summary>
    string _successText;
    /// <summary>
    /// Makes sure GratifyForSuccess starts only once per required action. Update clears it whenever
    /// m_ActionToPerform changes value.
    /// </summary>
    bool _justOnce;
    /// <summary>
    /// Compared each frame with m_ActionToPerform. Two tutorials in a row that require the same
    /// value would not clear _justOnce.
    /// </summary>
    TutorialManager.ActionsAvailable _prevActionToperform;
    GameObject _tutorialBG;

    void Start()
    {
        // Tutorials start disabled here even though Moving is made active; Update shows nothing
        // until m_TutorialsEnabled is set true.
        SingleTon<TutorialManager>.Instance.m_TutorialsEnabled = false;

        if (m_TextToDisplay == null)
        {
            m_TextToDisplay = GetComponentInChildren<TextMesh>();
        }

        // GameObject.Find returns null if no active object has this name, and Update then fails
        // when it toggles the background.
        _tutorialBG = GameObject.Find("TutorialBG");
        SingleTon<TutorialManager>.Instance.SetActiveTutorial(TutorialManager.TutorialTypes.eTT_Moving);
    }

    void AddAction(string name)
    {
        // The Set*Conditions methods call this every frame, so the Contains check keeps the list
        // from filling with duplicates.
        if (!SingleTon<TutorialManager>.Instance.m_ActionsAllowed.Contains(name))
        {
            SingleTon<TutorialManager>.Instance.m_ActionsAllowed.Add(name);
        }
    }

    void RemoveAction(string name)
    {
        if (SingleTon<TutorialManager>.Instance.m_ActionsAllowed.Contains(name))
        {
            SingleTon<TutorialManager>.Instance.m_ActionsAllowed.Remove(name);
        }
    }

    /// <summary>
    /// Checks whether every flag of the given action has been done by the player.
    /// </summary>
    /// <returns><c>true</c>, if task was completed, <c>false</c> otherwise.</returns>
    /// <param name="action">Action.</param>
    bool CheckActionDone(TutorialManager.ActionsAvailable action)
    {
        // This is a subset test. For Moving, action is MoveLeft|MoveRight = 3: done flags 1 give 3
        // & 1 = 1 ≠ 3, so it is false; once they are 3 it is true.
        if (action == (SingleTon<TutorialManager>.Instance.m_ActionDonebyPlayer & action))
        {
            return true;
        }

        return false;
    }

	void Update () 
    {
        #region Tut - Hide the background if not needed to stop blocking the view.
        if (m_TextToDisplay.text == string.Empty || m_TextToDisplay.text == string.Empty)
        {
            _tutorialBG.SetActive(false);
        }
        else
        {
            _tutorialBG.SetActive(true);
        }
        #endregion
        // While tutorials are disabled the text is blanked here. On the next frame the check above
        // then hides the background.
        if (!SingleTon<TutorialManager>.Instance.m_TutorialsEnabled)
        {
            m_TextToDisplay.text = string.Empty;
            return;
        }

        // Each case rewrites the prompt and the required action every frame. AfterCompletionGoTo
        // then switches types only when the success flag has been set.
        switch (SingleTon<TutorialManager>.Instance.m_ActiveTutorial)
        {
            case TutorialManager.TutorialTypes.eTT_Moving:
                SetMovingTutorialConditions();
                AfterCompletionGoTo(TutorialManager.TutorialTypes.eTT_CameraPanning);
                break;

            // No next tutorial is set here; the type stays until another SetActiveTutorial call
            // changes it.
            case TutorialManager.TutorialTypes.eTT_SwitchChar:
                SetSwitchCharConditions();

                break;

            case TutorialManager.TutorialTypes.eTT_CameraPanning:
                SetPanningConditions();
                AfterCompletionGoTo(TutorialManager.TutorialTypes.eTT_CameraPinching);
                break;
            // The CCTV prompt needs no player action. CheckActionDone sets success after 8 s, but
            // this case does not call AfterCompletionGoTo, so the type stays.
            case TutorialManager.TutorialTypes.eTT_CCTVMalFunction:
                SetCCTVMalFunctionConditions();
                break;

            case TutorialManager.TutorialTypes.eTT_CameraPinching:
                SetCameraPinchingConditions();
                AfterCompletionGoTo(TutorialManager.TutorialTypes.eTT_ResetAfterPinching);
                break;

            case TutorialManager.TutorialTypes.eTT_ResetAfterPinching:
                SetResetConditions();
                AfterCompletionGoTo(TutorialManager.TutorialTypes.eTT_MAX);
                break;

            case TutorialManager.TutorialTypes.eTT_Combat:
                SetCombatConditions();
                AfterCompletionGoTo(TutorialManager.TutorialTypes.eTT_MAX);
                break;

            case TutorialManager.TutorialTypes.eTT_BreakBomansCage:
                SetBreakBomansCageConditions();
                AfterCompletionGoTo(TutorialManager.TutorialTypes.eAA_ENDOFTUTORIAL);
                break;


            case TutorialManager.TutorialTypes.eTT_BomanLockPick:
                SetLockPickConditions();
                AfterCompletionGoTo(TutorialManager.TutorialTypes.eTT_MAX);
                break;

            case TutorialManager.TutorialTypes.eTT_LaserHacking:
                SetLaserHackingConditions();
                AfterCompletionGoTo(TutorialManager.TutorialTypes.eTT_BreakBomansCage);
                break;

            case TutorialManager.TutorialTypes.eAA_ENDOFTUTORIAL:
                SingleTon<TutorialManager>.Instance.StopTutorials();
                break;

            // eAA_NOTHING makes CheckActionDone return at once, so no success timer runs while
            // nothing is active.
            case TutorialManager.TutorialTypes.eTT_MAX:
                m_TextToDisplay.text = string.Empty;
                m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_NOTHING;
                break;
        }

        // This runs after the switch, so a new requirement set this frame clears _justOnce before
        // CheckActionDone tests it.
        if (_prevActionToperform != m_ActionToPerform)
        {
            _prevActionToperform = m_ActionToPerform;
            _justOnce = false;
        }

        CheckActionDone();
	}

    #region After Completion Trigger Next Tutorial Conditions

    void AfterCompletionGoTo(TutorialManager.TutorialTypes tutorialName)
    {
        // The flag is cleared while switching, so the next tutorial needs its own success before
        // it advances.
        if (SingleTon<TutorialManager>.Instance.IsCurrentTutorialSuccess)
        {
            SingleTon<TutorialManager>.Instance.m_ActiveTutorial = tutorialName;
            SingleTon<TutorialManager>.Instance.IsCurrentTutorialSuccess = false;
        }
    }

    void CheckActionDone()
    {
        if (m_ActionToPerform == TutorialManager.ActionsAvailable.eAA_NOTHING)
        {
            return;
        }

        // eAA_MAX marks a step that is timed rather than checked against player actions. Success
        // comes after 8 s regardless of the flags.
        if (m_ActionToPerform == TutorialManager.ActionsAvailable.eAA_MAX)
        {
            if (!_justOnce)
            {
                StartCoroutine("GratifyForSuccess", 8f);
                _justOnce = true;
            }
            return;
        }

        // The success text replaces the prompt only on this frame. On the next frame
        // Set*Conditions writes the prompt again before this check runs.
        if (CheckActionDone(m_ActionToPerform))
        {
            m_TextToDisplay.text = _successText;

            if (!_justOnce)
            {
                // The 3 s delay lets the success text stay up before the manager's success flag
                // advances the tutorial.
                StartCoroutine("GratifyForSuccess", 3f);
                _justOnce = true;
            }
        }
    }
    #endregion

    #region Tutorial conditions

    #region Moving
    void SetMovingTutorialConditions()
    {
        m_TextToDisplay.text = "Tap on the Left/Right arrow to navigate the character";
        _successText = "Success!";
        AddAction("MoveLeft");
        AddAction("MoveRight");

        m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_MoveLeft | TutorialManager.ActionsAvailable.eAA_MoveRight;
    }
    #endregion

    #region SwitchChar
    void SetSwitchCharConditions()
    {
        m_TextToDisplay.text = "Expand Player selection on top left and switch to Boman";
        _successText = "You have successfully changed your playable character";
        AddAction("PlayerSelect");
        AddAction("PlayerSelect_Fill_B");
        AddAction("PlayerSelect_Fill_S");

        m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_ExpandPlayerSelection | TutorialManager.ActionsAvailable.eAA_SelectBoman;
    }
    #endregion

    #region Panning
    void SetPanningConditions()
    {
        m_TextToDisplay.text = "Swipe across in any direction to view the entire level";
        _successText = "Success!";
        AddAction("Panning");
        // These names leave the allowed list while panning is taught.
        RemoveAction("MoveLeft");
        RemoveAction("MoveRight");
        // The move flags are cleared every frame during this step, so moves made here do not count
        // toward later steps.
        SingleTon<TutorialManager>.Instance.m_ActionDonebyPlayer &= ~(TutorialManager.ActionsAvailable.eAA_MoveLeft | TutorialManager.ActionsAvailable.eAA_MoveRight);
        m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_Panning;
    }
    #endregion

    #region CCTV
    void SetCCTVMalFunctionConditions()
    {
        m_TextToDisplay.text = "Watch the pattern of the switching ON and switching OFF of the  \n CCTV camera closely and make your move without being detected.";
        m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_MAX;
    }
    #endregion

    #region PinchIn
    void SetCameraPinchingConditions()
    {
        m_TextToDisplay.text = "Pinch in/Pinch out by using 2 fingers to \n view the entire level.";
        _successText = "Success!";
        AddAction("Pinching");
        m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_PinchIn;
    }
    #endregion

    #region Reset
    void SetResetConditions()
    {
        m_TextToDisplay.text = "Tap on Left/Right arrow key to get back in the gameplay.";
        _successText = "Success!";
        AddAction("MoveLeft");
        AddAction("MoveRight");
        // SetCurrentPlayerAction sets this flag for a left or a right move only while
        // ResetAfterPinching is active, so either arrow completes this step.
        m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_MoveleftOrRight;
    }
    #endregion

    #region Combat
    void SetCombatConditions()
    {
        m_TextToDisplay.text = "The security guard is guarding the door. \n Tap on the Attack button to engage SELLERO with the \n Security Guard in a combat and try to knock him down.";
        _successText = "You have killed your first enemy HURRAY!!!!";

        AddAction("MoveLeft");
        AddAction("MoveRight");
        AddAction("Attack");
        m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_Combat;
    }
    #endregion

    #region Break the glass cage
    void SetBreakBomansCageConditions()
    {
        m_TextToDisplay.text = "SELLERO can break things in the environment, \n now try to break the glass and take the Diamond.";
        _successText = "Success!";
        AddAction("MoveLeft");
        AddAction("MoveRight");
        AddAction("Attack");
        // Combat is cleared every frame in this step, so a Combat flag left from the combat step
        // is not kept.
        SingleTon<TutorialManager>.Instance.m_ActionDonebyPlayer &= ~(TutorialManager.ActionsAvailable.eAA_Combat);
        m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_BomansPrisonBreak;
    }
    #endregion

    #region Lock picking using Boman
    void SetLockPickConditions()
    {
        m_TextToDisplay.text = "Go to the door lock and tap the lock picking icon. \n Crack the code by solving the puzzle to unlock the door..";
        _successText = "Success!";
        AddAction("Ability");
        AddAction("LockPicked");
        m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_LockPick;
    }
    #endregion

    #region Laser Hacking using Vivan
    void SetLaserHackingConditions()
    {
        m_TextToDisplay.text = "You can hack this laser grid using Vivan. \n now try to hack the laser grid.";
        _successText = "Success!";
        AddAction("Ability");
        AddAction("HackLasers");

        AddAction("PlayerSelect_Fill_V");

          m_ActionToPerform = TutorialManager.ActionsAvailable.eAA_HackLasers;
    }
    #endregion

    #endregion

    #region MISC Coroutines
    IEnumerator GratifyForSuccess(float waitTime)
    {
        // Started by name with the delay as its argument: 3 s after an action check, 8 s for
        // eAA_MAX steps.
        yield return new WaitForSeconds(waitTime);
        SingleTon<TutorialManager>.Instance.IsCurrentTutorialSuccess = true;
    }

    /// <summary>
    /// Pulses target between its scale and 1.2× that scale until the success flag is set, then
    /// restores the scale it had at the start.
    /// </summary>
    IEnumerator PunchScale(Transform target)
    {
        bool scaledUp = false;
        Vector3 originalScale = target.localScale;
        Vector3 scaleTo = originalScale * 1.2f;
        float speed = 1f;

        while (!SingleTon<TutorialManager>.Instance.IsCurrentTutorialSuccess)
        {
            //scale
            if (!scaledUp)
            {
                // Each frame moves half the remaining distance toward scaleTo, e.g. from scale 1
                // to 1.1, then 1.15. The loop stops once the squared gap is under 0.0001, a
                // distance of 0.01.
                target.localScale = Vector3.Lerp(target.localScale, scaleTo, speed * 0.5f);
                if ((scaleTo - target.localScale).sqrMagnitude < 0.0001f)
                {
                    scaledUp = true;
                }
            }
            else
            {
                // Shrinks back more slowly, closing 10% of the gap per frame, then pauses 0.5 s
                // before the next pulse. Both steps are per frame, so the speed depends on frame
                // rate.
                target.localScale = Vector3.Lerp(target.localScale, originalScale, speed * 0.1f);
                if ((originalScale - target.localScale).sqrMagnitude < 0.0001f)
                {
                    yield return new WaitForSeconds(0.5f);
                    scaledUp = false;
                }
            }
            yield return null;
        }

        target.localScale = originalScale;
    }

    #endregion
}
