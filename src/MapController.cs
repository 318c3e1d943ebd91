/*
 * Picks a random map on start and whenever asked. It first hides all maps and tells the
 * SpawnController whether the pick is the bonus map.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public GameObject[] maps;
    SpawnController sc;

    void Start()
    {
        sc = GetComponent<SpawnController>();
        LoadMap();
    }

    void DisableAllMaps()
    {
        for (int i = 0; i < maps.Length; i++)
        {
            GameObject m = CFX_SpawnSystem.GetNextObject(maps[i], false);
            m.SetActive(false);
        }
    }

    public void LoadMap()
    {
        DisableAllMaps();

        // The int overload excludes the top, so this gives 0 to maps.Length - 1.
        int r = Random.Range(0, maps.Length);

        // bonus map is last
        bool b = r == 9;

        sc.SetBonusMap(b);

        CFX_SpawnSystem.GetNextObject(maps[r], true);
    }
}
