/// <summary>
/// Where a blow lands; picks the get-hit reaction.
/// </summary>
public enum AttackPart
{
	FACE_LEFT,
	FACE_RIGHT,
	FACE_CENTER,
	STOMACH
}
