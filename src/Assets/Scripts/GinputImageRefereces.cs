/*
 * Holds two set flags, pad names and a 32-slot texture array, with no code.
 */
using UnityEngine;

public class GinputImageRefereces : MonoBehaviour
{
    public bool defaultSet;
    public bool ouyaSet;
    public string[] padNames;
    // indexed by GamepadButton
    public Texture2D[] images = new Texture2D[32];
}
