using UnityEngine;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene loads; the first DataManager is kept and any later one is
    /// destroyed.
    /// </summary>
    private static DataManager instance;
    public SkinClass[] Skins;
    [HideInInspector]
    public SkinClass SkinSelected;
    private int credits;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
            // The first skin is worn until another is chosen.
            SkinSelected = Skins[0];
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public int GetCredits()
    {
        return credits;
    }

    public void AddCredits(int qty)
    {
        credits += qty;
    }

    public void SpendCredits(int qty)
    {
        credits -= qty;
    }

    /// <summary>
    /// SkinID is the 1-based number of the skin in Skins, as Skin reads it.
    /// </summary>
    public void UpdateSkinData(string SkinID)
    {
        SkinSelected = Skins[int.Parse(SkinID) - 1];
    }
}
