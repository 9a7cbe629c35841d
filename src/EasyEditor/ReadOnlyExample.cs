/*
 * On Start, collects every Weapon on this object and its children into a read-only serialized
 * array, then moves each Weapon to the world origin.
 */
using UnityEngine;
using EasyEditor;

namespace EasyEditor
{
	public class ReadOnlyExample : MonoBehaviour
	{
		[SerializeField]
		[ReadOnly]
	    [Message("The weapon list is initialized at start with weapon under this game object.")]
	    private Weapon[] weaponList;

		void Start()
		{
			weaponList = GetComponentsInChildren<Weapon>();
			foreach (Weapon weapon in weaponList)
			{
				weapon.transform.position = Vector3.zero;
			}
		}
	}

	public class Weapon : MonoBehaviour
	{
	}
}
