/*
 * On start, deactivates this object unless chance (a percent) reaches a random roll from 0 to 99.
 */
using UnityEngine;

public class ActivateRandomly : MonoBehaviour
{
	public float chance;
	
	private void Start()
	{
		float rand = Random.Range( 0, 100 );
		gameObject.SetActive( chance >= rand );
	}
}
