/*
 * Loads the localized string table at Awake. The system language picks a JSON file under
 * Resources/Localized_Text, with French getting the French file and every other language English.
 * LitJson parses it into a string dictionary kept in LocalizeUtil.data.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
public class Localization : MonoBehaviour
{

    public Dictionary<string, string> dic;
    private string fileName;


    public T DeserializeFile<T>(string fileName)
    {
        // If the asset is missing, Resources.Load returns null and reading t.text throws.
        TextAsset t = (TextAsset)Resources.Load("Localized_Text/" + fileName);
        T data = JsonMapper.ToObject<T> (t.text);

        return data;

    }

    void ReadLocalizedFile()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
            fileName = "Localize_English";
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            fileName = "Localize_French";
        }
        else
        {
            fileName = "Localize_English";
        }
        LocalizeUtil.data = DeserializeFile<Dictionary<string, string>>(fileName);
    }

    void Awake()
    {
        ReadLocalizedFile();
        // This part is for testing
        foreach (KeyValuePair <string, string> pair in LocalizeUtil.data)
        {
            Debug.Log("Key " + pair.Key + " Value " + pair.Value);
        }

    }



}
