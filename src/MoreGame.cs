using LitJson;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class MoreGame : Base
{
    [Serializable]
    public class MoreGameAnimation
    {
        public float time_Delay;
        public float time_Move;
        public LeanTweenType leanTweenType;
    }

    public MoreGameAnimation moregameAnamation;

    public static ChageLanguage changeLanguage;

    public enum ChageLanguage
    {
        ENG,
        FR
    }

    bool isAllow;

    [SerializeField]
    Image buttonBack;

    //Call this action when MoreGame In load.
    public static Action OnloadMoreGame;

    //Call this action when close MoreGame.
    public static Action OncloseMoreGame;

    //Call this action when Play Sound back.
    public static Action soundBack;

    //Call this action when complete load MoreGame list.
    public static Action OnCompleteLoad;

    //Called when open moregame screen
    public void Show()
    {
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.More_game);

        OnloadMoreGame();

        transform.GetChild(0).gameObject.SetActive(true);
        isAllow = true;
        Navigator.GetInstance.ChangeGameState(Navigator.GameState.MORE_GAME_SCREEN);
    }

    private void ButtonAnimation(RectTransform button, Action onComplete)
    {
        AudioSystem.Instance().PlayVoice("menu", 1f);

        button.GetComponent<EventTrigger>().enabled = false;

        LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            LeanTween.scale(button, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
                button.GetComponent<EventTrigger>().enabled = true;
            });
        });
    }

    private void Start()
    {
        AssetsController assetsController = AssetsController.getInstance;
        buttonBack.sprite = assetsController.getSprite("terrain", buttonBack.name);

        
    }

    private void OnEnable()
    {
        OnloadMoreGame += Connection;

        OnCompleteLoad += CompleteLoad;
    }

    private void OnDisable()
    {
        OnloadMoreGame -= Connection;

        OnCompleteLoad -= CompleteLoad;

    #if UNITY_ANDROID
            Handheld.StopActivityIndicator();
    #endif
    }

    public override void AnimationButtonPlay(RectTransform button, Action action)
    {
        base.AnimationButtonPlay(button, action);
    }

    protected override void AnimationZoomButtonPlay(RectTransform button, Action action)
    {
        base.AnimationZoomButtonPlay(button, action);
    }

    private void Connection() {
        
        isOpenMoreGame = true;

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Base.isConnect == false)
            {
                #if UNITY_ANDROID
                UnityEngine.Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Inversed);
                UnityEngine.Handheld.StartActivityIndicator();
                #endif

                GameObject obj = new GameObject("ParseInitialize");
                ConnectionToParse cp = obj.AddComponent<ConnectionToParse>();
            }
            else
            {
                CompleteLoad();
            }
        }
        else { CompleteLoad(); }
    }

    private void CompleteLoad()
    {
        #if UNITY_ANDROID
        UnityEngine.Handheld.StopActivityIndicator();
        #endif

        if (Base.results.Count == 0 && SaveLoad.collection.Count == 0 && ContentPanel.lst_Button.Count == 0)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                connection_text.text = ELVOVEXServiceController.getInstance.LanguageWord.moregame_not_available;
                connection_text.gameObject.SetActive(true);
            }
            else
            {
                connection_text.text = ELVOVEXServiceController.getInstance.LanguageWord.dialog_no_internet_connection;
                connection_text.gameObject.SetActive(true);
            }
        }
        else
        {
            connection_text.gameObject.SetActive(false);

            if (!contentPanel.activeSelf)
            {
                contentPanel.SetActive(true);
            }

            AudioSystem.Instance().PlayVoice("menu", 1f);
        }
    }

    //Called when close moregame screen
    public void Hide(RectTransform button = null)
    {
        if (!isAllow)
        {
            return;
        }

        isAllow = false;
        AudioSystem.Instance().PlayVoice("menu", 1f);

        if (button == null)
        {
            button = buttonBack.rectTransform;
        }

        LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            LeanTween.scale(button, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() =>
            {
                if (soundBack != null)
                {
                    soundBack();
                }
                if (OncloseMoreGame != null)
                {
                    OncloseMoreGame();
                }

                BackAction();
                
            });
        });
    }

    private void BackAction()
    {
        ELVOVEXServiceController.getInstance.flurryService.LogEvent(ELVOVEXFlurryService.Home_screen);

        ELVOVEXServiceController.getInstance.rateSystem.LogCount();

        transform.GetChild(0).gameObject.SetActive(false);
        
        #if UNITY_ANDROID
        Handheld.StopActivityIndicator();
        #endif

        connection_text.gameObject.SetActive(false);
        Navigator.GetInstance.ChangeGameState(Navigator.GameState.HOME_SCREEN);
    }

}
