/*
 * Fetches the more-games table from Parse and caches each row's images and texts on disk. Awake
 * loads the settings asset and copies the Parse keys. It starts the query only when the network is
 * reachable and otherwise destroys itself. The query callback fills Base.results and raises the
 * connect flags. Update sees those flags and starts the image download coroutine once, which saves
 * every row through SaveLoad and then destroys this object.
 */
using LitJson;
using Parse;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

public class ConnectionToParse : ParseInitializeBehaviour {

    private MoreGameData moreGameData;

    public static Action OnConnection;

    List<Texture2D> lst_texture = new List<Texture2D>();

    private bool isDownloading;

    public override void Awake()
    {
        // The keys are assigned before base.Awake so that the Parse initialization there uses
        // them.
        moreGameData = Data;

        applicationID = moreGameData.parseInitialize.ApplicationID;
        dotnetKey = moreGameData.parseInitialize.DotNetKey;

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            base.Awake();
            Connection();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Connection()
    {
        Base.isDownloading = true;

        ParseQuery<ParseObject> moregameQuery = ParseObject.GetQuery(moreGameData.tableMoreGame.tableName);
        // The callback only fills the shared list and sets flags; Unity objects are touched later
        // in Update. On a faulted query nothing changes, so isConnect stays false.
        moregameQuery.FindAsync().ContinueWith(t => {
            if (!t.IsFaulted)
            {
                IEnumerable<ParseObject> itemMoreGame = t.Result;
                // Rows are sorted ascending by the order field: orders 3, 1, 2 become 1, 2, 3, and
                // the cache file and the buttons follow that order.
                var lOrder = itemMoreGame.OrderBy(e=>e.Get<int>(moreGameData.tableMoreGame.textOrderField)).ToList();
                
                Base.results.AddRange(lOrder);

                Base.isConnect = true;
                Base.isConnecting = true;
            }
        });
    }

    private void Update()
    {
        if (Base.isConnect && Base.isDownloading
            && Base.isConnecting)
        {
            SaveData();
            Base.isConnecting = false;
        }
    }

    private MoreGameData Data
    {
        get
        {
            // Returns null if no MoreGameData asset exists at that Resources path.
            MoreGameData data = Resources.Load("MoreGameData/MoreGameData") as MoreGameData;
            if (data != null)
            {
                return data;
            }
            return null;
        }
    }

    private void SaveData()
    {
        StartCoroutine(DownloadImage());
    }

    private IEnumerator DownloadImage()
    {
        Base.isDownloading = true;
        foreach (var p in Base.results)
        {
            string text_english = p.Get<string>(moreGameData.tableMoreGame.textBanner_Feild_Name_English);
            string text_francias = p.Get<string>(moreGameData.tableMoreGame.textBanner_Feild_Name_Francias);
            string image_url = p.Get<string>(moreGameData.tableMoreGame.textImage_Button_Feild_Name);
            string image_url_fr = p.Get<string>(moreGameData.tableMoreGame.textImage_Button_fr_Felid_Name);
            int order = p.Get<int>(moreGameData.tableMoreGame.textOrderField);
            string storeUrl = p.Get<string>(moreGameData.tableMoreGame.textStore_URL_Feild_Name);

            // A 1x1 placeholder that LoadImageIntoTexture resizes to the downloaded image.
            Texture2D texture = new Texture2D(1, 1, TextureFormat.ETC2_RGBA8, false);
            WWW www = new WWW(image_url);
            yield return www;
            // An image that fails to download is not cached, so its game is left out of the list.
            if (www.error != null)
            {
                www.Dispose();
                continue;
            }
            www.LoadImageIntoTexture(texture);
            www.Dispose();

            Texture2D texture_fr = new Texture2D(1, 1, TextureFormat.ETC2_RGBA8, false);
            // An empty French URL reuses the English texture, so both languages show the same
            // image.
            if (image_url_fr != string.Empty)
            {
                WWW url_fr = new WWW(image_url_fr);
                yield return url_fr;
                // A failed French image also skips the row, even though its English texture
                // already loaded.
                if (url_fr.error != null)
                {
                    url_fr.Dispose();
                    continue;
                }
                url_fr.LoadImageIntoTexture(texture_fr);
                url_fr.Dispose();
            }
            else
            {
                texture_fr = texture;
            }

            lst_texture.Add(texture_fr);

            SaveLoad sl = new SaveLoad();
            // Each Save appends to the shared collection and rewrites the whole cache file, so the
            // file holds every row saved so far.
            sl.Save(texture, texture_fr, text_english, text_francias, storeUrl);
        }

        Base.isDowndloaded = true;
        Base.isDownloading = false;

        // The loader is single-use and removes itself after processing every row.
        Destroy(gameObject);
    }
}
