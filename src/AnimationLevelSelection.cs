/*
 * Level selection screen. Awake reskins every child Image and the coin icon from the "terrain"
 * sprite set, turns on the UI child and deactivates itself, and each later enable shows the
 * player's current coin total.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnimationLevelSelection : MonoBehaviour {
#region Member Fields

	[SerializeField]
	private GameObject UI;
	[SerializeField]
	private GameController _gameController;

	[SerializeField]
	private Text _coinText;
	[SerializeField]
	private Image _coinSprite;

#endregion

#region Public Methods

	private void Awake() {
		AssetsController assetsController = AssetsController.getInstance;
		Image[] imgs = transform.GetComponentsInChildren<Image>();
		foreach(Image img in imgs) {
			img.sprite = assetsController.getSprite("terrain", img.name);
		}

		_coinSprite.sprite = assetsController.getSprite("terrain", _coinSprite.name);

		UI.SetActive (true);
		// Deactivating last lets setup run once while the screen starts hidden.
		gameObject.SetActive (false);
	}

	private void OnEnable() {
		_coinText.text = GameDataController.getInstance._playerData.coin.ToString();
	}

#endregion
}
