using UnityEngine;

/// <summary>Builders for area F: the mini-game boards and the tutorial text, as the level scenes hold them.</summary>
static partial class Scene
{
	/// <summary>A trigger volume named as the level names it.</summary>
	public static GameObject Trigger(string name, Vector3 pos, Vector3 size)
	{
		var go = Obj(name, null, pos, typeof(BoxCollider));
		var box = go.GetComponent<BoxCollider>();
		box.isTrigger = true; box.size = size;
		return go;
	}

	/// <summary>The guided tutorial: its text over the "TutorialBG" panel.</summary>
	public static Tutorial GuidedTutorial()
	{
		Obj("TutorialBG");
		var tut = Obj("Tutorial", null, Vector3.zero, typeof(Tutorial));
		Obj("Text", tut.transform, Vector3.zero, typeof(TextMesh));
		return tut.GetComponent<Tutorial>();
	}
}
