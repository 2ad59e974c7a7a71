/*
 * Plays the EaseInSine_IN or EaseInSine_OUT state on object o's Animator when O or A is pressed.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour {

    public GameObject o;

	// Update is called once per frame
	void Update () {
	
        if (Input.GetKeyDown(KeyCode.O))
        {
            o.GetComponent<Animator>().Play("EaseInSine_IN");
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            o.GetComponent<Animator>().Play("EaseInSine_OUT");
        }
	}
}
