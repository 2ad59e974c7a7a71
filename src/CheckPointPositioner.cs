/*
 * Turns each configured local position in checkPoint into a child GameObject of this object,
 * building them once and reusing them after that. Unless the object's name contains Counter,
 * Winning or Tutorial, each child also gets a trigger collider and a marker sprite. Start builds
 * the children, but CheckPointTransform and SetPercentCheckPoint also build them on demand, so
 * callers that run before Start still get the transforms. ResetCheckPoint moves the existing
 * children back to their configured positions.
 */
using UnityEngine;

/// <summary>
/// Class delegate for configuration checkpoint.
/// </summary>
public class CheckPointPositioner : MonoBehaviour {

    /// <summary>
    /// Vector2 delegate checkpoint.
    /// </summary>
    public Vector2[] checkPoint;

    /// <summary>
    /// Built lazily from checkPoint, so its length matches checkPoint's at build time;
    /// ResetCheckPoint indexes both arrays with the same i.
    /// </summary>
    Transform[] checkTransform;

    #region  Unity Method
    void Start()
    {
        CreateCheck();
    }
    #endregion

    #region Method

    public void ResetCheckPoint()
    {
        CreateCheck();

        for (int i = 0; i < checkTransform.Length; i++)
        {
            checkTransform[i].localPosition = new Vector2(checkPoint[i].x, checkPoint[i].y);
        }

        
    }

    /// <summary>
    /// Create array <see cref="Transform"/> from <see cref="Vector2"/>
    /// </summary>
    void CreateCheck()
    {
        // The null guard makes repeated calls harmless, so Start, the property and the other
        // methods can all call this without creating duplicate children.
        if(checkTransform != null) return;

        checkTransform = new Transform[checkPoint.Length];
        GameObject go;

        BoxCollider2D boxCollider;

        AssetsController assets = AssetsController.getInstance;

        bool nocheck = name.Contains("Counter") ||
            name.Contains("Winning") ||
            name.Contains("Tutorial");

        for (int i = 0; i < checkPoint.Length; i++)
        {
            //Create checkpoint
            go = new GameObject("Check_Point" + i);
            checkTransform[i] = go.transform;
            checkTransform[i].SetParent(transform);
            checkTransform[i].localPosition = new Vector2(checkPoint[i].x, checkPoint[i].y);

            if (!nocheck)
            {
                //Add collider to checkpoint
                boxCollider = go.AddComponent<BoxCollider2D>();
                boxCollider.isTrigger = true;
                // An offset of (0.5, 4.5) with a size of (1, 10) gives a trigger spanning local x
                // from 0 to 1 and y from -0.5 to 9.5 around the checkpoint.
                boxCollider.offset = new Vector2(0.5f, 4.5f);
                boxCollider.size = new Vector2(1, 10);
				
                //Add sprite indicate checkpoint
                go = new GameObject("completition");
                go.transform.SetParent(checkTransform[i]);
                go.AddComponent<SpriteRenderer>().sprite = assets.getSprite("terrain", "completition");
                go.transform.localPosition = new Vector3(-0.6f, -0.3f, 0.4f);
            }

            
        }

    }

    /// <summary>
    /// Create text percent at checkpoint.
    /// </summary>
    /// <param name="divider">Divider as value decrease text percent</param>
    /// <param name="lastLength">Index last checkpoint</param>
    /// <param name="prefabText">Prefab text</param>
    public void SetPercentCheckPoint(float divider,float lastLength,GameObject prefabText)
    {
        if(checkTransform == null)
        {
            CreateCheck();
        }

        GameObject go;

        for (int i = 0; i < checkTransform.Length; i++)
        {
            // One copy of prefabText per checkpoint, parented to it at local (0, 0.2, 0.2) with
            // unit scale.
            go = Instantiate(prefabText);
            go.transform.SetParent(checkTransform[i]);
            go.transform.localPosition = new Vector3(0, 0.2f,0.2f);
            go.transform.localScale = Vector3.one;

        }
        
    }   

    #endregion

    #region Getter
    /// <summary>
    /// Checkpoint transforms, created on first access.
    /// </summary>
    public	Transform[] CheckPointTransform
    {
    	get
    	{
            if(checkTransform == null)
            {
                CreateCheck();
            }

   			return checkTransform;
    	}
    }

    #endregion
}
