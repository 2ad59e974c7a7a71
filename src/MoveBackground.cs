/*
 * Scrolls an endless strip of background blocks: prefab clones for the current background type
 * wait under an Inactive holder, and RerenderBlock moves a random one to the right end of the
 * Active holder. InstanceBackground rebuilds both holders, lays blocks from the left screen edge
 * until the right edge is covered, then shifts the strip one screen width right via
 * ResetBackground. Each frame Update translates the strip by speed, sends blocks that have fully
 * passed the left edge back to Inactive and appends new ones until the right edge is covered
 * again. Every block needs a Background component for its contentWidth.
 */
using UnityEngine;

public class MoveBackground : MoveTerrain {
	private GameObject activeBlock;
	private GameObject inactiveBlock;
	private float screenRightEdge;
	private float screenLeftEdge;
	public GameObject[] prefebsMountain;
	public GameObject[] prefabsTree;
	private AssetsController _assetController;
	private Vector3 startPosition;
	private BACKGROUND _currentBg;
	private PlaygroundConfigurationManager _gameManager;

	void Awake() {
		_gameManager = PlaygroundConfigurationManager.GetInstance;
		// Half the visible width in world units for an orthographic camera; e.g. aspect 16/9 and
		// size 5 give 8.89, so the edges are ±8.89.
		screenRightEdge = Camera.main.aspect * Camera.main.orthographicSize;
		screenLeftEdge = -screenRightEdge;
		// Taken before InstanceBackground so later rebuilds return the strip to the left edge; y
		// and z are kept from the scene.
		startPosition = new Vector3(screenLeftEdge, this.transform.localPosition.y, this.transform.localPosition.z);
		_assetController = AssetsController.getInstance;
		InstanceBackground ();
	}

	public override void ResetBackground() {
		// Puts the strip's origin at the right edge, so blocks laid out from the left edge start
		// one screen width further right and scroll in.
		this.transform.localPosition = new Vector3(screenRightEdge, this.transform.localPosition.y, this.transform.localPosition.z);
		screenLeftEdge = -screenRightEdge;
    }

	public override void SetSpeed(float speed) {
		this.speed = speed;
	}

    /// <summary>
    /// Order matters: the position is reset first so the first block, placed at the left edge in
    /// world space, sits at local x 0; then the holders are recreated, Inactive is filled, blocks
    /// are arranged and the strip is shifted. Awake and OnEnable both call this, so the old holders
    /// are replaced each time.
    /// </summary>
    public override void InstanceBackground() {
		this.transform.localPosition = startPosition;
		if (activeBlock != null) {
			Destroy (activeBlock.gameObject);
		}
		activeBlock = new GameObject ("Active");
		activeBlock.transform.parent = this.transform;
		activeBlock.transform.localPosition = Vector2.zero;

		if (inactiveBlock != null) {
			Destroy (inactiveBlock.gameObject);
		}
		inactiveBlock = new GameObject ("Inactive");
		inactiveBlock.transform.parent = this.transform;
		inactiveBlock.transform.localPosition = Vector2.zero;
		InstancePrefebs();
		StartArrangeBackground();
		ResetBackground ();
    }

    private void OnEnable()
    { 
        InstanceBackground();
    }

	private void StartArrangeBackground() {
        Vector3 position;
        // Adds blocks until the last one's x reaches the right edge; e.g. width 10 from -8.89
        // gives blocks at -8.89, 1.11 and 11.11, stopping after the third. Each pass takes one
        // inactive clone.
        do {
			RerenderBlock();
            position = activeBlock.transform.GetChild(activeBlock.transform.childCount - 1).position;
        } while (position.x < screenRightEdge);
	}

	private void InstancePrefebs() {
        GameObject [] prefeb;
        if (_gameManager._currentBackground == BACKGROUND.MOUNTAIN) {
            prefeb = prefebsMountain;
        }
        else {
            prefeb = prefabsTree;
        }
        
        foreach (GameObject tile in prefeb) {
            GameObject clone = Instantiate(tile);
            // The clone suffix is stripped because the name is used as the sprite key below.
            clone.name = clone.name.Replace("(Clone)", string.Empty);
            if (clone.transform.GetComponent<SpriteRenderer>()) {
                var renderer = clone.transform.GetComponent<SpriteRenderer>();

                renderer.sprite = _assetController.getSprite("terrain", renderer.name);
                // Only on objects named Back_Background are sprites dimmed: tree sprites turn
                // black with alpha 0.15 to 0.35, others white with alpha 0.15 to 0.25, random per
                // clone.
                if (this.name.Contains("Back_Background")) {
                    if (renderer.name.Contains("tree")) {
                        renderer.color = new Color(0, 0, 0, Random.Range(.15f, .35f));
                    }
                    else {
                        renderer.color = new Color(1, 1, 1, Random.Range(.15f, .25f));
                    }
                }
            }
            clone.transform.SetParent(inactiveBlock.transform);
			clone.transform.localPosition = Vector2.zero;
		}
	}
	// Update is called once per frame
	void Update () {
        // Moves by speed units per frame along local x; Translate is not scaled by frame time.
        this.transform.Translate(new Vector3(speed, 0));
        for (int i = 0; i < activeBlock.transform.childCount; i++) {
			// A block is recycled once its x is at or below the left edge minus its own width;
			// e.g. width 10 and edge -8.89 recycle at -18.89.
			if (activeBlock.transform.GetChild(i).transform.position.x <= (-activeBlock.transform.GetChild(i).GetComponent<Background>().contentWidth + screenLeftEdge)) {
				activeBlock.transform.GetChild(i).gameObject.SetActive(false);
				activeBlock.transform.GetChild(i).transform.parent = inactiveBlock.transform;
				// Reparenting removes the child from Active, so the index is stepped back to visit
				// the child that took its place.
				i--;
                RerenderBlock();
            }
		}
        // Fills any gap at the right, possibly several blocks in one frame.
        while (activeBlock.transform.GetChild(activeBlock.transform.childCount - 1).position.x < screenRightEdge) {
            RerenderBlock();
        }
    }

	private void RerenderBlock() {
		// Inactive needs at least one child here, since GetChild is called with the chosen index.
		int index = Random.Range(0, inactiveBlock.transform.childCount);
        if (activeBlock.transform.childCount > 0) {
            Transform latest = activeBlock.transform.GetChild(activeBlock.transform.childCount - 1);
			// Placed right after the last active block, at its x plus its contentWidth, on
			// startPosition's y.
			inactiveBlock.transform.GetChild(index).transform.position = new Vector3(latest.position.x + latest.GetComponent<Background>().contentWidth, startPosition.y, this.transform.position.z);
		} else {
			inactiveBlock.transform.GetChild(index).transform.position = new Vector3(screenLeftEdge, startPosition.y, this.transform.position.z);
		}
		inactiveBlock.transform.GetChild(index).gameObject.SetActive(true);
        inactiveBlock.transform.GetChild(index).SetParent(activeBlock.transform);
    }
}
