using UnityEngine;

public class Sample : MonoBehaviour {
	// Use this for initialization
    private Texture2D txture;
    public UnityEngine.UI.Text t;
    Sprite[] s;
	void Start () {
        // Loads every sprite under the Resources path "sprite_pack"; the array is empty if none
        // exist.
        s = Resources.LoadAll<Sprite>("sprite_pack");
        for (int i = 0; i < s.Length; ++i)
        {
            Debug.Log(s[i].name);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
