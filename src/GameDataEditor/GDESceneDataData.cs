/*
 * Holds one scene record as cached fields kept in step with GDEDataManager: one flag, two
 * integers, one float and eleven strings. Property setters write through under the record key, an
 * underscore and the field name, and skip the call when the value is unchanged. LoadFromDict fills
 * fields from a dictionary, then hands off to LoadFromSavedData, whose results overwrite them; a
 * null dictionary goes straight to the saved-data step. Per-field Reset methods reset one stored
 * entry and re-read that field from GDEDataManager.Get, while ResetAll resets all fifteen and
 * reloads through LoadFromDict.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
	
namespace GameDataEditor
{
	/// <summary>
	/// Same structure as the level record: _key comes from IGDEData and every composite key is
	/// built from it, so setters write under whatever key is current when they run.
	/// </summary>
	public class GDESceneDataData : IGDEData
	{
		/// <summary>
		/// Starts with an empty key; a load call supplies the real one.
		/// </summary>
		public GDESceneDataData()
		{
			_key = string.Empty;
		}
	
		/// <summary>
		/// Keeps the key but loads nothing; fields stay at their C# defaults until LoadFromDict or
		/// LoadFromSavedData runs.
		/// </summary>
		public GDESceneDataData(string key)
		{
			_key = key;
		}
	
		#region Variables
		
		#region Attributes
		
		/// <summary>
		/// The only bool field; its key name matches the level record's flag, but the composite key
		/// differs whenever the record keys differ, since the record key comes first.
		/// </summary>
		private bool _isunlcok;
		
		#endregion // Attributes
		#region Other Fields
		
		private int _money;
		
		private int _itemSkin;
		
		/// <summary>
		/// The only float field; it is read and written with the float variants of the manager and
		/// dictionary calls.
		/// </summary>
		private float _light;
		
		/// <summary>
		/// Eleven string fields follow; all are null before loading and are written with SetString.
		/// </summary>
		private string _sceneName;
		
		private string _usd;
		
		private string _paykey;
		
		private string _viewImage;
		
		private string _roadTexture;
		
		private string _cliffTexture;
		
		private string _groundTexture;
		
		private string _twoTexture;
		
		private string _bottomTexture;
		
		private string _info;
		
		private string _sceneShowName;
		
		#endregion // Other Fields
		#endregion // Variables
		
		#region Strings
		
		/// <summary>
		/// Key names are both dictionary lookup keys and composite-key suffixes, so changing a
		/// string here changes the dictionary read and the stored entry together.
		/// </summary>
		private static string isunlcokKey = "isunlcok";
		
		private static string moneyKey = "money";
		
		private static string itemSkinKey = "itemSkin";
		
		private static string lightKey = "light";
		
		private static string sceneNameKey = "sceneName";
		
		private static string usdKey = "usd";
		
		private static string paykeyKey = "paykey";
		
		private static string viewImageKey = "viewImage";
		
		private static string roadTextureKey = "roadTexture";
		
		private static string cliffTextureKey = "cliffTexture";
		
		private static string groundTextureKey = "groundTexture";
		
		private static string twoTextureKey = "twoTexture";
		
		private static string bottomTextureKey = "bottomTexture";
		
		private static string infoKey = "info";
		
		private static string sceneShowNameKey = "sceneShowName";
		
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
				// Skips the manager call when the flag is unchanged; assigning true to a cached
				// true writes nothing.
				if (_isunlcok != value)
				{
					_isunlcok = value;
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		
		#endregion // Attributes
		#region Other Properties
		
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
					// Composite key example: a scene keyed Forest stores this value under
					// Forest_money.
					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			}
		}
		
		/// <summary>
		/// Accesses the itemSkin attribute in the database
		/// </summary>
		public int itemSkin
		{
			get
			{
				return _itemSkin;
			}
			set
			{
				if (_itemSkin != value)
				{
					_itemSkin = value;
					GDEDataManager.SetInt(_key + "_" + itemSkinKey, _itemSkin);
				}
			}
		}
		
		/// <summary>
		/// Accesses the light attribute in the database
		/// </summary>
		public float light
		{
			get
			{
				return _light;
			}
			set
			{
				// NaN never equals the cache under IEEE comparison, so it is written on every
				// assignment.
				if (_light != value)
				{
					_light = value;
					GDEDataManager.SetFloat(_key + "_" + lightKey, _light);
				}
			}
		}
		
		/// <summary>
		/// Accesses the sceneName attribute in the database
		/// </summary>
		public string sceneName
		{
			get
			{
				return _sceneName;
			}
			set
			{
				// Text comparison: an equal string skips the write even if it is a different
				// instance.
				if (_sceneName != value)
				{
					_sceneName = value;
					GDEDataManager.SetString(_key + "_" + sceneNameKey, _sceneName);
				}
			}
		}
		
		/// <summary>
		/// Accesses the usd attribute in the database
		/// </summary>
		public string usd
		{
			get
			{
				return _usd;
			}
			set
			{
				if (_usd != value)
				{
					_usd = value;
					GDEDataManager.SetString(_key + "_" + usdKey, _usd);
				}
			}
		}
		
		/// <summary>
		/// Accesses the paykey attribute in the database
		/// </summary>
		public string paykey
		{
			get
			{
				return _paykey;
			}
			set
			{
				if (_paykey != value)
				{
					_paykey = value;
					// On change, the new text is written with SetString under the record's
					// composite paykey key, for example Forest_paykey.
					GDEDataManager.SetString(_key + "_" + paykeyKey, _paykey);
				}
			}
		}
		
		/// <summary>
		/// Accesses the viewImage attribute in the database
		/// </summary>
		public string viewImage
		{
			get
			{
				return _viewImage;
			}
			set
			{
				if (_viewImage != value)
				{
					_viewImage = value;
					GDEDataManager.SetString(_key + "_" + viewImageKey, _viewImage);
				}
			}
		}
		
		/// <summary>
		/// Accesses the roadTexture attribute in the database
		/// </summary>
		public string roadTexture
		{
			get
			{
				return _roadTexture;
			}
			set
			{
				if (_roadTexture != value)
				{
					_roadTexture = value;
					GDEDataManager.SetString(_key + "_" + roadTextureKey, _roadTexture);
				}
			}
		}
		
		/// <summary>
		/// Accesses the cliffTexture attribute in the database
		/// </summary>
		public string cliffTexture
		{
			get
			{
				return _cliffTexture;
			}
			set
			{
				if (_cliffTexture != value)
				{
					_cliffTexture = value;
					GDEDataManager.SetString(_key + "_" + cliffTextureKey, _cliffTexture);
				}
			}
		}
		
		/// <summary>
		/// Accesses the groundTexture attribute in the database
		/// </summary>
		public string groundTexture
		{
			get
			{
				return _groundTexture;
			}
			set
			{
				if (_groundTexture != value)
				{
					_groundTexture = value;
					GDEDataManager.SetString(_key + "_" + groundTextureKey, _groundTexture);
				}
			}
		}
		
		/// <summary>
		/// Accesses the twoTexture attribute in the database
		/// </summary>
		public string twoTexture
		{
			get
			{
				return _twoTexture;
			}
			set
			{
				if (_twoTexture != value)
				{
					_twoTexture = value;
					GDEDataManager.SetString(_key + "_" + twoTextureKey, _twoTexture);
				}
			}
		}
		
		/// <summary>
		/// Accesses the bottomTexture attribute in the database
		/// </summary>
		public string bottomTexture
		{
			get
			{
				return _bottomTexture;
			}
			set
			{
				if (_bottomTexture != value)
				{
					_bottomTexture = value;
					GDEDataManager.SetString(_key + "_" + bottomTextureKey, _bottomTexture);
				}
			}
		}
		
		/// <summary>
		/// Accesses the info attribute in the database
		/// </summary>
		public string info
		{
			get
			{
				return _info;
			}
			set
			{
				if (_info != value)
				{
					_info = value;
					GDEDataManager.SetString(_key + "_" + infoKey, _info);
				}
			}
		}
		
		/// <summary>
		/// Accesses the sceneShowName attribute in the database
		/// </summary>
		public string sceneShowName
		{
			get
			{
				return _sceneShowName;
			}
			set
			{
				if (_sceneShowName != value)
				{
					_sceneShowName = value;
					// The cache is updated before the manager call, so the value passed to
					// SetString is the new one.
					GDEDataManager.SetString(_key + "_" + sceneShowNameKey, _sceneShowName);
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
			// The key is set first, so the null branch and the later saved-data step both use it.
			_key = dataKey;

			// Null dictionary: the fields' current values go straight into the saved-data lookups.
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
				return;
			}
			
			// Copies the dictionary's values into all fifteen fields before the saved-data step.
			dict.TryGetBool(isunlcokKey, out _isunlcok);
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetInt(itemSkinKey, out _itemSkin);
			dict.TryGetFloat(lightKey, out _light);
			dict.TryGetString(sceneNameKey, out _sceneName);
			dict.TryGetString(usdKey, out _usd);
			dict.TryGetString(paykeyKey, out _paykey);
			dict.TryGetString(viewImageKey, out _viewImage);
			dict.TryGetString(roadTextureKey, out _roadTexture);
			dict.TryGetString(cliffTextureKey, out _cliffTexture);
			dict.TryGetString(groundTextureKey, out _groundTexture);
			dict.TryGetString(twoTextureKey, out _twoTexture);
			dict.TryGetString(bottomTextureKey, out _bottomTexture);
			dict.TryGetString(infoKey, out _info);
			dict.TryGetString(sceneShowNameKey, out _sceneShowName);

			// Called last so its results overwrite what the dictionary supplied; reversing the
			// order would let the dictionary reads replace the saved-data results.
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
			// Set again because callers can invoke this directly with a different key.
			_key = dataKey;
			
			// Each lookup receives the field's current value and its result is assigned back, one
			// line per field.
			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_itemSkin = GDEDataManager.GetInt(_key + "_" + itemSkinKey, _itemSkin);
			_light = GDEDataManager.GetFloat(_key + "_" + lightKey, _light);
			_sceneName = GDEDataManager.GetString(_key + "_" + sceneNameKey, _sceneName);
			_usd = GDEDataManager.GetString(_key + "_" + usdKey, _usd);
			_paykey = GDEDataManager.GetString(_key + "_" + paykeyKey, _paykey);
			_viewImage = GDEDataManager.GetString(_key + "_" + viewImageKey, _viewImage);
			_roadTexture = GDEDataManager.GetString(_key + "_" + roadTextureKey, _roadTexture);
			_cliffTexture = GDEDataManager.GetString(_key + "_" + cliffTextureKey, _cliffTexture);
			_groundTexture = GDEDataManager.GetString(_key + "_" + groundTextureKey, _groundTexture);
			_twoTexture = GDEDataManager.GetString(_key + "_" + twoTextureKey, _twoTexture);
			_bottomTexture = GDEDataManager.GetString(_key + "_" + bottomTextureKey, _bottomTexture);
			_info = GDEDataManager.GetString(_key + "_" + infoKey, _info);
			_sceneShowName = GDEDataManager.GetString(_key + "_" + sceneShowNameKey, _sceneShowName);
		}
		
		#endregion
		#region Reset
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_isunlcok()
		{
			// Single-field reset: the stored entry is reset, then only this field is re-read from
			// Get's dictionary, without the saved-data lookups that ResetAll runs.
			GDEDataManager.ResetToDefault(_key, isunlcokKey);

			Dictionary<string, object> dict;
			// The out parameter carries the record's dictionary; the next line takes the flag from
			// it.
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlcokKey, out _isunlcok);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// The integer reset reads back through TryGetInt, the same helper LoadFromDict uses
			// for money, so both paths interpret the entry the same way.
			dict.TryGetInt(moneyKey, out _money);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_itemSkin()
		{
			GDEDataManager.ResetToDefault(_key, itemSkinKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(itemSkinKey, out _itemSkin);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_light()
		{
			GDEDataManager.ResetToDefault(_key, lightKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Float reset: TryGetFloat reads the light value back, and the other cached fields are
			// not touched.
			dict.TryGetFloat(lightKey, out _light);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_sceneName()
		{
			GDEDataManager.ResetToDefault(_key, sceneNameKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(sceneNameKey, out _sceneName);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_usd()
		{
			GDEDataManager.ResetToDefault(_key, usdKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(usdKey, out _usd);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_paykey()
		{
			GDEDataManager.ResetToDefault(_key, paykeyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Same pattern for a string: TryGetString reads the field back from the fresh
			// dictionary.
			dict.TryGetString(paykeyKey, out _paykey);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_viewImage()
		{
			GDEDataManager.ResetToDefault(_key, viewImageKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(viewImageKey, out _viewImage);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_roadTexture()
		{
			GDEDataManager.ResetToDefault(_key, roadTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(roadTextureKey, out _roadTexture);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_cliffTexture()
		{
			GDEDataManager.ResetToDefault(_key, cliffTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(cliffTextureKey, out _cliffTexture);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_groundTexture()
		{
			GDEDataManager.ResetToDefault(_key, groundTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(groundTextureKey, out _groundTexture);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_twoTexture()
		{
			GDEDataManager.ResetToDefault(_key, twoTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(twoTextureKey, out _twoTexture);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_bottomTexture()
		{
			GDEDataManager.ResetToDefault(_key, bottomTextureKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(bottomTextureKey, out _bottomTexture);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_info()
		{
			GDEDataManager.ResetToDefault(_key, infoKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(infoKey, out _info);
		}
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void Reset_sceneShowName()
		{
			GDEDataManager.ResetToDefault(_key, sceneShowNameKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Like the other single-field resets, this leaves every field except sceneShowName as
			// it was.
			dict.TryGetString(sceneShowNameKey, out _sceneShowName);
		}
		
		
		/// <summary>
		/// Resets to default.
		/// </summary>
		public void ResetAll()
		{
			// Fifteen resets, one per key, all done before the reload so that the reload sees
			// every reset entry.
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			GDEDataManager.ResetToDefault(_key, sceneNameKey);
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, usdKey);
			GDEDataManager.ResetToDefault(_key, paykeyKey);
			GDEDataManager.ResetToDefault(_key, viewImageKey);
			GDEDataManager.ResetToDefault(_key, roadTextureKey);
			GDEDataManager.ResetToDefault(_key, cliffTextureKey);
			GDEDataManager.ResetToDefault(_key, groundTextureKey);
			GDEDataManager.ResetToDefault(_key, twoTextureKey);
			GDEDataManager.ResetToDefault(_key, bottomTextureKey);
			GDEDataManager.ResetToDefault(_key, itemSkinKey);
			GDEDataManager.ResetToDefault(_key, lightKey);
			GDEDataManager.ResetToDefault(_key, infoKey);
			GDEDataManager.ResetToDefault(_key, sceneShowNameKey);
			
			Dictionary<string, object> dict;
			// Get provides the dictionary after the resets; a null result makes LoadFromDict skip
			// the dictionary reads.
			GDEDataManager.Get(_key, out dict);
			// Reloading through LoadFromDict rereads all fifteen fields and then runs the
			// saved-data lookups, whose results become the final field values.
			LoadFromDict(_key, dict);
		}
		#endregion
		#endregion // Public Functions
	}
}
