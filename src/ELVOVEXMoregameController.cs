/*
 * Builds and animates a scrolling list of buttons for other games, each of which opens a store
 * link. Show subscribes to the static events of ELVOVEXMoregameJSonConnection and then does one of
 * three things: starts a download, rebuilds the list from items already saved on disk, or builds
 * buttons plus "Loading..." placeholders that ELVOVEXMoregameData.OnNewItemDownloaded later fills
 * in order. The buttons live in the static lst_Button, which sizes the content panel at 230 units
 * per button and drives the slide-in animation. Hide plays a press animation, and then BackAction
 * undoes what Show set up, destroys every button and returns to the home screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXMoregameController:MonoBehaviour
{
    /// <summary>
    /// Timing for the slide-in. Each button moves over time_Move, and the next one starts
    /// time_Delay seconds later.
    /// </summary>
    [Serializable]
    public class MoreGameAnimation
    {
        public float time_Delay;
        public float time_Move;
        public LeanTweenType leanTweenType;
    }
    /// <summary>
    /// When ELVOVEXMoregameJSonConnection builds items, an entry whose codeGame equals this value
    /// gets the Facebook title and link instead of the subtitle and Android link.
    /// </summary>
    public const string CURRENT_GAME_CODE = "ELVOVEX002";
    public enum ChageLanguage
    {
        ENG,
        FR
    }

    [SerializeField]
    protected LeanTweenType leanTweenType;
    public GameObject prefab_button;
    public GameObject contentPanel;
    public Text connection_text;
    [SerializeField]
    protected Transform loading_sprite;
    public MoreGameAnimation moregameAnamation;
    /// <summary>
    /// Static, so the language picked in Show is read by every button-building method until the
    /// next Show.
    /// </summary>
    public static ChageLanguage changeLanguage = ChageLanguage.ENG;
    /// <summary>
    /// Static and shared by all instances. It holds each created button, real or placeholder, in
    /// creation order, and it is emptied only through ResetPanel and ClearContentChild.
    /// </summary>
    public static List<RectTransform> lst_Button = new List<RectTransform>();
    /// <summary>
    /// Set true at the end of Show and false at the start of Hide, so repeated back presses run the
    /// close animation only once per Show.
    /// </summary>
    private bool isAllow;
    [SerializeField]
    private RectTransform buttonBack;
    [SerializeField]
    private Image buttonBackImage;

    /// <summary>
    /// Invoked by code elsewhere. It runs CompleteLoad only while this component is enabled.
    /// </summary>
    public static Action OnCompleteLoad;
    [SerializeField]
    private Transform contentTransform;
    private ELVOVEXMoregameData mgData;
    /// <summary>
    /// Placeholders waiting for a downloaded item, oldest first. Only ShowContenFromDownload
    /// creates this list, so CreateButtonLoading must run after it.
    /// </summary>
    private List<ELVOVEXMoregameButtonEvent> loadingButton;
    private float y = -192;

    void Start()
    {
        // Replaces the back button's sprite with the one the asset controller returns for the
        // "terrain" group and the image object's name.
        AssetsController asset = AssetsController.getInstance;
        buttonBackImage.sprite = asset.getSprite("terrain", buttonBackImage.name);
    }

    public void Show()
    {
        // Any system language other than French falls back to English.
        if(Application.systemLanguage == SystemLanguage.French)
        {
            changeLanguage = ChageLanguage.FR;
        } else
        {
            changeLanguage = ChageLanguage.ENG;
        }
        // The first child holds the visible panel, and BackAction hides it again.
        transform.GetChild(0).gameObject.SetActive(true);
        // BackAction removes these subscriptions, so Show and Hide must stay paired: each extra
        // Show adds one more handler.
        ELVOVEXMoregameJSonConnection.OnConnecting += OnCompleteJSonConnection;
        ELVOVEXMoregameJSonConnection.OnCorruptDownloading += OnCoruptingDownloading;
        InitiializeButton();

        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.More_game);
		
		Navigator.GetInstance.ChangeGameState(Navigator.GameState.MORE_GAME_SCREEN);
        isAllow = true;
    }

    void OnEnable()
    {
        OnCompleteLoad += CompleteLoad;
    }

    void OnDisable()
    {
        OnCompleteLoad -= CompleteLoad;
    }

    private void InitiializeButton()
    {
        mgData = new ELVOVEXMoregameData();
        // Sizes the panel to lst_Button's current count before any button is added.
        ResetContentSize();
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Starts a new connection when no fetch has begun yet or when an earlier image
            // download failed. The new object's Awake does the work and later raises OnConnecting.
            if(!ELVOVEXMoregameJSonConnection.IsFirstConnect || ELVOVEXMoregameJSonConnection.IsCorrupt)
            {
                Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
                Handheld.StartActivityIndicator();
                new GameObject().AddComponent<ELVOVEXMoregameJSonConnection>();
            } else if(ELVOVEXMoregameJSonConnection.IsCompleteDownload)
            {
                ShowContentFromLocal();
            } else
            {
                ShowContenFromDownload();
            }
        } else
        {
            ShowContentFromLocal();
        }
    }

    private void CompleteLoad()
    {
        Handheld.StopActivityIndicator();
        // Both the saved items and the fetched entry count are zero, so there is nothing to show.
        // The message then depends on whether the device is online.
        if(ELVOVEXMoregameData.mgButtonCollection.Count == 0 && ELVOVEXMoregameJSonConnection.ItemCount == 0)
        {
            if(Application.internetReachability != NetworkReachability.NotReachable)
            {
                connection_text.text = "More game now not available";
                connection_text.gameObject.SetActive(true);
            } else
            {
                connection_text.text = "No Internet Connection !";
                connection_text.gameObject.SetActive(true);
            }
        } else
        {
            connection_text.gameObject.SetActive(false);
            if(!contentPanel.activeSelf)
            {
                contentPanel.SetActive(true);
            }

            AudioSystem.Instance().PlayVoice("menu", 1);
        }
    }

    public void Hide(RectTransform button)
    {
        if(!isAllow)
            return;
        isAllow = false;
        // A null argument falls back to the panel's own back button for the press animation.
        if(button == null)
            button = buttonBack;

        // Stops further downloads from filling placeholders that BackAction is about to destroy.
        ELVOVEXMoregameData.OnNewItemDownloaded = null;
        AudioSystem.Instance().PlayVoice("menu", 1);
        // Scales up to 1.3 in 0.1 s, springs back to 1 in 0.6 s with an elastic ease, and only
        // then closes the panel.
        LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            LeanTween.scale(button, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() =>
            {
                BackAction();
            });
        });
    }

    private void BackAction()
    {
        ELVOVEXMoregameJSonConnection.OnConnecting -= OnCompleteJSonConnection;
        ELVOVEXMoregameJSonConnection.OnCorruptDownloading -= OnCoruptingDownloading;
        ResetPanel();
        transform.GetChild(0).gameObject.SetActive(false);
        Handheld.StopActivityIndicator();
        connection_text.gameObject.SetActive(false);

        Handheld.StopActivityIndicator();
        // Stops RefreshList and MoreGameAnimationUp so that no further buttons are activated or
        // moved.
        StopAllCoroutines();

        Navigator.GetInstance.ChangeGameState(Navigator.GameState.HOME_SCREEN);
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Home_screen);
    }

    /// <summary>
    /// Raised by the connection once the JSON is parsed, while images may still be downloading.
    /// </summary>
    private void OnCompleteJSonConnection()
    {
        ShowContenFromDownload();
    }

    /// <summary>
    /// Raised when an image fails to download, so placeholders that can no longer be filled get
    /// removed.
    /// </summary>
    private void OnCoruptingDownloading()
    {
        ClearButtonLoading();
    }

    private void ShowContenFromDownload()
    {
        // From now on, each item saved fills the oldest placeholder through VisibleButtonLoading.
        ELVOVEXMoregameData.OnNewItemDownloaded = VisibleButtonLoading;
        loadingButton = new List<ELVOVEXMoregameButtonEvent>();
        contentPanel.SetActive(true);
        // One slot per fetched entry. For example, 5 entries with 2 already saved and both images
        // on disk give 2 real buttons and 3 placeholders. An index whose image is missing also
        // becomes a placeholder.
        for(int i = 0; i < ELVOVEXMoregameJSonConnection.ItemCount; i++)
        {
            if(i < ELVOVEXMoregameData.mgButtonCollection.Count)
            {
                Texture2D texture;
                if(changeLanguage == ChageLanguage.FR)
                    texture = mgData.LoadImage(ELVOVEXMoregameData.mgButtonCollection[i].image_url_fr);
                else
                {
                    texture = mgData.LoadImage(ELVOVEXMoregameData.mgButtonCollection[i].image_url);
                }

                if(texture != null)
                {
                    CreateButton(ELVOVEXMoregameData.mgButtonCollection[i], texture);
                } else
                {
                    CreateButtonLoading();
                }
            } else
            {
                CreateButtonLoading();
            }
        }
        ResetContentSize();
        RefreshListMoreGame();
        // Called directly here too, so the empty or offline message is updated right after
        // building.
        CompleteLoad();
    }

    private void ShowContentFromLocal()
    {
        // Loads saved items from disk only when nothing is in memory yet. Items whose image file
        // is missing or unreadable get no button.
        if(ELVOVEXMoregameData.mgButtonCollection.Count == 0)
        {
            mgData.UseLocalData();
        }
        for(int i = 0; i < ELVOVEXMoregameData.mgButtonCollection.Count; i++)
        {
            Texture2D texture;
            if(changeLanguage == ChageLanguage.FR)
                texture = mgData.LoadImage(ELVOVEXMoregameData.mgButtonCollection[i].image_url_fr);
            else
            {
                texture = mgData.LoadImage(ELVOVEXMoregameData.mgButtonCollection[i].image_url);
            }

            if(texture != null)
            {
                CreateButton(ELVOVEXMoregameData.mgButtonCollection[i], texture);
            }
        }

        ResetContentSize();
        RefreshListMoreGame();
        CompleteLoad();
    }

    public void ResetContentSize()
    {
        SetSizePanel(lst_Button);
        // For example, 4 buttons make the panel 920 high, and it is placed at y = -460, minus half
        // its height.
        contentPanel.GetComponent<RectTransform>().localPosition = new Vector2(-0.25f, -contentPanel.GetComponent<RectTransform>().rect.height / 2);
    }

    private void ResetPanel()
    {
        // Re-enables the grid layout that RefreshList turned off, so the next build starts from
        // layout-driven positions.
        contentPanel.GetComponent<GridLayoutGroup>().enabled = true;
        contentPanel.GetComponent<RectTransform>().localPosition = new Vector2(-0.25f, -contentPanel.GetComponent<RectTransform>().rect.height / 2);
        ClearContentChild();
        foreach(RectTransform r in lst_Button)
        {
            r.localPosition = new Vector2(0, -1000);
        }
    }

    public void RefreshListMoreGame()
    {
        if(lst_Button.Count > 0)
        {
            // Started by name. StopAllCoroutines in BackAction and ClearButtonLoading ends it.
            StartCoroutine("RefreshList");
        }
    }

    IEnumerator RefreshList()
    {
        yield return new WaitForSeconds(0.2f);
        // With the grid layout off, it no longer sets the children's positions, so the tweens
        // below keep their targets.
        contentPanel.GetComponent<GridLayoutGroup>().enabled = false;
        foreach(RectTransform bt in lst_Button)
        {
            // Parks every button 1000 units down so that it can slide up into place.
            bt.anchoredPosition = new Vector3(399.75f, -1000f, 0f);
        }
        StartCoroutine(MoreGameAnimationUp(delegate
        {
        }));
    }

    public void CreateButton(MoreGameItem mgButton, Texture2D texture)
    {
        // Instantiated under contentTransform at half scale and kept inactive until
        // MoreGameAnimationUp activates it.
        GameObject button = Instantiate(prefab_button);
        button.transform.SetParent(contentTransform);
        ELVOVEXMoregameButtonEvent mg_button = button.GetComponent<ELVOVEXMoregameButtonEvent>();
        SetButton(mg_button, mgButton, texture);
        button.transform.localScale = new Vector2(0.5f, 0.5f);
        button.SetActive(false);
        lst_Button.Add(button.GetComponent<RectTransform>());
        y -= 230;
    }

    public void CreateButtonLoading()
    {
        GameObject button = Instantiate(prefab_button);
        button.transform.SetParent(contentTransform);

        ELVOVEXMoregameButtonEvent mg_button = button.GetComponent<ELVOVEXMoregameButtonEvent>();
        // Only the loading text is set here. SetButton later hides it and shows the border.
        mg_button.loading_text.text = "Loading...";

        button.transform.localScale = new Vector2(0.5f, 0.5f);
        button.SetActive(false);
        lst_Button.Add(button.GetComponent<RectTransform>());
        // Also kept in loadingButton so that VisibleButtonLoading fills placeholders in creation
        // order.
        loadingButton.Add(mg_button);
        y -= 230;
    }

    public void VisibleButtonLoading(MoreGameItem mgButton)
    {
        // With no placeholder left, the item is ignored here.
        if(loadingButton.Count == 0)
            return;
        // Fills the oldest placeholder. Its image is read back from disk because SaveImage runs
        // before Save raises this callback.
        ELVOVEXMoregameButtonEvent button = loadingButton[0];
        if(changeLanguage == ChageLanguage.FR)
            SetButton(button, mgButton, mgData.LoadImage(mgButton.image_url_fr));
        else
        {
            SetButton(button, mgButton, mgData.LoadImage(mgButton.image_url));
        }
        loadingButton.Remove(button);
    }

    private void ClearButtonLoading()
    {
        if(loadingButton == null)
            return;
        // Stops a running slide-in before destroying objects that it would activate and move.
        StopAllCoroutines();
        foreach(ELVOVEXMoregameButtonEvent m in loadingButton)
        {
            lst_Button.Remove(m.GetComponent<RectTransform>());
            Destroy(m.gameObject);
        }
        loadingButton.Clear();

        // Resizes the panel to the buttons that remain and replays the slide-in for them.
        ResetContentSize();
        RefreshListMoreGame();
    }

    private void SetButton(ELVOVEXMoregameButtonEvent buttonEvent, MoreGameItem mgButton, Texture2D texture)
    {
        Sprite spr = new Sprite();
        // English text is the default, and French replaces it only when the language is FR.
        string text = mgButton.text_eng;
        if(changeLanguage == ChageLanguage.FR)
            text = mgButton.text_fr;

        // The sprite covers the whole texture with a centre pivot.
        spr = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        buttonEvent.button_sprite.sprite = spr;
        buttonEvent.button_text.text = text;
        buttonEvent.storeURL = mgButton.store_url;
        // These two lines turn a placeholder into a finished button.
        buttonEvent.border_image.gameObject.SetActive(true);
        buttonEvent.loading_text.gameObject.SetActive(false);
    }

    private void ClearContentChild()
    {
        foreach(RectTransform c in lst_Button)
        {
            Destroy(c.gameObject);
        }
        lst_Button.Clear();
        if(loadingButton != null)
        {
            loadingButton.Clear();
        }
        // Lets Unity free textures and sprites that the destroyed buttons no longer reference.
        Resources.UnloadUnusedAssets();
    }

    private IEnumerator MoreGameAnimationUp(Action action)
    {
        // Targets start 100 below the panel height and step down 230 per button. For example, 3
        // buttons make a 690-high panel, so the targets are y = 590, 360 and 130.
        var y = contentPanel.GetComponent<RectTransform>().sizeDelta.y - 100;
        foreach(RectTransform bt in lst_Button)
        {
            bt.gameObject.SetActive(true);

            LeanTween.move(bt, new Vector2(399.75f, y), moregameAnamation.time_Move).setEase(moregameAnamation.leanTweenType);
            // Each later button starts time_Delay seconds after the previous one, which staggers
            // the slide-in.
            yield return new WaitForSeconds(moregameAnamation.time_Delay);
            y -= 230;
        }
        if(action != null)
        {
            action();
        }
    }

    private void SetSizePanel(List<RectTransform> lst)
    {
        // 230 units per button, matching the step in MoreGameAnimationUp. The width is fixed at
        // 799.5.
        var sizeY = lst.Count * 230;
        contentPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(799.5f, sizeY);
    }
}
