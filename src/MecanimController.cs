/*
 * Drives an Animator with random parameters: a coroutine started in Start sets "Random" every
 * breakInterval seconds, while DoTalk pulses "Talk" and ignores further calls for talkInterval
 * seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class MecanimController : MonoBehaviour
{
	private Animator _animator;
	private bool _idling;
	private bool _talking;
	public float breakInterval = 1f;
	public float talkInterval = 5f;
	public int talkConnections = 2;
	public int idleConnections = 2;

	void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	void Start()
	{
		_talking = false;
		_idling = true;
		StartCoroutine(Idle());
	}

	public void DoTalk()
	{
		StartCoroutine(Talk());
	}

	IEnumerator Talk()
	{
		if(!_talking)
		{
			_talking = true;
			
			_animator.SetBool("Talk", true);
			
			// Waits one frame so the Animator sees Talk as true before it is cleared.
			yield return null;
			_animator.SetBool("Talk", false);
		
			// The integer Range excludes its maximum, so talkConnections 2 yields 0 or 1.
			_animator.SetInteger("Random", Random.Range(0, talkConnections));

			yield return new WaitForSeconds(talkInterval);

			_talking = false;
		}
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
