/*
 * Settings asset loaded from Resources by ConnectionToParse. It holds the Parse application and
 * .NET keys, the table name, and the column names read for each game's texts, images, store link
 * and sort order.
 */
using System;
using UnityEngine;
public class MoreGameData : ScriptableObject
{
    public ParseInitailize parseInitialize;

    public TableMoreGame tableMoreGame;

    [Serializable]
    public class ParseInitailize
    {
        public string ApplicationID;
        public string DotNetKey;
    }

    [Serializable]
    public class TableMoreGame
    {
        public string tableName;
        public string textBanner_Feild_Name_English;
        public string textBanner_Feild_Name_Francias;
        public string textImage_Button_Feild_Name;
        public string textImage_Button_fr_Felid_Name;
        public string textStore_URL_Feild_Name;
        public string textOrderField;
    }
}
