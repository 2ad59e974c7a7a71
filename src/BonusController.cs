/*
 * Activates a bonus group and hands its sprite renderers to PlaygroundConfigurationManager,
 * choosing coin or idle handling by whether the object's name contains "Coin" or "Idle". Awake
 * gathers the renderers once, and EnableBonus and DisableBonus pass that same list on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BonusController : MonoBehaviour
{
	List<SpriteRenderer> render;

	void Awake()
	{
		render = new List<SpriteRenderer>();
		string type = gameObject.name;
		if(type.Contains("Idle"))
		{
			// Idle groups hold the renderer one level deeper, on each child's first child; a name
			// with neither word leaves the list empty.
			for(int i= 0; i < transform.childCount; i++)
				render.Add(transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>());
		}
		else if(type.Contains("Coin"))
		{
			for(int i= 0; i < transform.childCount; i++)
				render.Add(transform.GetChild(i).GetComponent<SpriteRenderer>());
		}
	}

	public void EnableBonus()
	{
		if(gameObject.name.Contains("Coin"))
		{
			for(int i= 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive(true);
			}

			PlaygroundConfigurationManager.GetInstance.AddCoins(render);
		}
		else if(gameObject.name.Contains("Idle"))
		{
			for(int i= 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.SetActive(true);

			PlaygroundConfigurationManager.GetInstance.AddBonusIdle(render);
		}
	}

	public void DisableBonus()
	{
		if(gameObject.name.Contains("Idle"))
			PlaygroundConfigurationManager.GetInstance.RemoveBonusIdle(render);
		
		else if(gameObject.name.Contains("Coin"))
			PlaygroundConfigurationManager.GetInstance.RemoveCoins(render);
	}
}
