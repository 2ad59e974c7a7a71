/*
 * Starts a Flurry analytics session through the Prime31 plugin when this component starts.
 */
using UnityEngine;
using Prime31; 

public class ELVOVEXFlurryController : MonoBehaviour 
{
	string FLURRY_API;

	// Use this for initialization
	void Start () 
	{

		FlurryAnalytics.startSession( "YOUR_FLURRY_API_KEY", true );
	}

	void OnDestroy ()
	{
	}

}
