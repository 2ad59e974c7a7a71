/*
 * Builds the list of more-games buttons each time the panel is enabled and animates them into
 * place. When online with a download still running, it creates buttons straight from the Parse
 * rows and loads their images itself. Otherwise it rebuilds them from the disk cache through
 * SaveLoad and shows a no-connection message if no cache file exists. The static lst_Button sizes
 * the panel at 230 units per button and drives a staggered slide-in. Disabling the panel destroys
 * the buttons and empties that list.
 */
using LitJson;
using Parse;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ContentPanel : MonoBehaviour {

    [SerializeField]
    MoreGame moregame;

    float y = -192;
   
    SaveLoad sl = new SaveLoad();

    /// <summary>
    /// Static so that SaveLoad can add cached buttons to it; only ClearContentChild empties it,
    /// when the panel is disabled.
    /// </summary>
    public static List<RectTransform> lst_Button = new List<RectTransform>();

    private void OnEnable()
    {
        // Sizes the panel from lst_Button before any button is added, which after OnDisable means
        // a height of zero; LoadButton and SaveLoad size it again later.
        PrepearContent();
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Live rows are used only while ConnectionToParse is still downloading. Once the
            // download has finished, or if it never started, the cache file is read instead.
            if(!Base.isDowndloaded && Base.isDownloading)
            {
                LoadButton(MoreGame.changeLanguage);
            }
            else
            {
                gameObject.GetComponent<GridLayoutGroup>().enabled = true;

                sl.Load(moregame.prefab_button, transform, ()=> {

                    // Runs only when no cache file exists.
                    moregame.connection_text.GetComponent<Text>().text = MoreGame.changeLanguage == MoreGame.ChageLanguage.ENG ? "NO INTERNET CONNECTION" : "Connection Indisponible";
                    moregame.connection_text.gameObject.SetActive(true);

                },MoreGame.changeLanguage);

                RefreshListMoreGame();
            }
        }
        else
        {
            gameObject.GetComponent<GridLayoutGroup>().enabled = true;

            sl.Load(moregame.prefab_button, transform, () => {

                moregame.connection_text.GetComponent<Text>().text = MoreGame.changeLanguage == MoreGame.ChageLanguage.ENG ? "NO INTERNET CONNECTION" : "Connection Indisponible";
                moregame.connection_text.gameObject.SetActive(true);

            }, MoreGame.changeLanguage);

            RefreshListMoreGame();
        }
    }

    public void PrepearContent()
    {
        SetSizePanel(lst_Button);
        // Centres the content vertically at minus half its height: a rect 920 high gives y = -460.
        transform.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(-.25f, -(this.gameObject.GetComponent<RectTransform>().rect.height / 2));
    }

    private void OnDisable()
    {
        // Restores the grid layout that RefreshList turned off, so the next load is laid out by
        // the grid first.
        gameObject.GetComponent<GridLayoutGroup>().enabled = true;
        transform.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(-0.25f, -(this.gameObject.GetComponent<RectTransform>().rect.height / 2));
        ClearContentChild();
        foreach (var bt in lst_Button)
        {
            bt.localPosition = new Vector2(0, -1000f);
        }   
    }

    public void LoadButton(MoreGame.ChageLanguage language)
    {
        foreach (var p in Base.results)
        {
            string text_english = p.Get<string>(moregame.moregameData.tableMoreGame.textBanner_Feild_Name_English);
            string text_francias = p.Get<string>(moregame.moregameData.tableMoreGame.textBanner_Feild_Name_Francias);
            string image_url = p.Get<string>(moregame.moregameData.tableMoreGame.textImage_Button_Feild_Name);
            string image_url_fr = p.Get<string>(moregame.moregameData.tableMoreGame.textImage_Button_fr_Felid_Name);
            string storeUrl = p.Get<string>(moregame.moregameData.tableMoreGame.textStore_URL_Feild_Name);

            CreateButton(moregame.prefab_button.gameObject, text_english, text_francias, image_url,image_url_fr,storeUrl, language);
        }

        // With no download in progress, these flags are set so that a later OnEnable reads the
        // cache instead of the live rows.
        if (!Base.isDownloading)
        {
            Base.isProduction = true;
            Base.isDowndloaded = true;
        }
        PrepearContent();
        RefreshListMoreGame();
    }

    public void RefreshListMoreGame()
    {
        if(lst_Button.Count > 0)
        {
            // With no buttons, nothing animates and the grid layout stays enabled.
            StartCoroutine("RefreshList");
        }
        
    }

    private IEnumerator RefreshList()
    {
        // The 0.2 s wait lets the grid place the new buttons before it is disabled. Every button
        // is then parked at y = -1000 so the animation moves it up from below.
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<GridLayoutGroup>().enabled = false;
        foreach (var bt in lst_Button)
        {
            bt.anchoredPosition = new Vector3(399.75f, -1000f,0);
        }

        StartCoroutine(MoreGameAnimation(()=> {}));
    }

    public void CreateButton(GameObject prefab,string text,string text_fr ,string url,string url_fr,string storeURL, MoreGame.ChageLanguage language)
    {
        // The button starts hidden at half scale and MoreGameAnimation shows it. Its image comes
        // later from DownloadImage, which may finish before or after the slide-in.
        GameObject obj = Instantiate(prefab.gameObject);
        obj.transform.SetParent(transform);

        StartCoroutine(DownloadImage(obj, url,url_fr,storeURL, text,text_fr, language));

        obj.transform.localScale = new Vector2(0.5f, 0.5f);
        obj.SetActive(false);

        lst_Button.Add(obj.GetComponent<RectTransform>());
        y -= 230f;
    }

    private IEnumerator DownloadImage(GameObject obj,string url,string image_url_fr, string storeurl, string text, string text_fr, MoreGame.ChageLanguage language)
    {
        ButtonEvent button_ = obj.GetComponent<ButtonEvent>();
        button_.loading_text.text = "Loading...";
        Texture2D texture = new Texture2D(1, 1, TextureFormat.ETC2_RGBA8, false);
        WWW www = new WWW(url);
        // The English image loads first, then the French one; an empty French URL reuses the
        // English texture.
        yield return www;
        www.LoadImageIntoTexture(texture);

        Texture2D texture_fr = new Texture2D(1, 1, TextureFormat.ETC2_RGBA8, false);
        if(image_url_fr != string.Empty)
        {
            WWW url_fr = new WWW(image_url_fr);
            yield return url_fr;
            url_fr.LoadImageIntoTexture(texture_fr);
            url_fr.Dispose();
        }
        else
        {
            texture_fr = texture;
        }

        // The sprite is applied only if the image downloaded and the panel is still active, since it
        // may close during the download.
        if (gameObject.activeSelf && www.error == null)
        {
            Texture2D selected = language == MoreGame.ChageLanguage.ENG ? texture : texture_fr;
            Sprite image = new Sprite();
            image = Sprite.Create(selected, new Rect(0, 0, selected.width, selected.height), new Vector2(0.5f, 0.5f));
            button_.button_sprite.sprite = image;
            button_.button_text.text = language == MoreGame.ChageLanguage.ENG ? text : text_fr;
            button_.storeURL = storeurl;
            button_.border_image.gameObject.SetActive(true);
            button_.loading_text.gameObject.SetActive(false);
        }
        www.Dispose();
    }

    private void ClearContentChild()
    {
        // Destroy takes effect at the end of the frame, so the children can be iterated while they
        // are being destroyed.
        foreach (Transform t in transform)
        {
            Destroy(t.gameObject);
        }
        lst_Button.Clear();
    }

    private IEnumerator MoreGameAnimation(Action action)
    {
        // Targets start 100 below the panel's height and step down 230 each. With 3 buttons the
        // height is 690, so they land at y 590, 360 and 130.
        float y = transform.GetComponent<RectTransform>().sizeDelta.y - 100f;
        foreach (var bt in lst_Button)
        {
            bt.gameObject.SetActive(true);
            LeanTween.move(bt, new Vector2(399.75f, y), moregame.moregameAnamation.time_Move).setEase(moregame.moregameAnamation.leanTweenType);
            // Each button waits time_Delay before the next one starts, which staggers the entry;
            // the action runs after the last button.
            yield return new WaitForSeconds(moregame.moregameAnamation.time_Delay);
            y -= 230f;
        }
        if(action != null)
        {
            action();
        }
    }

    void SetSizePanel(List<RectTransform> lst)
    {
        // Each button adds 230 units of height, so 4 buttons give 920; the width is fixed at
        // 799.5.
        float f = lst.Count * 230;
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(799.5f, f);
    }
}
