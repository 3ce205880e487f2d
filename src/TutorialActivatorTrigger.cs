/*
 * Picks a tutorial when a collider whose tag contains "Player" enters this trigger. The choice is
 * made by substrings of this object's name and, for some cases, of the entering object's name. The
 * tests run in the order CCTV, Glass, Lock, Enemy, Laser, and the first match wins. Leaving the
 * trigger sets eTT_MAX, which Tutorial shows as no prompt.
 */
using UnityEngine;

public class TutorialActivatorTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        // Contains rather than an exact compare, so any tag with "Player" in it counts.
        if (other.tag.Contains("Player"))
        {
            if (transform.name.Contains("CCTV"))
            {
                SingleTon<TutorialManager>.Instance.SetActiveTutorial(TutorialManager.TutorialTypes.eTT_CCTVMalFunction);
            }
            #region Break the glass cage with SELLERO
            else if (transform.name.Contains("Glass") && other.name.Contains("SELLERO"))
            {
                SingleTon<TutorialManager>.Instance.SetActiveTutorial(TutorialManager.TutorialTypes.eTT_BreakBomansCage);
            }
            #endregion

            else if (transform.name.Contains("Lock"))
            {
                // "hack the lock using boman"
                if (other.name.Contains("Boman"))
                {
                    SingleTon<TutorialManager>.Instance.SetActiveTutorial(TutorialManager.TutorialTypes.eTT_BomanLockPick);
                }

                else if (other.name.Contains("SELLERO"))
                {
                    SingleTon<TutorialManager>.Instance.SetActiveTutorial(TutorialManager.TutorialTypes.eTT_SwitchChar);
                }
            }

            else if (transform.name.Contains("Enemy"))
            {
                SingleTon<TutorialManager>.Instance.SetActiveTutorial(TutorialManager.TutorialTypes.eTT_Combat);
            }
            // "Hack the laser grid using VIVAN"
            else if (transform.name.Contains("Laser"))
            {
                SingleTon<TutorialManager>.Instance.SetActiveTutorial(TutorialManager.TutorialTypes.eTT_LaserHacking);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag.Contains("Player"))
        {
            // This also clears the success flag through SetActiveTutorial, so an unfinished step
            // is dropped when the player leaves.
            SingleTon<TutorialManager>.Instance.SetActiveTutorial(TutorialManager.TutorialTypes.eTT_MAX);
        }
    }
}
