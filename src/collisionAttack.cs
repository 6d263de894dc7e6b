/*
 * Applies contact damage to the player scaled by the saved Mission number: 10 in mission 1, 15 in
 * mission 2 and 20 from mission 3 up. Any other Mission value deals none, yet the health ratio is
 * still recomputed.
 */
using UnityEngine;

public class collisionAttack : MonoBehaviour
{
	private GameManager game_manager;

	private void Start()
	{
		game_manager = GameObject.Find("gui").GetComponent<GameManager>();
	}

	private void OnCollisionEnter(Collision col)
	{
		if (!GameManager.isPause && !GameManager.levelfail && !GameManager.levelclear && !GameManager.isShop && col.gameObject.tag.Equals("Player"))
		{
			if (PlayerPrefs.GetInt("Mission")==1)
			{
				game_manager.currentHealth -= 10f;
			}
			else if (PlayerPrefs.GetInt("Mission") == 2)
			{
				game_manager.currentHealth -= 15f;
			}
			else if (PlayerPrefs.GetInt("Mission") >= 3)
			{
				game_manager.currentHealth -= 20f;
			}
			game_manager.myHealth = game_manager.currentHealth / game_manager.max_Health;
			game_manager.playerhealth();
		}
	}
}
