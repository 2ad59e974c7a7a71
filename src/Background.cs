/*
 * Per-block data holder; MoveBackground reads contentWidth to place the following block and to
 * recycle this one.
 */
using UnityEngine;
using Parse;
using System.Collections.Generic;   

public class Background : MonoBehaviour {
    public float contentWidth;
    public float speed;
    public GameObject coinParent;
    public GameObject idleParent;
    public float startPositionY;
    public float endPositionY;
    public List<ObstacleEvent> obstacleAnimation;
    public GameObject[] stars;
}
