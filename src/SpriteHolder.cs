/*
 * Stores a pair of sprites, one normal and one highlight, set in the Inspector.
 */
using UnityEngine;

public class SpriteHolder : MonoBehaviour
{
    #region MemberVariables
    public Sprite m_Normal;
    public Sprite m_Highlight;
    #endregion
}
