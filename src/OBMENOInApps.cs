/*
 * Grants in-app purchase rewards by matching a consumed purchase's product id against allSkus by
 * index. Instance finds the scene's component lazily and caches it.
 */
using UnityEngine;

public class OBMENOInApps :MonoBehaviour {

    /// <summary>
    /// Searches with FindObjectOfType only while the cache is null; with no component in the scene
    /// it returns null, and the next call searches again.
    /// </summary>
    public static OBMENOInApps Instance {
        get {
            if (_instance == null)
            {
                _instance = FindObjectOfType<OBMENOInApps>();
            }
            return _instance;
        }
    }
    static OBMENOInApps _instance;
    #region UNITY_MONOBEHAVIOUR_METHODS

    public string[] allSkus;
	public string key;
	// Use this for initialization
	void Start () {
       
	}

    public void purchaseSucessEvent(GooglePurchase purchase)
    {

        Debug.Log("Purchased successfully");

        // The comparisons stop at the first match, so for a duplicated id the lowest index wins.
        // An unmatched id reads allSkus[0] through [8], so the array needs at least nine entries
        // or IndexOutOfRangeException is thrown.
        if (purchase.productId == allSkus[0])
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
        }
        else if (purchase.productId == allSkus[1])
        {
            PlayerPrefs.SetInt("car1", 1);
            PlayerPrefs.SetInt("car2", 1);
            PlayerPrefs.SetInt("car3", 1);
            PlayerPrefs.SetInt("car4", 1);
            PlayerPrefs.SetInt("car5", 1);
            PlayerPrefs.SetInt("car6", 1);
        }
        else if (purchase.productId == allSkus[2])
        {
            // Sets rather than adds: the stored count becomes 11 whatever it was before.
            PlayerPrefs.SetInt("levels_unlock", 11);
        }
        else if (purchase.productId == allSkus[3])
        {
            // Money packs add to the current total; GetInt gives 0 when the key is missing.
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 40000);
        }
        else if (purchase.productId == allSkus[4])
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 80000);
        }
        else if (purchase.productId == allSkus[5])
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 300000);
        }
        else if (purchase.productId == allSkus[6])
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 650000);
        }
        else if (purchase.productId == allSkus[7] || purchase.productId == allSkus[8])
        {
        }


    }
    #endregion
}
