/*
 * Declares an empty MonoBehaviour with no fields or methods, so adding it does nothing.
 */
using UnityEngine;

public class UnRibbon : MonoBehaviour {

}
