/*
 * Pulses the alpha of every registered sprite renderer in one endless coroutine that ticks every
 * frequency seconds, while other code adds and removes renderers; Dictionary.Add throws if a
 * renderer is added twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusIdleEffectController : MonoBehaviour
{
	[SerializeField]
	private float incrementor;
	[SerializeField]
	private float frequency;
	Dictionary<SpriteRenderer, int> sprites = new Dictionary<SpriteRenderer, int>();
	private Color color;
	private float degree;
    void Start()
    {
		StartCoroutine("Lighting");
    }

	void OnDisable()
	{
		StopCoroutine("Lighting");
	}

	public void RemoveAllSprite()
	{
		sprites.Clear();
	}

	IEnumerator Lighting()
	{
		while(true)
		{
			foreach (KeyValuePair<SpriteRenderer, int> renderer in sprites) {
				// degree advances by incrementor once per sprite, so sprites in the same tick get
				// staggered phases; alpha is the absolute value of sin(2·degree) plus the stored
				// value.
				color = new Color(1,1,1,Mathf.Abs(Mathf.Sin(2 *(degree+= incrementor)) + renderer.Value));
				renderer.Key.color = color;
			}
			yield return new WaitForSeconds(frequency);
		}
	}

	public void AddSprites(List<SpriteRenderer> spt)
	{
		foreach (SpriteRenderer sprite in spt) {
			sprites.Add(sprite, Random.Range(0,1));
		}
	}

	public void RemoveSprites(List<SpriteRenderer> spt)
	{
		foreach(SpriteRenderer sprite in spt)
			sprites.Remove(sprite);
	}
}
