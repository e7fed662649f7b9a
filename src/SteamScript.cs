using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using UnityEngine.Serialization;


/// <summary>
/// Keeps one persistent object that loads the Steam stats, checks the achievement thresholds and
/// stores the stats back to Steam.
/// </summary>
public class SteamScript : MonoBehaviour
{
	public static SteamScript instanceSteamScript;

	protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;
	private CallResult<NumberOfCurrentPlayers_t> m_NumberOfCurrentPlayers;

	//Our GameID
	private CGameID m_GameID;

	// Did we get the stats from Steam?
	private bool m_bRequestedStats;
	private bool m_bStatsValid;

	// Should we store stats this frame?
	private bool m_bStoreStats;


	//Callbacks
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
	protected Callback<UserStatsStored_t> m_UserStatsStored;
	protected Callback<UserAchievementStored_t> m_UserAchievementStored;
	protected Callback<GlobalStatsReceived_t> m_GlobalStats;

	//User Stats
	private int m_numberOfEnemiesKilled = 0;
	private int m_numberOfPlantsPlanted = 0;
	private int m_numberOfTimesFishing = 0;
	private int m_numberOfSoulstones = 0;
	private int m_earlyAccessPlayer = 0;

	private void OnEnable()
	{

		// Without Steam, the object neither registers as the instance nor creates any callbacks.
		if (!SteamManager.Initialized)
			return;

		// Only the first enabled copy survives a scene load; later copies destroy themselves.
		if (instanceSteamScript != null && instanceSteamScript != this)
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);
		instanceSteamScript = this;

		// Cache the GameID for use in the Callbacks
		m_GameID = new CGameID(SteamUtils.GetAppID());

		//Callbacks
		m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
		m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
		m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
		m_GlobalStats = Callback<GlobalStatsReceived_t>.Create(OnGlobalStatsReceived);
		
		// These need to be reset to get the stats upon an Assembly reload in the Editor.
		m_bRequestedStats = false;
		m_bStatsValid = false;
	}


	#region Invokes

	void UpdateStatInvoke()
	{
		UpdateStat(Achievement.KILL_ENEMIES, 1);
	}
	void UnlockAchievementInvoke()
	{
		UnlockAchievement(Achievement.KILL_SKULLY);
	}
	#endregion

	#region Debug
	public void ClearAchievements()
	{
		foreach (var ach in m_Achievements)
		{
			SteamUserStats.ClearAchievement(ach.m_eAchievementID.ToString());
		}
	}

	public void ClearStatsAndAchievements()
	{
		SteamUserStats.ResetAllStats(true);
	}

	public void GetGlobalStats()
	{
		double globalStat;
		SteamUserStats.GetGlobalStat("KILL_ENEMIES_STAT", out globalStat);
		Debug.Log("GLOBAL : " + globalStat);
	}
	#endregion
	
	#region Update
	//Update is called once per frame
	private void Update()
	{
		if (!SteamManager.Initialized)
		{
			Debug.Log("Not Initialized");
			return;
		}

		// Get info from Steam
		if (!m_bRequestedStats)
		{
			// Is Steam Loaded? if no, can't get stats, done
			if (!SteamManager.Initialized)
			{
				m_bRequestedStats = true;
				return;
			}

			// Requesting the stats does not load them. They count as loaded only once
			// OnUserStatsReceived reports OK for this game.
			bool bSuccess = SteamUserStats.RequestCurrentStats();

			// This function should only return false if we weren't logged in, and we already checked that.
			// But handle it being false again anyway, just ask again later.
			m_bRequestedStats = bSuccess;
		}

		// Achievements are not checked and nothing is stored until the stats have arrived.
		if (!m_bStatsValid)
		{
			Debug.Log("Stats not valid");
			return;
		}

		// Evaluate achievements
		foreach (Achievement_t achievement in m_Achievements)
		{
			if (achievement.m_bAchieved)
				continue;	//Already has Achievement

			switch (achievement.m_eAchievementID)
			{
		        case Achievement.KILL_ENEMIES:
                     // Each counter achievement unlocks once its stat reaches the threshold, for
                     // example 500 kills.
                     if (m_numberOfEnemiesKilled >= 500)
                     {
                         UnlockAchievement(achievement);
                     }
                     break;
                
		        case Achievement.PLANT_VEGGIES:
                     if (m_numberOfPlantsPlanted >= 100)
                     {
                         UnlockAchievement(achievement);
                     }
                     break;
					
			    case Achievement.FISH:
			        if (m_numberOfTimesFishing >= 100)
			        {
			            UnlockAchievement(achievement);
			        }
			        break;
			    
			    case Achievement.GET_SOULSTONES:
			        if (m_numberOfSoulstones >= 100)
			        {
			            UnlockAchievement(achievement);
			        }
			        break;
			}
		}

		// Store stats in the Steam database if necessary
		if (m_bStoreStats)
		{
			// already set any achievements in UnlockAchievement
			// set stats
			SteamUserStats.SetStat(Stat.KILL_ENEMIES_STAT.ToString(), m_numberOfEnemiesKilled);
			SteamUserStats.SetStat(Stat.PLANT_VEGGIES_STAT.ToString(), m_numberOfPlantsPlanted);
			SteamUserStats.SetStat(Stat.FISH_STAT.ToString(), m_numberOfTimesFishing);
			SteamUserStats.SetStat(Stat.GET_SOULSTONES_STAT.ToString(), m_numberOfSoulstones);
			

			bool bSuccess = SteamUserStats.StoreStats();

			// If this failed, we never sent anything to the server, try
			// again later.
			m_bStoreStats = !bSuccess;
		}
	}
	
	#endregion

	#region Steamworks Callback Functions

	//Allows me to update an achievement on steam
	public void UnlockSteamAchievement(string apiKey)
	{
		bool check;
		// This reads Steam's own unlock state, so an achievement Steam already holds is not set or
		// stored again.
		SteamUserStats.GetAchievement(apiKey, out check);
		if (!check)
		{
			SteamUserStats.SetAchievement(apiKey);
			SteamUserStats.StoreStats();
			SteamAPI.RunCallbacks();
		}
	}
	
	//Allows me to unlock achievements
	void UnlockAchievement(Achievement_t achievement)
	{
		if (achievement.m_bAchieved)
		{
			return;
		}
		
		// The local flag is set first, so a later Update or call does not unlock it a second time.
		achievement.m_bAchieved = true;

		// mark it down
		SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());

		// Store stats now because we unlocked an achievement
		m_bStoreStats = true;
	}
	
	public void UnlockAchievement(Achievement achievement)
	{
		foreach (var achiveToUpdate in m_Achievements)
		{
			if (achiveToUpdate.m_eAchievementID == achievement)
			{
				// The first matching entry that is already achieved ends the search.
				if (achiveToUpdate.m_bAchieved)
					break;
				UnlockAchievement(achiveToUpdate);
			}
		}
	}
	
	#endregion

	#region CallbackFunctions
	
	//This will get the statistics from the server
	private void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		//Required or the whole program crashes
		if (!SteamManager.Initialized)
			return;
        
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("Statisztikák és eredmények fogadása a Steamtől\r\n");
				m_bStatsValid = true;
				
				// load achievements and update
				foreach (Achievement_t achievement in m_Achievements)
				{
					// The out argument writes Steam's unlock state straight into the cached entry.
					bool ret = SteamUserStats.GetAchievement(achievement.m_eAchievementID.ToString(), out achievement.m_bAchieved);
					if (ret)
					{
						achievement.m_strName = SteamUserStats.GetAchievementDisplayAttribute(achievement.m_eAchievementID.ToString(), "name");
						achievement.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(achievement.m_eAchievementID.ToString(), "desc");
						
					}
					else
					{
						Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + achievement.m_eAchievementID +
						         "\r\nRegisztrálva van a Steam partner oldalán?");
					}
				}

				SteamUserStats.GetStat(Stat.KILL_ENEMIES_STAT.ToString(), out m_numberOfEnemiesKilled);
				SteamUserStats.GetStat(Stat.PLANT_VEGGIES_STAT.ToString(), out m_numberOfPlantsPlanted);
				SteamUserStats.GetStat(Stat.FISH_STAT.ToString(), out m_numberOfTimesFishing);
				SteamUserStats.GetStat(Stat.GET_SOULSTONES_STAT.ToString(), out m_numberOfSoulstones);
				// A nonzero EARLY_ACCESS stat marks the player as early access for this session. A
				// zero leaves the game flag as it is.
				SteamUserStats.GetStat("EARLY_ACCESS", out m_earlyAccessPlayer);
				if (m_earlyAccessPlayer != 0)
				{
					GameController.earlyAccessPlayer = true;
				}
			}
			else
			{
				Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
    }
    
	//Stores to the steam database
	private void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("StoreStats - success");
			}
			else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
			{
				// One or more stats we set broke a constraint.They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				Debug.Log("StoreStats - some failed to validate");
				// Fake up a callback here so that we re-load the values.
				UserStatsReceived_t callback = new UserStatsReceived_t();
                callback.m_eResult = EResult.k_EResultOK;
                callback.m_nGameID = (ulong)m_GameID;
                OnUserStatsReceived(callback);
            }
            else
            {
                Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
            }
        }
    }
    
	//Callback to an achievement was unlocked
	private void OnAchievementStored(UserAchievementStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			// A max progress of zero means a real unlock; otherwise this is only a progress
			// notice.
			if (0 == pCallback.m_nMaxProgress)
			{
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
			}
			else
			{
				Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," +
				          pCallback.m_nMaxProgress + ")");
			}
		}
    }
    
	private void OnGlobalStatsReceived(GlobalStatsReceived_t globalStatsReceivedT)
	{
		if ((ulong)m_GameID == globalStatsReceivedT.m_nGameID)
		{
		}
	}

	#endregion


	#region Update Local Stats

	public void UpdateStat(Achievement achievement, int valueToAdd)
	{
		// Increments made before the stats load are dropped, not queued.
		if (!m_bStatsValid)	//Stats must be valid to update
			return;

		//Update Local Stats
		switch (achievement)
		{
			case Achievement.KILL_ENEMIES:
                m_numberOfEnemiesKilled += valueToAdd;
                break;
                
            case Achievement.PLANT_VEGGIES:
                m_numberOfPlantsPlanted += valueToAdd;
                break;
			
            case Achievement.FISH:
                m_numberOfTimesFishing += valueToAdd;
                break;
            
            case Achievement.GET_SOULSTONES:
                m_numberOfSoulstones += valueToAdd;
                break;
		}
	
		//Store Stats
		m_bStoreStats = true;
	}

	public void SetStatEarlyAccess()
	{
		if(!m_bStatsValid) return;

		//Set Early Access Stat
		SteamUserStats.SetStat("EARLY_ACCESS", 1);
		m_earlyAccessPlayer = 1;
		GameController.earlyAccessPlayer = true;
	}
	#endregion

	#region Achievement Enum



	/// <summary>
	/// ToString of these names is sent to Steam as the API key, so each name must match the key
	/// registered on Steam.
	/// </summary>
	public enum Achievement : int
	{
		KILL_SKULLY,
		KILL_GROVE,
		KILL_BUGBUG,
		KILL_SANDRHINO,
		KILL_HOGRIDER,
		KILL_ELCAPITAN,
		KILL_YEETUS,
		KILL_DRACULA,
		KILL_GLUTTON,
		KILL_MATRIARCH,
		GRAVEYARD,
		HUNTSMAN,
		GLOWBUG,
		SOUTHERN,
		HUNTING,
		SILVERBANE,
		SNOWSCALE,
		CASTLE,
		V_VEGAN,
		REACH_10,
		REACH_20,
		ALL_VEGGIES,
		ALL_ENEMIES,
		TUTORIAL,
		KILL_ENEMIES,
		PLANT_VEGGIES, 
		UNLOCK_WELL,
		FISH,
		FIRST_HARVEST,
		GET_SOULSTONES,
		STRIKE,
		GET_PETS, 
		COSMETICS,
		GAMEMODES,
		UNLOCK_CLASS,
		BOSSRUSH,
		PACIFIST,
		MINE,
		LUMBERMILL,
		CRAFT_SOULBRICK,
		CRAFT_SOULPLANK,
		WIGGLES,
		YLGA,
		ELGA
	};

	/// <summary>
	/// These names are also sent as Steam stat keys through ToString.
	/// </summary>
	public enum Stat : int
	{
		KILL_ENEMIES_STAT,
		PLANT_VEGGIES_STAT,
		FISH_STAT,
		GET_SOULSTONES_STAT
	}

	#endregion
	
	#region Achievement List
	
	/// <summary>
	/// UnlockAchievement by enum only finds ids listed here, so an enum value with no entry in this
	/// list never unlocks.
	/// </summary>
	public static Achievement_t[] m_Achievements = {
		//Player Achievements
		new Achievement_t(Achievement.KILL_SKULLY,"KILL_SKULLY","" ),
		new Achievement_t(Achievement.KILL_GROVE,"KILL_GROVE","" ),
		new Achievement_t(Achievement.KILL_BUGBUG,"KILL_BUGBUG","" ),
		new Achievement_t(Achievement.KILL_SANDRHINO,"KILL_SANDRHINO","" ),
		new Achievement_t(Achievement.KILL_HOGRIDER,"KILL_HOGRIDER","" ),
		new Achievement_t(Achievement.KILL_ELCAPITAN,"KILL_ELCAPITAN","" ),
		new Achievement_t(Achievement.KILL_YEETUS,"KILL_YEETUS","" ),
		new Achievement_t(Achievement.KILL_DRACULA,"KILL_DRACULA","" ),
		new Achievement_t(Achievement.KILL_GLUTTON,"KILL_GLUTTON","" ),
		new Achievement_t(Achievement.KILL_MATRIARCH,"KILL_MATRIARCH","" ),


		//Veggie Achievements
		new Achievement_t(Achievement.GRAVEYARD,"GRAVEYARD","" ),
		new Achievement_t(Achievement.HUNTSMAN,"HUNTSMAN","" ),
		new Achievement_t(Achievement.GLOWBUG,"GLOWBUG","" ),
		new Achievement_t(Achievement.SOUTHERN,"SOUTHERN","" ),
		new Achievement_t(Achievement.HUNTING,"HUNTING","" ),
		new Achievement_t(Achievement.SILVERBANE,"SILVERBANE","" ),
		new Achievement_t(Achievement.SNOWSCALE,"SNOWSCALE","" ),
		new Achievement_t(Achievement.CASTLE,"CASTLE","" ),
		new Achievement_t(Achievement.V_VEGAN,"V_VEGAN","" ),

		//Progress Achievement 
		new Achievement_t(Achievement.REACH_10,"REACH_10","" ),
		new Achievement_t(Achievement.REACH_20,"REACH_20","" ),
		new Achievement_t(Achievement.ALL_VEGGIES,"ALL_VEGGIES","" ),
		new Achievement_t(Achievement.ALL_ENEMIES,"ALL_ENEMIES","" ),
		new Achievement_t(Achievement.TUTORIAL,"TUTORIAL","" ),

		//Game Achievements
		new Achievement_t(Achievement.KILL_ENEMIES,"KILL_ENEMIES","" ),
		new Achievement_t(Achievement.PLANT_VEGGIES,"PLANT_VEGGIES","" ),
		new Achievement_t(Achievement.UNLOCK_WELL,"UNLOCK_WELL","" ),
		new Achievement_t(Achievement.FISH,"FISH",""),
		new Achievement_t(Achievement.FIRST_HARVEST,"FIRST_HARVEST","" ),
		new Achievement_t(Achievement.GET_SOULSTONES,"GET_SOULSTONES","" ),
		new Achievement_t(Achievement.STRIKE,"STRIKE","" ),
		new Achievement_t(Achievement.GET_PETS,"GET_PETS", ""),
		new Achievement_t(Achievement.COSMETICS,"COSMETICS","" ),
		new Achievement_t(Achievement.GAMEMODES,"GAMEMODES","" ),
		new Achievement_t(Achievement.UNLOCK_CLASS,"UNLOCK_CLASS","" ),
		new Achievement_t(Achievement.BOSSRUSH,"BOSSRUSH","" ),
		new Achievement_t(Achievement.PACIFIST,"PACIFIST","" ),

		new Achievement_t(Achievement.MINE,"MINE","" ),
		new Achievement_t(Achievement.LUMBERMILL,"LUMBERMILL","" ),
		new Achievement_t(Achievement.CRAFT_SOULBRICK,"CRAFT_SOULBRICK","" ),
		new Achievement_t(Achievement.CRAFT_SOULPLANK,"CRAFT_SOULPLANK","" ),

		new Achievement_t(Achievement.WIGGLES,"WIGGLES","" ),
		new Achievement_t(Achievement.YLGA,"YLGA","" ),
		new Achievement_t(Achievement.ELGA,"ELGA","" ),
	};
	
	#endregion

	#region Achievement Struct
	//Achievements structure

	public class Achievement_t 
	{

		public Achievement m_eAchievementID;

		public string m_strName;
		public string m_strDescription;
		public bool m_bAchieved;

		/// <summary>
		/// Creates an Achievement. You must also add the Achievement to the list of Achievements
		/// </summary>
		/// <param name="achievementID"></param>
		/// <param name="name"></param>
		/// <param name="desc"></param>
		public Achievement_t(Achievement achievementID, string name, string desc) 
		{
			m_eAchievementID = achievementID;

			m_strName = name;
			m_strDescription = desc;
			m_bAchieved = false;
		}
	}
	#endregion
}
