/*
 * Stores fetched items and their preview images under Application.persistentDataPath and keeps the
 * items in the static mgButtonCollection. Each saved item goes to a numbered JSON file and also
 * updates a count file. Saving raises OnNewItemDownloaded so the controller can fill a
 * placeholder. Images are saved as PNG under a file name derived from their URL, and reading one
 * back returns null when the file is missing or cannot be decoded.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

public class ELVOVEXMoregameData
{
    private const string PATH_ITEM_COUNT = "/MGItemCount";
    private const string PATH_ITEM = "/MGNewItem";
    private const string PATH_IMG = "/MGImage";

    /// <summary>
    /// Set by the controller while a download is shown and cleared in Hide. It is invoked after
    /// each successful Save.
    /// </summary>
    public static System.Action<MoreGameItem> OnNewItemDownloaded;
    public static List<MoreGameItem> mgButtonCollection = new List<MoreGameItem>();

    public void Save(MoreGameItem item)
    {
        try
        {
            string json = JsonConvert.SerializeObject(item);
            // The file index is the count before adding, so files run 0, 1, 2 and so on. For
            // example, with 2 items held it writes MGNewItem2 and then the count 3.
            File.WriteAllText(Application.persistentDataPath + PATH_ITEM + mgButtonCollection.Count, json);
            mgButtonCollection.Add(item);

            File.WriteAllText(Application.persistentDataPath + PATH_ITEM_COUNT, mgButtonCollection.Count.ToString());

            if(OnNewItemDownloaded != null)
                OnNewItemDownloaded(item);
        } catch(IOException e)
        {
            UnityEngine.Debug.LogError("error save button more game : " + e.Message);
        }
    }

    public void UseLocalData()
    {
        // Replaces the static list with a new list read from disk rather than filling the old one.
        mgButtonCollection = null;
        mgButtonCollection = LoadMoreGameItem();
    }

    public void ClearData()
    {
        // Empties only the in-memory list. The files stay and are overwritten from index 0 by the
        // next Save calls.
        mgButtonCollection.Clear();
    }

    public List<MoreGameItem> LoadMoreGameItem()
    {
        List<MoreGameItem> collection = new List<MoreGameItem>();
        try
        {
            int itemCount = 0;
            if(File.Exists(Application.persistentDataPath + PATH_ITEM_COUNT))
            {
                // A missing or unparsable count leaves itemCount at 0, which gives an empty list.
                int.TryParse(File.ReadAllText(Application.persistentDataPath + PATH_ITEM_COUNT), out itemCount);
                for(int i = 0; i < itemCount; i++)
                {
                    // A missing numbered file is skipped, so the list can be shorter than the
                    // count.
                    if(File.Exists(Application.persistentDataPath + PATH_ITEM + i))
                    {
                        string json = File.ReadAllText(Application.persistentDataPath + PATH_ITEM + i);
                        MoreGameItem item = JsonConvert.DeserializeObject<MoreGameItem>(json);
                        collection.Add(item);
                    }
                }
            }
        } catch(IOException e)
        {
            // Only IOException is caught here, and items read before the error are still returned.
            Debug.Log(e.Message);
        }

        return collection;
    }

    public void SaveImage(Texture2D img, string url)
    {
        try
        {
            // Slashes become '%' so the whole URL forms one file name after the MGImage prefix.
            // For example, "a/b.png" gives "MGImagea%b.png".
            url = ImportUrl(url);
            File.WriteAllBytes(Application.persistentDataPath + PATH_IMG + url, img.EncodeToPNG());
        } catch(IOException e)
        {
            UnityEngine.Debug.LogError("error save button more game : " + e.Message);
        }
    }

    public Texture2D LoadImage(string url)
    {
        Texture2D texture = null;
        try
        {
            url = ImportUrl(url);
            if(File.Exists(Application.persistentDataPath + PATH_IMG + url))
            {
                byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + PATH_IMG + url);
                // The 2x2 size is only a starting value, because Texture2D.LoadImage resizes the
                // texture to the decoded image.
                texture = new Texture2D(2, 2, TextureFormat.ETC2_RGBA8, false);
                // Bytes that do not decode give null, the same as a missing file.
                if(!texture.LoadImage(bytes))
                    texture = null;

            }
        } catch(IOException e)
        {
            UnityEngine.Debug.LogError("error save button more game : " + e.Message);
        }
        return texture;
    }

    private string ImportUrl(string url)
    {
        return url.Replace("/", "%");
    }

    private string ExportUrl(string url)
    {
        return url.Replace("%", "/");
    }
}
