/*
 * Animates every registered coin renderer in lockstep by stepping them all through the frames
 * coin0 to coin9 every 0.035 seconds; callers add and remove renderers while the Rotating
 * coroutine keeps running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinsController : MonoBehaviour
{
	private List<Sprite> sprites;
	private int spriteCount;
	private int current;
	private Dictionary<SpriteRenderer, int> coins = new Dictionary<SpriteRenderer, int>();
	private float frequency = 0.035f;
    void Start()
    {
		if(sprites == null)
		{
			sprites = new List<Sprite>();
			AssetsController aControl = AssetsController.getInstance;
			for(int i = 0; i <= 9; i++)
				sprites.Add(aControl.getSprite("terrain", "coin" + i));

			// Last valid frame index (9), which Rotating wraps on.
			spriteCount = sprites.Count-1;
		}
		StartCoroutine("Rotating");
    }

	void OnEnable()
	{
		// Start starts the first spin; this restarts the one OnDisable stopped.
		if(sprites != null)
			StartCoroutine("Rotating");
	}

	void OnDisable()
	{
		StopCoroutine("Rotating");
	}

	public void RemoveAllSprite()
	{
		coins.Clear();
	}

	IEnumerator Rotating()
	{
		while(true)
		{
			// current runs 1, 2 and so on up to 9, then back to 0, so all coins show the same
			// frame.
			current = (current < spriteCount)?++current : 0;
			foreach (KeyValuePair<SpriteRenderer, int> renderer in coins) {
				renderer.Key.sprite = sprites[current];
			}
			yield return new WaitForSeconds(frequency);
		}
	}

	public void AddSprites(List<SpriteRenderer> spt)
	{
		foreach (SpriteRenderer sprite in spt) {
			// Dictionary.Add throws on a renderer already present, whereas the removal methods
			// below tolerate missing ones.
			coins.Add(sprite, Random.Range(0,1));
		}
	}

	public void RemoveSprites(List<SpriteRenderer> spt)
	{
		foreach(SpriteRenderer sprite in spt)
		{
			if(coins.ContainsKey(sprite))
				coins.Remove(sprite);
		}
	}

	public void RemoveSprite(SpriteRenderer spt)
	{
		coins.Remove(spt);
	}
}
