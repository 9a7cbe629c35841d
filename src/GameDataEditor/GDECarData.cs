using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
	
namespace GameDataEditor
{
	/// <summary>
	/// Holds one car record loaded by its key; a setter saves the value at
	/// once under "&lt;key&gt;_&lt;field&gt;".
	/// </summary>
	public class GDECarData : IGDEData
	{
		public GDECarData()
		{
			_key = string.Empty;
		}
	
		#region Variables
		
		#region Attributes
		
		private bool _isunlcok;
		
		#endregion // Attributes
		#endregion // Variables
		
		#region Strings
		
		private static string isunlcokKey = "isunlcok";
		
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
				if (_isunlcok != value)
				{
					_isunlcok = value;
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		
		#endregion // Attributes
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
			
			dict.TryGetBool(isunlcokKey, out _isunlcok);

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
			
			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
		}
		
		#endregion
		#endregion // Public Functions
	}
}
