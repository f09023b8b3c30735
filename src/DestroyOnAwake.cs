/*
 * Destroys its whole game object on Awake when enable is set.
 */
using UnityEngine;

public class DestroyOnAwake : MonoBehaviour
{
    public bool enable;
	
	private void Awake()
    {
        if(enable)
            Destroy(this.gameObject);
    }
}
