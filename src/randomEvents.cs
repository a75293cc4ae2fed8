/*
 * Empty MonoBehaviour with no fields or callbacks; attaching it adds nothing.
 */
using UnityEngine;

public class randomEvents : MonoBehaviour {
}
