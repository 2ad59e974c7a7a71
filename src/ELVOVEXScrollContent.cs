/*
 * Sizes and guards the scrollable level map. Awake raises the coming-soon marker on tablets,
 * caches the ScrollRect, sizes the content for area 1 and sets the coming-soon text. EnableMapArea
 * takes the content height from GameConstant.mapAreaHeight, trims it on tablets or low-density
 * screens, and stores it in a static that GetMaxYPosition exposes. While the map is touchable,
 * Update turns scrolling off when two fingers spread apart quickly and back on once fewer than two
 * touches remain.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Plugins.SmartLevelsMap.Scripts;

public class ELVOVEXScrollContent : MonoBehaviour {

    [SerializeField]
    private RectTransform scrollContent;

    [SerializeField]
    private RectTransform comingSoon;

    [SerializeField]
    private LevelsMap _levelsMap;

    private int _areaNum = 1;

    private static float _maxScreenYPosition;

    private static int _screenHeight = 600;

    private int _differ = 150;
    private int _aceDiffer = 30;


    private bool isScrollEnable { get; set; }

    private ScrollRect scrollRect { get; set; }

	void Awake() {
        SetComingSoonStartPosition();

        scrollRect = gameObject.GetComponent<ScrollRect>();
        isScrollEnable = scrollRect.enabled;
        EnableMapArea(_areaNum);

        comingSoon.GetComponentInChildren<Text>().text = ELVOVEXServiceController.getInstance.LanguageWord.map_coming_soon;
	}

    private void Update() {
        if(_levelsMap.isTouchableLevel) {
            // Each extra touch is compared with the first; if the distance between them grew by
            // more than 35 pixels since the last frame, scrolling stops and is disabled.
            if (Input.touchCount > 1) {
                bool isMultiTouch = false;
                Touch firstTouch = Input.GetTouch(0);
                for (int i = 1; i < Input.touchCount; ++i) {
                    Vector2 firstFinger = firstTouch.position - Input.GetTouch(i).position;
                    Vector2 prevDistance = (firstTouch.position - firstTouch.deltaPosition) - (Input.GetTouch(i).position - Input.GetTouch(i).deltaPosition);

                    float diffDistance = firstFinger.magnitude - prevDistance.magnitude;

                    if(diffDistance > 35f) {
                        isMultiTouch = true;
                        break;
                    }
                }

                if (isMultiTouch && isScrollEnable) {
                    scrollRect.StopMovement();
                    scrollRect.enabled = false;
                    isScrollEnable = false;
                }
                
            } else {
                if (!isScrollEnable) {
                    scrollRect.enabled = true;
                    isScrollEnable = true;
                }
            }
        }
        
    }

    public void StopScroll() {
        scrollRect.StopMovement();
    }

    public void EnableMapArea(int areaNum) {
        // areaNum is 1-based, so area 1 reads mapAreaHeight[0]; a value past the array length
        // leaves the size unchanged.
        if (areaNum > GameConstant.mapAreaHeight.Length)
            return;
        
        Vector2 sizeDelta = scrollContent.sizeDelta;
        sizeDelta.y = GameConstant.mapAreaHeight [areaNum - 1];

		// Example: an entry of 3000 becomes 2850 on a tablet, 2970 on a non-tablet at 240 dpi or
		// less, and stays 3000 otherwise.
		if (IsTablet) {
			sizeDelta.y -= _differ;
		} else if(DisplayMetricsAndroid.DensityDPI <= 240){
			sizeDelta.y -= _aceDiffer;	
		}

        scrollContent.sizeDelta = sizeDelta;
       
        _maxScreenYPosition = sizeDelta.y;
    }

    /// <summary>
    /// Negative content height plus 600, so a height of 3000 gives -2400; the value is static, so
    /// the last EnableMapArea call on any instance sets it.
    /// </summary>
    public static float GetMaxYPosition {
        get{ return -_maxScreenYPosition + _screenHeight; }
    }

    private void SetComingSoonStartPosition() {
        if (IsTablet) {
            Vector2 anchorPosition = comingSoon.anchoredPosition;
            anchorPosition.y += 150;
            comingSoon.anchoredPosition = anchorPosition;
        }    
    }

    /// <summary>
    /// Computes the screen diagonal in inches from pixels divided by dpi on each axis; a diagonal
    /// of 6.5 inches or more counts as a tablet.
    /// </summary>
    private bool IsTablet {
        get {
            float height = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
            float width = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;

            double diagonalInch = Mathf.Sqrt(width * width + height * height);

            if (diagonalInch >= 6.5) {
                return true;
            }
            return false;
        }
    }
}
