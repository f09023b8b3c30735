/*
 * Repeatedly picks a random idle variant: a coroutine started in Start waits breakInterval
 * seconds, then sets the Animator's "Random" integer to a value from 0 to idleConnections minus
 * one.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class MechanicMecanimController : MonoBehaviour
{
	private Animator _animator;
	private bool _idling;
	public float breakInterval = 1f;
	public int idleConnections = 2;

	void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	void Start()
	{
		_idling = true;
		StartCoroutine(Idle());
	}

	IEnumerator Idle()
	{
		while(_idling)
		{		
			yield return new WaitForSeconds(breakInterval);

			_animator.SetInteger("Random", Random.Range(0, idleConnections));
		}
	}
}
