using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the scrolling lists: one item per entry, made from a prefab and stacked downward under
/// this object, with each comma-separated part of the entry shown in the item's child TextMesh of
/// the matching column name. Dragging the pointer up or down scrolls the items; releasing on an
/// item without dragging raises ScrollItemOnReleased with that item.
/// </summary>
public class ScrollList : MonoBehaviour
{
	public event System.Action<GameObject> ScrollItemOnReleased;

	public GameObject m_ListItemPrefab;
	/// <summary>Distance between two items, in world units.</summary>
	public float m_ItemSpacing = 1.0f;
	/// <summary>Pointer movement, in pixels, past which a press becomes a drag.</summary>
	public float m_DragThreshold = 10.0f;

	private List<GameObject> _items = new List<GameObject>();
	private string[] _columns = new string[0];
	private Transform _content;
	private GameObject _pressedItem;
	private Vector3 _pressPos;
	private Vector3 _lastPos;
	private bool _dragging;
	private bool _pressed;

	protected void OnEnable()
	{
		if(_content == null)
		{
			_content = new GameObject("Content").transform;
			_content.parent = transform;
			_content.localPosition = Vector3.zero;
			_content.localRotation = Quaternion.identity;
			_content.localScale = Vector3.one;
		}
	}

	protected void OnDisable()
	{
		_pressed = false;
	}

	/// <summary>
	/// Replaces the items with one per entry, using prefab and the column names of its TextMeshes.
	/// </summary>
	public void InitiateNewList(List<string> entries, GameObject prefab, string[] columns)
	{
		foreach(GameObject item in _items)
		{
			Destroy(item);
		}
		_items.Clear();
		m_ListItemPrefab = prefab;
		_columns = columns;
		_content.localPosition = Vector3.zero;
		UpdateList(entries);
	}

	/// <summary>
	/// Shows entries in the existing items, adding items for new entries and removing spare ones.
	/// </summary>
	public void UpdateList(List<string> entries)
	{
		while(_items.Count > entries.Count)
		{
			Destroy(_items[_items.Count - 1]);
			_items.RemoveAt(_items.Count - 1);
		}
		while(_items.Count < entries.Count)
		{
			GameObject item = Instantiate(m_ListItemPrefab);
			item.transform.parent = _content;
			item.transform.localPosition = new Vector3(0, -_items.Count * m_ItemSpacing, 0);
			item.transform.localRotation = Quaternion.identity;
			_items.Add(item);
		}
		for(int i = 0; i < entries.Count; i++)
		{
			string[] parts = entries[i].Split(',');
			for(int c = 0; c < _columns.Length && c < parts.Length; c++)
			{
				Transform column = _items[i].transform.Find(_columns[c]);
				if(column != null)
				{
					column.GetComponent<TextMesh>().text = parts[c];
				}
			}
		}
	}

	protected void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			_pressedItem = ItemAt(Input.mousePosition);
			_pressed = _pressedItem != null;
			_dragging = false;
			_pressPos = _lastPos = Input.mousePosition;
		}
		else if(_pressed && Input.GetMouseButton(0))
		{
			if((Input.mousePosition - _pressPos).magnitude > m_DragThreshold)
			{
				_dragging = true;
			}
			if(_dragging)
			{
				Scroll(_lastPos, Input.mousePosition);
			}
			_lastPos = Input.mousePosition;
		}
		if(_pressed && Input.GetMouseButtonUp(0))
		{
			_pressed = false;
			if(!_dragging && ItemAt(Input.mousePosition) == _pressedItem && ScrollItemOnReleased != null)
			{
				ScrollItemOnReleased(_pressedItem);
			}
		}
	}

	// Moves the items by the pointer's movement in world units at the list's depth, keeping the
	// first item no lower than its start and the last no higher than the first's start.
	void Scroll(Vector3 from, Vector3 to)
	{
		Camera cam = Camera.main;
		float depth = cam.WorldToScreenPoint(transform.position).z;
		Vector3 a = transform.InverseTransformPoint(cam.ScreenToWorldPoint(new Vector3(from.x, from.y, depth)));
		Vector3 b = transform.InverseTransformPoint(cam.ScreenToWorldPoint(new Vector3(to.x, to.y, depth)));
		float y = Mathf.Clamp(_content.localPosition.y + (b.y - a.y), 0, Mathf.Max(0, (_items.Count - 1) * m_ItemSpacing));
		_content.localPosition = new Vector3(0, y, 0);
	}

	GameObject ItemAt(Vector3 screenPos)
	{
		RaycastHit hit;
		if(Physics.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit))
		{
			foreach(GameObject item in _items)
			{
				if(hit.transform == item.transform || hit.transform.IsChildOf(item.transform))
				{
					return item;
				}
			}
		}
		return null;
	}
}
