/*
 * Draws an immediate-mode GUI for SResolution: it shows the current size and lists every
 * full-screen and windowed resolution, each with a button that applies it under a 15 second
 * confirmation. While that countdown runs, the lists are replaced by the remaining seconds and
 * Accept and Cancel buttons.
 */
using UnityEngine;


public class SResolutionExample : MonoBehaviour
{

    void OnGUI()
    {
        GUILayout.Label("Current resolution is " + Screen.width + " x " + Screen.height);

        // resetCountdown chooses between the two views, so the lists are hidden until the pending
        // change is accepted or cancelled.
        if (!SResolution.resetCountdown)
        {
            GUILayout.Label("\n\nFull-screen resolutions:");
            foreach (Resolution res in SResolution.GetResolutions())
            {
                GUILayout.BeginHorizontal();
                {
                    if (GUILayout.Button("Select Resolution"))
                    {
                        SResolution.SetResolution(res.width, res.height, true, 15);
                    }
                    GUILayout.Label(res.width + " x " + res.height);
                }
                GUILayout.EndHorizontal();
            }

            GUILayout.Label("\nWindowed resolutions:");
            foreach (Resolution res in SResolution.GetWindowedResolutions())
            {
                GUILayout.BeginHorizontal();
                {
                    if (GUILayout.Button("Select Resolution"))
                    {
                        SResolution.SetResolution(res.width, res.height, false, 15);
                    }
                    GUILayout.Label(res.width + " x " + res.height);
                }
                GUILayout.EndHorizontal();
            }
        }
        else
        {
            GUILayout.Label("Is this resolution OK?");
            // Rounds up, so 14.2 seconds left displays as 15.
            GUILayout.Label(Mathf.CeilToInt(SResolution.screenResetTime) + " seconds until resolution reverts to old setting.");
            if (GUILayout.Button("Accept"))
            {
                SResolution.AcceptResolutionChange();
            }
            if (GUILayout.Button("Cancel"))
            {
                SResolution.CancelResolutionChange();
            }
        }
    }
}
