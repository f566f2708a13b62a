using UnityEngine;
using UnityEngine.UI;

public class UnRibbon : MonoBehaviour {

}
