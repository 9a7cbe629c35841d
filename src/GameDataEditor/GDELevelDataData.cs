/*
 * Holds one level's record as cached fields and keeps them in step with GDEDataManager. Each
 * property setter writes through to the manager only when the new value differs from the cached
 * one. The write goes under a composite key made of the record key, an underscore and the field's
 * key name. Loading runs in a fixed order: LoadFromDict copies values from a dictionary, then
 * calls LoadFromSavedData, whose lookups replace them. Reset methods reset stored entries and
 * re-read values from the dictionary that GDEDataManager.Get returns, and ResetAll feeds that
 * dictionary back through LoadFromDict.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
	
namespace GameDataEditor
{
	/// <summary>
	/// Derives from IGDEData: the load methods override its members, and _key is not declared in
	/// this class. _key is the record key that every read and write here uses, and a new instance
	/// holds only C# defaults until a load method runs.
	/// </summary>
	public class GDELevelDataData : IGDEData
	{
		/// <summary>
		/// Leaves the key empty; LoadFromDict or LoadFromSavedData assign the real key when the
		/// record is loaded.
		/// </summary>
		public GDELevelDataData()
		{
			_key = string.Empty;
		}
	
		/// <summary>
		/// Stores the key without reading anything, so the fields stay false, 0, 0f or null until a
		/// load method is called.
		/// </summary>
		public GDELevelDataData(string key)
		{
			_key = key;
		}
	
		#region Variables
		
		#region Attributes
		
		/// <summary>
		/// Cached values for the 18 stored fields; the properties read these directly, and the load
		/// and reset methods assign them through out parameters or return values.
		/// </summary>
		private bool _isunlcok;
		
		private bool _isCompleted;
		
		private bool _mission1Completed;
		
		#endregion // Attributes
		#region Other Fields
		
		private int _unlockMoney;
		
		private int _hp;
		
		private int _nowStars;
		
		private int _money;
		
		private int _itemmoney;
		
		private int _TargetMoney;
		
		private int _weather;
		
		private float _Time;
		
		private float _g3st;
		
		private float _g2st;
		
		private float _g1st;
		
		private float _best;
		
		/// <summary>
		/// The three string fields differ from the numeric ones in that their value before loading
		/// is null rather than zero.
		/// </summary>
		private string _showName;
		
		private string _belongscene;
		
		private string _mission1;
		
		#endregion // Other Fields
		#endregion // Variables
		
		#region Strings
		
		/// <summary>
		/// Each key name has two uses: it is looked up in the dictionaries passed to LoadFromDict
		/// or returned by GDEDataManager.Get, and it is the suffix of the composite key for
		/// GDEDataManager reads and writes. Changing one string changes both lookups at once.
		/// </summary>
		private static string isunlcokKey = "isunlcok";
		
		private static string isCompletedKey = "isCompleted";
		
		private static string mission1CompletedKey = "mission1Completed";
		
		private static string unlockMoneyKey = "unlockMoney";
		
		private static string hpKey = "hp";
		
		private static string nowStarsKey = "nowStars";
		
		private static string moneyKey = "money";
		
		private static string itemmoneyKey = "itemmoney";
		
		private static string TargetMoneyKey = "TargetMoney";
		
		private static string weatherKey = "weather";
		
		private static string TimeKey = "Time";
		
		private static string g3stKey = "g3st";
		
		private static string g2stKey = "g2st";
		
		private static string g1stKey = "g1st";
		
		private static string bestKey = "best";
		
		private static string showNameKey = "showName";
		
		private static string belongsceneKey = "belongscene";
		
		private static string mission1Key = "mission1";
		
		#endregion // Strings
		
		#region Properties
		
		#region Attributes
		
		/// <summary>
		/// Accesses the isunlcok attribute in the database
		/// </summary>
		public bool isunlcok
		{
			get
			{
				return _isunlcok;
			}
			set
			{
				// The write happens only on a change, so assigning the cached value again makes no
				// GDEDataManager call; if the stored entry differs from the cache, such an
				// assignment leaves it as it is.
				if (_isunlcok != value)
				{
					_isunlcok = value;
					// The composite key joins record key and field name with an underscore: a
					// record keyed Level1 writes this flag under Level1_isunlcok.
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		
		/// <summary>
		/// Accesses the isCompleted attribute in the database
		/// </summary>
		public bool isCompleted
		{
			get
			{
				return _isCompleted;
			}
			set
			{
				if (_isCompleted != value)
				{
					_isCompleted = value;
					GDEDataManager.SetBool(_key + "_" + isCompletedKey, _isCompleted);
				}
			}
		}
		
		/// <summary>
		/// Accesses the mission1Completed attribute in the database
		/// </summary>
		public bool mission1Completed
		{
			get
			{
				return _mission1Completed;
			}
			set
			{
				if (_mission1Completed != value)
				{
					_mission1Completed = value;
					GDEDataManager.SetBool(_key + "_" + mission1CompletedKey, _mission1Completed);
				}
			}
		}
		
		#endregion // Attributes
		#region Other Properties
		
		/// <summary>
		/// Accesses the unlockMoney attribute in the database
		/// </summary>
		public int unlockMoney
		{
			get
			{
				return _unlockMoney;
			}
			set
			{
				if (_unlockMoney != value)
				{
					_unlockMoney = value;
					GDEDataManager.SetInt(_key + "_" + unlockMoneyKey, _unlockMoney);
				}
			}
		}
		
		/// <summary>
		/// Accesses the hp attribute in the database
		/// </summary>
		public int hp
		{
			get
			{
				return _hp;
			}
			set
			{
				// Same change check as every setter here: with hp cached at 100, setting 100 does
				// nothing, while setting 90 updates the cache and then calls SetInt with the new
				// value.
				if (_hp != value)
				{
					_hp = value;
					GDEDataManager.SetInt(_key + "_" + hpKey, _hp);
				}
			}
		}
		
		/// <summary>
		/// Accesses the nowStars attribute in the database
		/// </summary>
		public int nowStars
		{
			get
			{
				return _nowStars;
			}
			set
			{
				if (_nowStars != value)
				{
					_nowStars = value;
					GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
				}
			}
		}
		
		/// <summary>
		/// Accesses the money attribute in the database
		/// </summary>
		public int money
		{
			get
			{
				return _money;
			}
			set
			{
				if (_money != value)
				{
					_money = value;
					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		
		/// <summary>
		/// Accesses the itemmoney attribute in the database
		/// </summary>
		public int itemmoney
		{
			get
			{
				return _itemmoney;
			}
			set
			{
				if (_itemmoney != value)
				{
					_itemmoney = value;
					GDEDataManager.SetInt(_key + "_" + itemmoneyKey, _itemmoney);
				}
			}
		}
		
		/// <summary>
		/// Accesses the TargetMoney attribute in the database
		/// </summary>
		public int TargetMoney
		{
			get
			{
				return _TargetMoney;
			}
			set
			{
				if (_TargetMoney != value)
				{
					_TargetMoney = value;
					GDEDataManager.SetInt(_key + "_" + TargetMoneyKey, _TargetMoney);
				}
			}
		}
		
		/// <summary>
		/// Accesses the weather attribute in the database
		/// </summary>
		public int weather
		{
			get
			{
				return _weather;
			}
			set
			{
				if (_weather != value)
				{
					_weather = value;
					GDEDataManager.SetInt(_key + "_" + weatherKey, _weather);
				}
			}
		}
		
		/// <summary>
		/// Accesses the Time attribute in the database
		/// </summary>
		public float Time
		{
			get
			{
				return _Time;
			}
			set
			{
				// Float inequality follows IEEE rules, so a NaN value never equals the cache and
				// assigning NaN makes a SetFloat call every time.
				if (_Time != value)
				{
					_Time = value;
					GDEDataManager.SetFloat(_key + "_" + TimeKey, _Time);
				}
			}
		}
		
		/// <summary>
		/// Accesses the g3st attribute in the database
		/// </summary>
		public float g3st
		{
			get
			{
				return _g3st;
			}
			set
			{
				if (_g3st != value)
				{
					_g3st = value;
					GDEDataManager.SetFloat(_key + "_" + g3stKey, _g3st);
				}
			}
		}
		
		/// <summary>
		/// Accesses the g2st attribute in the database
		/// </summary>
		public float g2st
		{
			get
			{
				return _g2st;
			}
			set
			{
				if (_g2st != value)
				{
					_g2st = value;
					GDEDataManager.SetFloat(_key + "_" + g2stKey, _g2st);
				}
			}
		}
		
		/// <summary>
		/// Accesses the g1st attribute in the database
		/// </summary>
		public float g1st
		{
			get
			{
				return _g1st;
			}
			set
			{
				if (_g1st != value)
				{
					_g1st = value;
					GDEDataManager.SetFloat(_key + "_" + g1stKey, _g1st);
				}
			}
		}
		
		/// <summary>
		/// Accesses the best attribute in the database
		/// </summary>
		public float best
		{
			get
			{
				return _best;
			}
			set
			{
				if (_best != value)
				{
					_best = value;
					GDEDataManager.SetFloat(_key + "_" + bestKey, _best);
				}
			}
		}
		
		/// <summary>
		/// Accesses the showName attribute in the database
		/// </summary>
		public string showName
		{
			get
			{
				return _showName;
			}
			set
			{
				// String != compares text, not references, so assigning an equal string from
				// another source skips the write; null and an empty string count as different.
				if (_showName != value)
				{
					_showName = value;
					GDEDataManager.SetString(_key + "_" + showNameKey, _showName);
				}
			}
		}
		
		/// <summary>
		/// Accesses the belongscene attribute in the database
		/// </summary>
		public string belongscene
		{
			get
			{
				return _belongscene;
			}
			set
			{
				if (_belongscene != value)
				{
					_belongscene = value;
					GDEDataManager.SetString(_key + "_" + belongsceneKey, _belongscene);
				}
			}
		}
		
		/// <summary>
		/// Accesses the mission1 attribute in the database
		/// </summary>
		public string mission1
		{
			get
			{
				return _mission1;
			}
			set
			{
				if (_mission1 != value)
				{
					_mission1 = value;
					GDEDataManager.SetString(_key + "_" + mission1Key, _mission1);
				}
			}
		}
		
		#endregion // Other Properties
		#endregion // Properties
		
		#region Public Functions
		
		#region From Dict
	
		/// <summary>
		/// Loads from dict.
		/// </summary>
		/// <param name="dataKey">Key.</param>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			// The key is set before the null check so that both branches, and any later setter
			// writes, use the new record key.
			_key = dataKey;

			// With no dictionary, only the saved-data lookups run, and they receive the values the
			// fields already hold.
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
				return;
			}
			
			// Dictionary values are copied into all 18 fields first, each with the typed helper
			// matching its declared type.
			dict.TryGetBool(isunlcokKey, out _isunlcok);
			dict.TryGetBool(isCompletedKey, out _isCompleted);
			dict.TryGetBool(mission1CompletedKey, out _mission1Completed);
			dict.TryGetInt(unlockMoneyKey, out _unlockMoney);
			dict.TryGetInt(hpKey, out _hp);
			dict.TryGetInt(nowStarsKey, out _nowStars);
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetInt(itemmoneyKey, out _itemmoney);
			dict.TryGetInt(TargetMoneyKey, out _TargetMoney);
			dict.TryGetInt(weatherKey, out _weather);
			dict.TryGetFloat(TimeKey, out _Time);
			dict.TryGetFloat(g3stKey, out _g3st);
			dict.TryGetFloat(g2stKey, out _g2st);
			dict.TryGetFloat(g1stKey, out _g1st);
			dict.TryGetFloat(bestKey, out _best);
			dict.TryGetString(showNameKey, out _showName);
			dict.TryGetString(belongsceneKey, out _belongscene);
			dict.TryGetString(mission1Key, out _mission1);

			// Runs after the dictionary reads, so each saved-data lookup receives the dictionary
			// value as its second argument and its result is what finally stays in the field.
			LoadFromSavedData(dataKey);
		}
	
		#endregion
		#region From Save
		
		/// <summary>
		/// Load this instance.
		/// </summary>
		/// <param name="dataKey">Key.</param>
		public override void LoadFromSavedData(string dataKey) 
		{
			// The key is stored again because this method is also called on its own, not only from
			// LoadFromDict.
			_key = dataKey;
			
			// Every lookup passes the field's current value along with the composite key and
			// assigns the result back, so what the field held before this call travels into each
			// lookup.
			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
			_isCompleted = GDEDataManager.GetBool(_key + "_" + isCompletedKey, _isCompleted);
			_mission1Completed = GDEDataManager.GetBool(_key + "_" + mission1CompletedKey, _mission1Completed);
			_unlockMoney = GDEDataManager.GetInt(_key + "_" + unlockMoneyKey, _unlockMoney);
			_hp = GDEDataManager.GetInt(_key + "_" + hpKey, _hp);
			_nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey, _nowStars);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_itemmoney = GDEDataManager.GetInt(_key + "_" + itemmoneyKey, _itemmoney);
			_TargetMoney = GDEDataManager.GetInt(_key + "_" + TargetMoneyKey, _TargetMoney);
			_weather = GDEDataManager.GetInt(_key + "_" + weatherKey, _weather);
			_Time = GDEDataManager.GetFloat(_key + "_" + TimeKey, _Time);
			_g3st = GDEDataManager.GetFloat(_key + "_" + g3stKey, _g3st);
			_g2st = GDEDataManager.GetFloat(_key + "_" + g2stKey, _g2st);
			_g1st = GDEDataManager.GetFloat(_key + "_" + g1stKey, _g1st);
			_best = GDEDataManager.GetFloat(_key + "_" + bestKey, _best);
			_showName = GDEDataManager.GetString(_key + "_" + showNameKey, _showName);
			_belongscene = GDEDataManager.GetString(_key + "_" + belongsceneKey, _belongscene);
			_mission1 = GDEDataManager.GetString(_key + "_" + mission1Key, _mission1);
		}
		
		#endregion
		#region Reset
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_isunlcok()
		{
			// Resets one stored entry, then reloads only this field from the dictionary returned
			// by Get. Unlike ResetAll it runs no saved-data lookups, and the other 17 fields keep
			// their cached values.
			GDEDataManager.ResetToDefault(_key, isunlcokKey);

			Dictionary<string, object> dict;
			// Get supplies the record's dictionary through its out parameter; the next line reads
			// the field from that dictionary.
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlcokKey, out _isunlcok);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_isCompleted()
		{
			GDEDataManager.ResetToDefault(_key, isCompletedKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isCompletedKey, out _isCompleted);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_mission1Completed()
		{
			GDEDataManager.ResetToDefault(_key, mission1CompletedKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(mission1CompletedKey, out _mission1Completed);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_unlockMoney()
		{
			GDEDataManager.ResetToDefault(_key, unlockMoneyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(unlockMoneyKey, out _unlockMoney);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_hp()
		{
			GDEDataManager.ResetToDefault(_key, hpKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(hpKey, out _hp);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_nowStars()
		{
			GDEDataManager.ResetToDefault(_key, nowStarsKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowStarsKey, out _nowStars);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(moneyKey, out _money);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_itemmoney()
		{
			GDEDataManager.ResetToDefault(_key, itemmoneyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(itemmoneyKey, out _itemmoney);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_TargetMoney()
		{
			GDEDataManager.ResetToDefault(_key, TargetMoneyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(TargetMoneyKey, out _TargetMoney);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_weather()
		{
			GDEDataManager.ResetToDefault(_key, weatherKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(weatherKey, out _weather);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_Time()
		{
			GDEDataManager.ResetToDefault(_key, TimeKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Same reset pattern for a float field: the value comes back through TryGetFloat, the
			// helper LoadFromDict uses for this key.
			dict.TryGetFloat(TimeKey, out _Time);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_g3st()
		{
			GDEDataManager.ResetToDefault(_key, g3stKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(g3stKey, out _g3st);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_g2st()
		{
			GDEDataManager.ResetToDefault(_key, g2stKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(g2stKey, out _g2st);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_g1st()
		{
			GDEDataManager.ResetToDefault(_key, g1stKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(g1stKey, out _g1st);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_best()
		{
			GDEDataManager.ResetToDefault(_key, bestKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(bestKey, out _best);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_showName()
		{
			GDEDataManager.ResetToDefault(_key, showNameKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Reads the text back with TryGetString, matching how LoadFromDict reads showName.
			dict.TryGetString(showNameKey, out _showName);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_belongscene()
		{
			GDEDataManager.ResetToDefault(_key, belongsceneKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(belongsceneKey, out _belongscene);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_mission1()
		{
			GDEDataManager.ResetToDefault(_key, mission1Key);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(mission1Key, out _mission1);
		}
		
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void ResetAll()
		{
			// Resets each of the 18 keys once; the order differs from the field declarations, but
			// every reset happens before the single reload below.
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, showNameKey);
			GDEDataManager.ResetToDefault(_key, belongsceneKey);
			GDEDataManager.ResetToDefault(_key, unlockMoneyKey);
			GDEDataManager.ResetToDefault(_key, TimeKey);
			GDEDataManager.ResetToDefault(_key, g3stKey);
			GDEDataManager.ResetToDefault(_key, g2stKey);
			GDEDataManager.ResetToDefault(_key, g1stKey);
			GDEDataManager.ResetToDefault(_key, hpKey);
			GDEDataManager.ResetToDefault(_key, nowStarsKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, bestKey);
			GDEDataManager.ResetToDefault(_key, itemmoneyKey);
			GDEDataManager.ResetToDefault(_key, TargetMoneyKey);
			GDEDataManager.ResetToDefault(_key, mission1Key);
			GDEDataManager.ResetToDefault(_key, weatherKey);
			GDEDataManager.ResetToDefault(_key, isCompletedKey);
			GDEDataManager.ResetToDefault(_key, mission1CompletedKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Reloads every field through LoadFromDict, which ends with the saved-data lookups, so
			// after ResetAll the fields hold those lookups' results; if Get yields a null
			// dictionary, only the lookups run.
			LoadFromDict(_key, dict);
		}
		#endregion
		#endregion // Public Functions
	}
}
