/*
 * Shows one skin button in a skin picker, reading its sprite and unlock state from the
 * DataManager's Skins list at the position given by SkinID. Locked skins are drawn dark and
 * translucent and ignore clicks, and FixedUpdate keeps polling so a skin unlocked later brightens
 * and becomes clickable. While this skin is the DataManager's selected one, Update pulses its
 * scale, and Selected passes the choice to DataManager.UpdateSkinData.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skin : MonoBehaviour
{
    public string SkinID;
    public Sprite sprite;
    public Color SpriteColor;
    public Color trayColor;
    public Sprite groundSprite;

    [HideInInspector] public bool Unlocked;
    public bool IsSelected;

    DataManager dataManager;
    AudioManager audioManager;
    Image render;

    private float Scale = 1;
    private int sign = 1;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        render = GetComponent<Image>();
        dataManager = FindObjectOfType<DataManager>();
        // SkinID is parsed as a one-based number, so "1" reads Skins[0]; a non-numeric ID makes
        // int.Parse throw.
        render.sprite = dataManager.Skins[int.Parse(SkinID) - 1].sprite;
        Unlocked = dataManager.Skins[int.Parse(SkinID) - 1].IsUnlocked;

        if (Unlocked)
        {
            render.color = SpriteColor;
            render.raycastTarget = true;

            Unlocked = true;
        }
        else
        {
            render.color = new Color(0.2f, 0.2f, 0.2f, 0.6f);
            render.raycastTarget = false;
        }
        
    }

    public void Update()
    {
        if(dataManager.SkinSelected.SkinID == SkinID)
        {
            // At 0.5 per second the scale grows until it reaches 1.2, then shrinks until it drops
            // below 0.9, then grows again.
            Scale += 0.5f * sign * Time.deltaTime;
            gameObject.transform.localScale = Vector3.one * Scale;

            if (Scale >= 1.2f)
                sign = -1;
            else if (Scale < 0.9f)
                sign = 1;
        }
        else
        {
            gameObject.transform.localScale = Vector3.one;
        }
    }

    public void FixedUpdate()
    {
        Unlocked = dataManager.Skins[int.Parse(SkinID) - 1].IsUnlocked;

        if (Unlocked)
        {
            render.color = SpriteColor;
            render.raycastTarget = true;
        }
    }
    public void Selected()
    {
        if (Unlocked)
        {
            Scale = 1;
            dataManager.UpdateSkinData(SkinID);
            audioManager.PlayOnce("Landed");
        }
        
    }
}
