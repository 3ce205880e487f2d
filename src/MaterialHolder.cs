/*
 * Stores a pair of materials, one normal and one highlight, set in the Inspector.
 */
using UnityEngine;

public class MaterialHolder : MonoBehaviour
{
    #region MemberVariables
    public Material m_Normal;
    public Material m_Highlight;
    #endregion
}
