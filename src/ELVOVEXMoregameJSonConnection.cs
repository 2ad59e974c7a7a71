/*
 * Fetches the list of promoted games as JSON, downloads each preview image and saves one item per
 * entry through ELVOVEXMoregameData. A throwaway GameObject carries this component: Awake starts
 * the work, and the object destroys itself when done or when offline. State lives in static flags
 * and the static entry list, so the controller can read them across objects and Show calls.
 * OnConnecting reports that entries are available, and OnCorruptDownloading reports that an image
 * download failed. A later instance created while IsCorrupt is set skips the fetch and retries the
 * images.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System;

public class ELVOVEXMoregameJSonConnection:MonoBehaviour
{
    private const string _urlMoreGame = "http://www.games-studio.example/wp-content/uploads/ads/moregame.php";
    public static bool IsDownloading = false;
    /// <summary>
    /// Set once the image loop ends, including when it stopped at a failed download.
    /// </summary>
    public static bool IsCompleteDownload = false;
    /// <summary>
    /// True once a fetch has started. It is cleared again if the request fails, so the controller
    /// starts another attempt on the next Show.
    /// </summary>
    public static bool IsFirstConnect = false;
    public static bool IsCorrupt = false;
    private ELVOVEXMoregameParseTable mgParseTable;
    /// <summary>
    /// Entries from the last successful fetch, sorted by order. A later empty response leaves them
    /// in place.
    /// </summary>
    private static List<ELVOVEXMoregameJSonData> jSonData = new List<ELVOVEXMoregameJSonData>();
    public static Action OnConnecting;
    public static Action OnCorruptDownloading;

    public static int ItemCount
    {
        get { return jSonData.Count; }
    }

    void Awake()
    {
        if(!IsCorrupt)
        {
            if(Application.internetReachability != NetworkReachability.NotReachable)
            {

                StartCoroutine(Connect());
            } else
            {
                new ELVOVEXMoregameData().UseLocalData();
                Destroy(gameObject);
            }
        } else
        {
            // Retry path: the entries from the earlier fetch are reused, and only the images are
            // downloaded again.
            IsCorrupt = false;
            SaveData();
            // Listeners are told right away, before the images finish, so the controller can build
            // placeholders.
            if(OnConnecting != null)
                OnConnecting();
        }

    }

    IEnumerator Connect()
    {
        IsFirstConnect = true;
        WWW w = new WWW(_urlMoreGame);
        yield return w;

        // Any error falls back to saved items and removes this object.
        if(w.isDone && w.error == null)
        {
            GetJSonData(w.text);
            ConnectSuccess();
        } else
        {
            IsFirstConnect = false;
            new ELVOVEXMoregameData().UseLocalData();
            Destroy(gameObject);
        }
    }

    void ConnectSuccess()
    {
        SaveData();
        if(OnConnecting != null)
            OnConnecting();
    }

    private void GetJSonData(string data)
    {
        if(!string.IsNullOrEmpty(data))
        {
            jSonData = JsonConvert.DeserializeObject<List<ELVOVEXMoregameJSonData>>(data);
            // Sorted ascending by order. For example, orders 3, 1, 2 become 1, 2, 3, so the saved
            // file indices follow that order.
            jSonData = jSonData.OrderBy(e => e.order).ToList();
        }
    }

	private void SaveData()
    {
        StartCoroutine(DownloadImage());
    }

    IEnumerator DownloadImage()
    {
        IsDownloading = true;
        ELVOVEXMoregameData mgData = new ELVOVEXMoregameData();
        // Emptying the in-memory list restarts Save's file numbering at 0.
        mgData.ClearData();
        foreach(ELVOVEXMoregameJSonData p in jSonData)
        {
            string image_url = p.linkPreviewBaseUrl + p.previewEn;
            // An image already saved under this URL is reused without a request.
            Texture2D texture = mgData.LoadImage(image_url);
            if(texture == null)
            {
                // A 1x1 starting texture that LoadImageIntoTexture resizes.
                texture = new Texture2D(1, 1, TextureFormat.ETC2_RGBA8, false);
                WWW www = new WWW(image_url);
                yield return www;

                if(www.isDone && www.error == null)
                {
                    www.LoadImageIntoTexture(texture);
                    mgData.SaveImage(texture, image_url);
                } else
                {
                    // A failure raises the corrupt event and leaves the loop. The lines after the
                    // loop still run, marking completion and destroying this object.
                    CoruptDownloading();
                    break;
                }
            }

            // An empty previewFr reuses the English URL, so the image is not downloaded twice.
            string image_url_fr = string.IsNullOrEmpty(p.previewFr) ? image_url : p.linkPreviewBaseUrl + p.previewFr;
            if(image_url_fr != image_url)
            {
                Texture2D texture_fr = mgData.LoadImage(image_url_fr);
                if(texture_fr == null)
                {
                    texture_fr = new Texture2D(1, 1, TextureFormat.ETC2_RGBA8, false);
                    WWW www = new WWW(image_url_fr);
                    yield return www;

                    if(www.isDone && www.error == null)
                    {
                        www.LoadImageIntoTexture(texture_fr);
                        mgData.SaveImage(texture_fr, image_url_fr);
                    } else
                    {
                        CoruptDownloading();
                        break;
                    }
                }
            }

			//Filter more game button by code game
			MoreGameItem item = new MoreGameItem();
			item.image_url = image_url;
			item.image_url_fr = image_url_fr;
            item.code_game = p.codeGame;
            // The entry for this game itself uses the Facebook title and link. Every other entry
            // uses its subtitle and Android store link.
            if (p.codeGame == ELVOVEXMoregameController.CURRENT_GAME_CODE)
            {
                item.text_eng = p.titleFacebookEn;
                item.text_fr = p.titleFacebookFr;
                item.store_url = p.linkFacebook;
            }
            else
            {
                item.text_eng = p.subtitleEn;
                item.text_fr = p.subtitleFr;
                item.store_url = p.linkAndroid;
            }
            // Save writes the item and raises OnNewItemDownloaded, which fills the next
            // placeholder.
            mgData.Save(item);
        }
        IsDownloading = false;
        IsCompleteDownload = true;
        Destroy(gameObject);
    }

    void CoruptDownloading()
    {
        Debug.Log("IsCourrupt");
        IsCorrupt = true;

        if(OnCorruptDownloading != null)
            OnCorruptDownloading();
    }
}
