/*
 * Global tuning values parsed once from JSON into a static instance. Initialize fills the instance
 * only if none exists, so later calls are ignored, and Get returns null until it has run. Each
 * nested serializable struct groups the constants for one game area, and JsonUtility fills only
 * fields whose names match the JSON keys.
 */
using System;
using UnityEngine;

public class AllGameSettings 
{
	private static AllGameSettings instance;
	public General _GENERAL_;
	public Timmies _TIMMIES_;
	public Audience _AUDIENCE_;
	public Clowns _CLOWNS_;
	public SuperBoosts _SUPER_BOOSTS_;
	public Dambos _DAMBOS_;
	public Stages _STAGES_;
	public CircusImprovements _CIRCUS_IMPROVEMENTS_;
	
	
	public static AllGameSettings Get() { return instance; }
	public static void Initialize(string dataJson)
	{
		if (instance == null)
		{
			// JsonUtility leaves any field missing from the JSON at its default value, such as 0
			// or null.
			instance=JsonUtility.FromJson<AllGameSettings>(dataJson);
		}
	}
	
	
	[Serializable]
	public struct General
	{
		public int PRESTIGE_UNLOCK_LEVEL;
		public int SUPER_BOSS_EACH_STAGES;
		public double OFFLINE_DIVISOR;
	}
	
	
	[Serializable]
	public struct Audience
	{
		public float REVEAL_TIME;
		public float BASE_ACTIVE_DURATION;
		/// <summary>
		/// Entry x is the max stage that unlocks audience slot x. AudienceManager reads indices 0
		/// through 5, so at least six entries are needed.
		/// </summary>
		public int[] STAGES_UNLOCK_SLOTS;
		/// <summary>
		/// StringID of the person DiscoverAPerson picks before any other.
		/// </summary>
		public string FIRST_PERSON_ID;
	}
	
	[Serializable]
	public struct Timmies
	{
		public float LAUNCHTIMMY_INCREMENTAL_BASE; 
		public float TAPTIMMY_INCREMENTAL_BASE; 
		public float TAPTIMMY_CRITICAL_CHANCE_BASE;
		public float[] TAPTIMMY_CRITICAL_POWER_BASE;
	}
	[Serializable]
	public struct Clowns
	{
		public float GOLDEN_CLOWN_BASE_CHANCE;
		public double GOLDEN_CLOWN_BASE_MULTIPLIER;
		public float SCALE_COMMON;
		public float SCALE_BOSS;
		public float FADE_IN_DURATION;
		public float FADE_OUT_DURATION;
		public float TIME_TO_BEAT_BOSS;
		public float LOOTHAT_SCALE_ONE;
		public double HEALTH_FLOOR;
		public double HEALTH_BASE_1;
		public double HEALTH_BASE_2;
		public double HEALTH_EXP_STAGE;
		public double HEALTH_BOSS_;
	}
	
	[Serializable]
	public struct SuperBoosts
	{
		public int ADSPOWER_MAX_STEPS;
		public double ADSPOWER_GOLD_MULTIPLIER_BASE;
		public float ADSPOWER_TIME_EACH_VIEW;
		public float ADSPOWER_DIAMONDS_COOLDOWN;
		public int ADSPOWER_DIAMONDS_VALUE;
		public int AUTO_TAPS_PER_SECOND;
	}
	
	[Serializable]
	public struct Dambos
	{
		public float BASE_APPEAR_TIME;
		public int AD_DIAMONDS_MIN;
		public int AD_DIAMONDS_MAX;
		public float SIMPLE_MONEY_MULT_MIN;
		public float SIMPLE_MONEY_MULT_MAX;
		public float ADS_MONEY_MULT_MIN;
		public float ADS_MONEY_MULT_MAX;
		public float CHANCE_ADSDIAMONDS;
		public float CHANCE_ADSMONEY;
		public float CHANCE_SIMPLEMONEY;
	}
	
	[Serializable]
	public struct Stages
	{
		/// <summary>
		/// Level and quantity pairs read from JSON under the short keys L and Q.
		/// </summary>
		public QtyLevel[] qtyClowns;
		
		[Serializable]
		public struct QtyLevel
		{
			/// <summary>
			/// The private fields carry the JSON key names, and the properties below expose them
			/// read-only.
			/// </summary>
			[SerializeField]private int L;
			[SerializeField]private int Q;
			public int Level { get { return L; } }
			public int Qty { get { return Q; } }
		}
	}

	[Serializable]
	public struct CircusImprovements
	{
		/// <summary>
		/// Food launches the player needs before each cannon shot.
		/// </summary>
		public int CANNON_BASE_TAPS;
		/// <summary>
		/// The cannon shot deals this many seconds of the current damage per second.
		/// </summary>
		public float CANNON_BASE_SECONDS_DMG;
	}
}
