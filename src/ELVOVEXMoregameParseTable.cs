/*
 * ScriptableObject asset holding two serializable groups of string settings edited in the
 * Inspector. ELVOVEXMoregameJSonConnection declares a private field of this type.
 */
using UnityEngine;

public class ELVOVEXMoregameParseTable : ScriptableObject {

	[System.Serializable]
	public class ParseInitailize{
		public string ApplicationID;
		public string DotNetKey;
	}

	[System.Serializable]
	public class TableMoreGame{
		public string tableName;
		public string textBanner_Feild_Name_English;
		public string textBanner_Feild_Name_Francias;
		public string textImage_Button_Feild_Name;
		public string textImage_Button_fr_Felid_Name;
		public string textStore_URL_Feild_Name;
        public string textOrderField;
	}

	public ParseInitailize parseInitialize;
	public TableMoreGame tableMoreGame;
}
