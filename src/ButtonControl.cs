using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ButtonControl : MonoBehaviour,IPointerDownHandler {
    public GameObject btnGenerateNew;
    public GameObject btnGenerateMore;
    public GameObject Generator;
    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// Required by IPointerDownHandler; presses on this object arrive here and do nothing.
    /// </summary>
    public void OnPointerDown (PointerEventData eventData) {
        
    }
}
