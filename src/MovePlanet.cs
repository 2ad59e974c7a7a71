/*
 * Shows one slowly drifting planet: a moon and a sun sprite object are created once and kept
 * hidden, ResetBackground picks one at random and places it, and Update slides it by a fifth of
 * speed each frame. OnDisable hides both and clears the moving reference, so nothing moves until
 * the next ResetBackground.
 */
using UnityEngine;

public class MovePlanet : MoveTerrain {
	private GameObject _moon;
	private GameObject _sun;
	private AssetsController _assetController;
    [SerializeField]
	private Vector2 _minStartPosition;
    [SerializeField]
	private Vector2 _maxStartPosition;
	private GameObject _movingPlanet;

	void Awake() {
		_assetController = AssetsController.getInstance;
		InstanceBackground ();
	}

	public override void SetSpeed(float speed) {
		this.speed = speed;
	}
	public override void InstanceBackground() {
        // moon
        if (_moon == null) {
            _moon = new GameObject();
            _moon.AddComponent<SpriteRenderer>();
            _moon.name = "Moon";
            _moon.transform.parent = this.transform;
            _moon.transform.position = new Vector3(0, 0, this.transform.position.z);
            _moon.GetComponent<SpriteRenderer>().sprite = _assetController.getSprite("terrain", "moon_sprite");
            _moon.GetComponent<SpriteRenderer>().sortingOrder = -6;
            _moon.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            _moon.SetActive (false);
        }
		if (_sun == null) {
			_sun = new GameObject ();
            _sun.AddComponent<SpriteRenderer>();
            _sun.name = "Sun";
            _sun.transform.parent = this.transform;
            _sun.transform.position = new Vector3(0, 0, this.transform.position.z);
            _sun.GetComponent<SpriteRenderer>().sprite = _assetController.getSprite("terrain", "sun_sprite");
            _sun.GetComponent<SpriteRenderer>().sortingOrder = -6;
            _sun.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, .4f);
            _sun.SetActive (false);
		}
    }

    public override void ResetBackground() {
        // Hides both sprites and clears the previous choice first, so only the new choice is
        // active after the reset.
        this.OnDisable();
        // Integer Random.Range excludes the maximum, so this is 0 or 1, an even moon or sun
        // choice.
        int planet = Random.Range(0, 2);
        if (planet == 0) {
            _movingPlanet = _moon;
        } else {
            _movingPlanet = _sun;
        }
        _movingPlanet.SetActive(true);
        // Outside endless mode the start is random in the box between the two serialized corners;
        // endless mode starts at (-8, -2) with z 0.
        if (mode != PLATFORM_MODE.ENDLESS) {
            _movingPlanet.transform.position = new Vector3(Random.Range(_minStartPosition.x, _maxStartPosition.x), Random.Range(_minStartPosition.y, _maxStartPosition.y), this.transform.position.z);
        } else {
            _movingPlanet.transform.position = new Vector3(-8f, -2f);
        }
	}
    private void OnDisable() {
        if (_moon != null) {
            _moon.transform.position = new Vector3(0, 0, this.transform.position.z);
            _moon.SetActive(false);
        }
		if (_sun != null) {
            _sun.transform.position = new Vector3(0, 0, this.transform.position.z);
            _sun.SetActive(false);
		}
        _movingPlanet = null;
    }
    private void OnEnable()
    {
        InstanceBackground();
    }
    // Update is called once per frame
	void Update () {
        if (_movingPlanet != null) {
            // Moves at a fifth of speed with the sign reversed; e.g. speed 0.1 gives -0.02 units
            // per frame.
            _movingPlanet.transform.Translate(new Vector2(-speed * 0.2f, 0));
        }
    }
}
