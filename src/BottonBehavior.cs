/*
 * Handles menu buttons and the Space key: it loads scenes by name, swaps panels, buys a random
 * skin with credits and asks for a rewarded ad. Credits and ads go through objects it finds in the
 * scene at click time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BottonBehavior : MonoBehaviour
{ 
    public GameObject ActualPanel;
    public GameObject NextPanel;
    public RNGSkin RNGSkin;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space)){
            int act = SceneManager.GetActiveScene().buildIndex;

            // Space steps back one build index, so index 2 loads 1, and at index 0 the app quits.
            if(act > 0) SceneManager.LoadScene(act - 1);
            else Application.Quit();

        }
    }
    public void Play() 
    {
        SceneManager.LoadScene("MainGame");
    }
    public void Restart() 
    {
        SceneManager.LoadScene("MainGame");
    }
    public void MainScreen()
    {
        SceneManager.LoadScene("Start");
    }

    public void Next(){

        ActualPanel.SetActive(false);
        NextPanel.SetActive(true);

    }
    public void NextNoHide(){
        NextPanel.SetActive(true);
    }
    public void Back(){

        ActualPanel.SetActive(false);
        NextPanel.SetActive(true);
    }

    public void SpenCredits(int qty){
        DataManager dataManager = FindObjectOfType<DataManager>();
        // Credits are spent and a skin drawn only when the balance covers the cost; otherwise
        // nothing happens.
        if(dataManager.GetCredits() >= qty){
            dataManager.SpendCredits(qty);
            RNGSkin.GetSkin();
        }

    }

    public void GetCredits(){
        GoogleMobileAdsDemoScript googleMobileAdsDemoScript = FindObjectOfType<GoogleMobileAdsDemoScript>();
        googleMobileAdsDemoScript.UserOptToWatchAd();
    }
}
