/*
 * Asks the root object to drop its held item on the first collision only.
 */
using UnityEngine;
public class FPCCatchedCollisionJS : MonoBehaviour {
	public bool isCatched = true;
	void OnCollisionEnter(Collision collision){
		if(isCatched == true){
			transform.root.SendMessage("DropCachedObject");
			isCatched = false;
		}
	}
}
