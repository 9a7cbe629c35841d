using UnityEngine;

/// <summary>
/// The people prefabs that tasks make their waiting people from.
/// </summary>
public class PeoplePrefabLoader : MonoBehaviour
{
    public DancePeople[] dancePeoplePrefabs;

    public DancePeople RandomDancePeoplePrefab()
    {
        return dancePeoplePrefabs[Random.Range(0, dancePeoplePrefabs.Length)];
    }
}
