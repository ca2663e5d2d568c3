using UnityEngine;

public class ParticleSystemDestroy : MonoBehaviour
{
    /// <summary>
    /// Set by GroundTile before Start, so the burst takes the tile's colour.
    /// </summary>
    [HideInInspector]
    public Color color;

    void Start()
    {
        ParticleSystem.MainModule main = GetComponent<ParticleSystem>().main;
        main.startColor = color;
        // The burst's object removes itself once the burst is over.
        Destroy(this.gameObject, main.duration);
    }
}
