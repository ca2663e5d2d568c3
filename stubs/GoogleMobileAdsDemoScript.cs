// Stand-in for the rewarded-ad service: no ad is loaded or shown. Opting to watch one grants its
// reward in credits through DataManager at once.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public int RewardCredits;

    public void UserOptToWatchAd()
    {
        FindObjectOfType<DataManager>().AddCredits(RewardCredits);
    }
}
