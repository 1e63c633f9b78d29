using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

/// <summary>
/// The one manager kept across scene loads: muted scene loads and the ad unit keys.
/// </summary>
public class UnityManager : MonoBehaviour
{

    // Ad unit keys, set by the scene.
    public string clave_video;
    public string clave_intersticial;

    private static UnityManager activo;
    private InterstitialAd intersticial;

    /// <summary>
    /// The scene's manager, or a new one on first use.
    /// </summary>
    public static UnityManager GetActiveUnityManager
    {
        get
        {
            if (!activo)
            {
                activo = FindObjectOfType<UnityManager>();
            }
            if (!activo)
            {
                activo = new GameObject("UnityManager").AddComponent<UnityManager>();
            }
            return activo;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        pide_intersticial();
    }

    /// <summary>
    /// Each scene's Start turns the volume back on when sound is on.
    /// </summary>
    public void LoadSceneMute(string scene)
    {
        AudioListener.volume = 0f;
        SceneManager.LoadScene(scene);
    }

    public string getVideoRewardKey()
    {
        return clave_video;
    }

    /// <summary>
    /// Shows the interstitial when one is loaded, and requests the next.
    /// </summary>
    public void ForcePub()
    {
        if (intersticial != null && intersticial.IsLoaded())
        {
            intersticial.Show();
        }
        pide_intersticial();
    }

    private void pide_intersticial()
    {
        intersticial = new InterstitialAd(clave_intersticial);
        intersticial.LoadAd(new AdRequest.Builder().Build());
    }
}
