using UnityEngine;

public class ItemDrop : MonoBehaviour
{
	public int coin = 1;

	/// <summary>
	/// Shows a coin at the body and credits it, doubled after the double-coin purchase.
	/// </summary>
	public void DropItem ()
	{
		SpecialEffectsHelper.Instance.GenCoin (transform.position);
		DataScript.Instance.AddCoinWhenKillEnemy (coin);
	}
}
