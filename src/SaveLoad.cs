/*
 * Keeps the more-games list in a JSON file under the persistent data path so it can be rebuilt
 * offline. Save appends one game, with both images encoded as PNG, to the static collection and
 * rewrites the whole file. Load reads that file and builds a hidden button per saved game in the
 * chosen language. It adds each button to ContentPanel's list and then starts the list animation.
 * When no file exists, Load calls the supplied callback instead.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[Serializable]
public class ButtonCollection
{
    /// <summary>
    /// This wrapper is needed because JsonUtility serializes objects, not bare arrays.
    /// </summary>
    public ButtonItem[] buttonitem;
}

[Serializable]
public class ButtonItem
{
    /// <summary>
    /// PNG bytes of the English and French images.
    /// </summary>
    public byte[] button_texture;
    public byte[] button_texture_fr;
    public string button_name;
    public string button_name_fr;
    public int order;
    public string button_store_url;
}

public class SaveLoad
{
    /// <summary>
    /// Static, so every SaveLoad instance appends to the same list and each Save writes every item
    /// added since the app started.
    /// </summary>
    static public List<ButtonItem> collection = new List<ButtonItem>();
    /// <summary>
    /// Starting y for cached buttons, lowered by 230 per button; each new SaveLoad starts again at
    /// 700.
    /// </summary>
    float y_load = 700;
    public void Save(Texture2D texture_, Texture2D image_fr, string button_text, string button_text_fr, string store_url)
    {
        try
        {
            ButtonCollection bc = new ButtonCollection { };

            ButtonItem bt = new ButtonItem();
            // If the French URL was empty, both fields encode the same texture.
            bt.button_texture = texture_.EncodeToPNG();
            bt.button_texture_fr = image_fr.EncodeToPNG();
            bt.button_name = button_text;
            bt.button_store_url = store_url;
            bt.button_name_fr = button_text_fr;
            collection.Add(bt);
            bc.buttonitem = collection.ToArray();

            // Items are stored in the order Save is called, which follows the sorted Parse rows.
            File.WriteAllText(Application.persistentDataPath + "/MG", JsonUtility.ToJson(bc));
        }
        catch (IOException err)
        {
            Debug.LogError("error save button more game : " + err.Message);
        }

    }

    public void Load(Transform prefab,Transform parent,Action CollectioinNull,MoreGame.ChageLanguage language)
    {
        try
        {
            if (File.Exists(Application.persistentDataPath + "/MG"))
            {
                ButtonCollection bc = JsonUtility.FromJson<ButtonCollection>(File.ReadAllText(Application.persistentDataPath + "/MG"));

                // A file that parses to no items leaves the panel unchanged and does not call the
                // callback.
                if (bc == null || bc.buttonitem == null)
                {
                    return;
                }

                SetSizePanel(bc.buttonitem,parent);

                foreach (var b in bc.buttonitem)
                {

                    // LoadImage replaces the 2x2 placeholder with the decoded image's size.
                    Texture2D image = new Texture2D(2,2, TextureFormat.ETC2_RGBA8, false);
                    if(language == MoreGame.ChageLanguage.FR)
                    {
                        // Only a null French array falls back to the English bytes.
                        if (b.button_texture_fr != null)
                        {
                            image.LoadImage(b.button_texture_fr);
                        }
                        else
                        {
                            image.LoadImage(b.button_texture);
                        }
                    }
                    else
                    {
                        image.LoadImage(b.button_texture);
                    }
                    

                    string text = b.button_name;
                    string textFR = b.button_name_fr;
                    string store_url = b.button_store_url;

                    Sprite image_sp = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
                    LoadButton(prefab.gameObject, parent, image_sp, text, textFR, store_url, language);

                }

                // One refresh after all buttons are added starts the slide-in for the whole list.
                parent.GetComponent<ContentPanel>().RefreshListMoreGame();
            }
            else
            {
                if(CollectioinNull != null)
                {
                    CollectioinNull();
                }
            }
        }
        catch (IOException e)
        {
            Debug.Log(e.Message);
        }
        catch (ArgumentException e)
        {
            Debug.Log(e.Message);
        }
    }

    void SetSizePanel(ButtonItem[] lst,Transform parent)
    {
        float f = lst.Length * 230;
        parent.GetComponent<RectTransform>().sizeDelta = new Vector2(799.5f, f);
        // Same layout rule as ContentPanel: 230 units per item, then centred at minus half the
        // height.
        parent.GetComponent<RectTransform>().localPosition = new Vector2(-.25f, -(parent.GetComponent<RectTransform>().rect.height / 2));
    }

    public void LoadButton(GameObject prefab, Transform parent, Sprite image, string text,string text_fr,string store_url,MoreGame.ChageLanguage language)
    {
        GameObject obj = GameObject.Instantiate(prefab.gameObject);
        obj.transform.SetParent(parent);

        ButtonEvent button_ = obj.GetComponent<ButtonEvent>();

        obj.transform.localScale = new Vector2(0.5f, 0.5f);
        obj.SetActive(false);

        button_.loading_text.gameObject.SetActive(false);
        button_.button_sprite.sprite = image;
        button_.button_text.text = language == MoreGame.ChageLanguage.ENG ? text : text_fr;
        button_.storeURL = store_url;
        button_.border_image.gameObject.SetActive(true);

        // Each new button sits 230 below the previous one, giving 700, 470 and 240 for three
        // items.
        obj.GetComponent<RectTransform>().localPosition = new Vector2(0,y_load);

        // Adding to the static list lets ContentPanel animate these buttons and later destroy
        // them.
        ContentPanel.lst_Button.Add(obj.GetComponent<RectTransform>());
        y_load -= 230f;
    }
}
