// Stand-in for the ad and cross-promotion SDK: it prints the page it would show an ad on, and what
// it would open, and shows no ad once the no-ads purchase has set NoAdsDone.
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
    public static gameConfigs mee;
    public const string INGAME_page = "INGAME", LEVELCOMPLETE_page = "LEVELCOMPLETE", LEVELFAIL_page = "LEVELFAIL";
    public const string NoAdsDone = "NoAdsDone";

    void Start()
    {
        mee = this;
    }

    public void runActions(string page)
    {
        if (PlayerPrefs.GetString(NoAdsDone) != "true") print("ad on " + page);
    }
}

public static class GameConfigs2015
{
    public static void moreGames() => Debug.Log("moreGames: would open the maker's page in the store");
    public static void shareNew() => Debug.Log("shareNew: would open the share sheet");
}
