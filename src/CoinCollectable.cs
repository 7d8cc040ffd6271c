/*
 * Empty component that can be attached but defines no behaviour.
 */
using UnityEngine;

public class CoinCollectable : MonoBehaviour {
	


}
