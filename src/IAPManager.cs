using UnityEngine;

public class IAPManager : MonoBehaviour
{
    #region unity calls
    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion




    #region IAP methods for no ads
    /// <summary>
    /// Called from purchase callbacks; forwards to UnlockManager.Instance, so that object must be
    /// loaded.
    /// </summary>
    public void OnNoAdsSuccess()
    {
        Debug.Log("Successfully purchased NoAds");
        UnlockManager.Instance.UnlockNoAds();
    }

    public void OnNoAdsFailed()
    {
        Debug.Log("Failed to Purchase NoAds");
    }

    #endregion



}
