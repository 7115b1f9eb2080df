/*
 * Appear shows the popup at once. The caller starts DisappearCoroutine, which hides it
 * DisappearTime seconds later.
 */
using UnityEngine;
using System.Collections;

public class KitchenPopup : MonoBehaviour
{
	public float DisappearTime = 0.3f;

	public void Appear ()
	{
		gameObject.SetActive (true);
	}

	public IEnumerator DisappearCoroutine ()
	{
		yield return new WaitForSeconds (DisappearTime);
		gameObject.SetActive (false);
	}
}
