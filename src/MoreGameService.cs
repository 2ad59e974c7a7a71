/*
 * Starts a Parse loader on a new GameObject as soon as this component wakes.
 */
using LitJson;
using Parse;
using UnityEngine;

public class MoreGameService : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        GameObject obj = new GameObject("ParseInitialize");
        ConnectionToParse connection = obj.AddComponent<ConnectionToParse>();
    }
}
