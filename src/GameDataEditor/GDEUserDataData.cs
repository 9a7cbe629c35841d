using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
	
namespace GameDataEditor
{
	/// <summary>
	/// Holds the user's record loaded by its key; a setter saves the value at
	/// once under "&lt;key&gt;_&lt;field&gt;".
	/// </summary>
	public class GDEUserDataData : IGDEData
	{
		public GDEUserDataData()
		{
			_key = string.Empty;
		}
	
		#region Variables
		
		#region Other Fields
		
		private int _money;
		
		#endregion // Other Fields
		#endregion // Variables
		
		#region Strings
		
		private static string moneyKey = "money";
		
		#endregion // Strings
		
		#region Properties
		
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
					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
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
			_key = dataKey;

			if(dict == null)
			{
				LoadFromSavedData(dataKey);
				return;
			}
			
			dict.TryGetInt(moneyKey, out _money);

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
			_key = dataKey;
			
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
		}
		
		#endregion
		#endregion // Public Functions
	}
}
