/*
 * Loads Unity asset bundles from disk and indexes their contents by bundle name, then by asset
 * name. LoadingAssetBundle builds the path and lets CheckDPI pick a density suffix, using IsTablet
 * to measure the screen diagonal. It then downloads the bundle and hands Sprites ("main",
 * "terrain") or GameObjects (any other name) to the Init methods, which store a per-bundle table
 * in spriteHash. getSprite and getCharacter read that table, so a bundle must finish loading
 * before its assets are asked for. getInstance returns one shared instance.
 */
using System.Collections;
using UnityEngine;

public class AssetsController
{
    private static AssetsController _instance = null;
    private Hashtable spriteHash;

    public static AssetsController getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AssetsController();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Runs as a coroutine the caller must start, since this class is not a MonoBehaviour; yielding
    /// the WWW suspends it until the download completes.
    /// </summary>
    public IEnumerator LoadingAssetBundle(string bundleName)
    {
        string url;
        if (Application.platform == RuntimePlatform.Android)
        {
            url = Application.streamingAssetsPath + "/";
        }
        else
        {
            url = "file://" + Application.dataPath.Replace("Data", string.Empty) + "/AssetBundles/";
        }
        // Appends "<bundleName>.<scale>" to the folder; e.g. "terrain" on a 480 DPI phone becomes
        // ".../terrain.4x".
        url = CheckDPI(bundleName, url);

        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        if (bundleName == "main" || bundleName == "terrain")
        {
            Sprite[] sprite = www.assetBundle.LoadAllAssets<Sprite>();
            InitSpriteSheet(sprite, bundleName);
        }
        else
        {
            GameObject[] go = www.assetBundle.LoadAllAssets<GameObject>();
            InitCharacterSheet(go, bundleName);
        }
        // Unload(false) drops the bundle but keeps the assets already loaded, so the objects
        // stored in spriteHash stay usable.
        www.assetBundle.Unload(false);
        www.Dispose();
    }

    private string CheckDPI(string bundleName, string url)
    {
        Debug.Log("DPI : " + DisplayMetricsAndroid.DensityDPI);
        if (bundleName.Contains("player"))   //  캐릭터는 무조건 3x
        {
            url += bundleName + "." + "3x";
        }
        else
        {
            // Non-player bundles get 4x on tablets or on phones at 480 DPI or more, else 3x; e.g.
            // a 420 DPI phone gets 3x.
            if (!IsTablet)
            {
                if (DisplayMetricsAndroid.DensityDPI >= 480)
                {
                    url += bundleName + "." + "4x";
                    Debug.Log("xxhd");
                }
                else
                {
                    url += bundleName + "." + "3x";
                    Debug.Log("xhd");
                }
            }
            else
            {
                url += bundleName + "." + "4x";
                Debug.Log("xxxhd");
            }
        }

        return url;
    }

    /// <summary>
    /// A diagonal of 6.5 inches or more counts as a tablet; e.g. 1080x1920 pixels at 480 DPI gives
    /// 2.25 by 4 inches, about 4.59 diagonal, so not a tablet.
    /// </summary>
    private bool IsTablet
    {
        get
        {
            // 해상도 얻어오기
            float height = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
            float width = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
            double screenInches = Mathf.Sqrt(width * width + height * height);

            if (screenInches >= 6.5)
            {
                return true;
            }
            return false;
        }
    }

    private void InitSpriteSheet(Sprite[] spriteSheet, string name)
    {
        if (spriteHash == null)
        {
            spriteHash = new Hashtable();
        }
        Hashtable returnHash = new Hashtable();
        foreach (Sprite texture in spriteSheet)  //  배열에 들어있는 스프라이트 가져와서
        {
            // When names repeat within one bundle, the first asset is kept and later ones are
            // skipped.
            if (returnHash.Contains(texture.name))  //  중복되는 지 체크
            {
            }
            else
            {
                returnHash.Add(texture.name, texture);  //  해시테이블의 키, 밸류로 각각 넣어줌
            }
        }
        // Hashtable.Add throws if this bundle name is already stored, so each bundle can be loaded
        // only once.
        spriteHash.Add(name, returnHash);   //  key : 파일 이름, value : Sprite
        Debug.Log("Sheet Load Success");
    }

    private void InitCharacterSheet(GameObject[] go, string name)
    {
        if (spriteHash == null)
        {
            spriteHash = new Hashtable();
        }
        Hashtable returnHash = new Hashtable();
        foreach (GameObject o in go)  //  배열에 들어있는 스프라이트 가져와서
        {
            if (returnHash.Contains(o.name))  //  중복되는 지 체크
            {
            }
            else
            {
                Debug.Log(o.name);
                returnHash.Add(o.name, o);  //  해시테이블의 키, 밸류로 각각 넣어줌
            }
        }
        spriteHash.Add(name, returnHash);   //  key : 파일 이름, value : Sprite
        Debug.Log("Character Load Success");
    }

    /// <summary>
    /// spriteHash is created only when a bundle loads, so call this after a load; an unknown bundle
    /// or asset name gives null.
    /// </summary>
    public Sprite getSprite(string bundleName, string name)
    {
        if (spriteHash.Contains(bundleName) && spriteHash.GetType() == typeof(Hashtable))  //  해시테이블에 해당 파일 이름이 있는지
        {
            Hashtable returnHash = (Hashtable)spriteHash[bundleName];
            if (returnHash.Contains(name))   //  해시테이블에 해당 이미지 이름이 있는지
            {
                return (Sprite)returnHash[name];
            }
        }
        return null;
    }

    public GameObject getCharacter(string bundleName, string name)
    {
        if (spriteHash.Contains(bundleName) && spriteHash.GetType() == typeof(Hashtable))  //  해시테이블에 해당 파일 이름이 있는지
        {
            Hashtable returnHash = (Hashtable)spriteHash[bundleName];
            if (returnHash.Contains(name))   //  해시테이블에 해당 이미지 이름이 있는지
            {
                return (GameObject)returnHash[name];
            }
        }
        return null;
    }
}
