/*
 * Puts this object's particle renderer on the sorting layer named by layerName.
 */
using UnityEngine;

public class SortLayer : MonoBehaviour
{
    public string layerName;

    void Start()
    {
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = layerName;
    }
}
