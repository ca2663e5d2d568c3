using UnityEngine;

public class RNGSkin : MonoBehaviour
{
    /// <summary>
    /// Unlocks one of the locked skins, picked at random. Does nothing once all are unlocked.
    /// </summary>
    public void GetSkin()
    {
        DataManager dataManager = FindObjectOfType<DataManager>();
        SkinClass[] locked = System.Array.FindAll(dataManager.Skins, skin => !skin.IsUnlocked);
        if (locked.Length > 0)
        {
            locked[Random.Range(0, locked.Length)].IsUnlocked = true;
        }
    }
}
