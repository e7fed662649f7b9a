// Stands in for the Steamworks.NET sample's SteamManager, the scene's MonoBehaviour that starts the
// Steam API, runs its callbacks each frame and shuts it down. Initialized holds while one is running.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager s_instance;
    bool m_bInitialized;

    public static bool Initialized => s_instance != null && s_instance.m_bInitialized;

    void Awake()
    {
        if (s_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        s_instance = this;
        DontDestroyOnLoad(gameObject);
        m_bInitialized = SteamAPI.Init();
    }

    void Update()
    {
        if (m_bInitialized) SteamAPI.RunCallbacks();
    }

    void OnDestroy()
    {
        if (s_instance != this) return;
        s_instance = null;
        if (m_bInitialized) SteamAPI.Shutdown();
        m_bInitialized = false;
    }
}
