using UnityEngine;
using UnityEngine.UI;

public class ButtonPressed : MonoBehaviour
{
    public Image buttonImage;
    private Color initialColor;
    public Color PressedColor;
    private bool pressed;
    // Start is called before the first frame update
    void Start()
    {
        // The colour at Start is the one restored on release.
        initialColor = buttonImage.color;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        // Colour is applied on the next fixed step, not when Pressed or Released is called.
        if(pressed){
            buttonImage.color = PressedColor;
        }else{
            buttonImage.color = initialColor;
        }

    }

    public void Pressed(){
        pressed = true;
    }

    public void Released(){        
        pressed = false;
    }
}
