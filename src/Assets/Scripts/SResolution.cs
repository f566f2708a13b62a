/*
 * Keeps the screen resolution in static state, lets a menu cycle through full-screen and windowed
 * sizes, and can ask the user to confirm a change before a timer reverts it. On the first
 * instance, Start builds the five windowed sizes and reapplies any resolution saved in
 * PlayerPrefs. It then points each highlight index at the entry matching the current screen size.
 * SetResolution records the previous screen state and, for a positive resetTime, starts a
 * countdown that Update decrements. AcceptResolutionChange saves the new size, while
 * CancelResolutionChange or an expired countdown restores the recorded one.
 */
using UnityEngine;

public class SResolution : MonoBehaviour
{
    // The length of time to display the dialog to the user.
    public static float screenResetTime = 0f;
    /// <summary>
    /// True while a change awaits confirmation; only SetResolution with a positive resetTime sets
    /// it, and Accept or Cancel clears it.
    /// </summary>
    public static bool resetCountdown = false;

    /// <summary>
    /// First SResolution to run Start; later instances destroy their GameObject, and only this one
    /// runs the countdown in Update.
    /// </summary>
    public static SResolution instance;

    /// <summary>
    /// Null until Start calls SetWindowedResolutions, so the windowed helpers need Start to have
    /// run first.
    /// </summary>
    private static Resolution[] windowedResolutions;

    /// <summary>
    /// Screen state captured just before each SetResolution or SetResolutionImmediate call,
    /// restored by RevertResolution.
    /// </summary>
    private static int revertResolutionWidth = 800;
    private static int revertResolutionHeight = 600;
    private static bool revertResolutionFullscreen = false;


    /// <summary>
    /// Highlight positions into Screen.resolutions and windowedResolutions, kept in range by the
    /// Toggle methods.
    /// </summary>
    private static int highlightedFullIndex = 0;
    private static int highlightedWindowIndex = 0;

    /// <summary>
    /// Fixed list in menu order; the last entry, 1280x720, becomes the highlight when the screen
    /// size matches none.
    /// </summary>
    private static void SetWindowedResolutions(){
		windowedResolutions = new Resolution[5];
		windowedResolutions [0] = new Resolution();
		windowedResolutions [0].width = 512;
		windowedResolutions [0].height = 256;
		windowedResolutions [1] = new Resolution();
		windowedResolutions [1].width = 640;
		windowedResolutions [1].height = 480;
		windowedResolutions [2] = new Resolution();
		windowedResolutions [2].width = 800;
		windowedResolutions [2].height = 600;
		windowedResolutions [3] = new Resolution();
		windowedResolutions [3].width = 1024;
		windowedResolutions [3].height = 768;
		windowedResolutions [4] = new Resolution();
		windowedResolutions [4].width = 1280;
		windowedResolutions [4].height = 720;
}

	/// <summary>
	/// Formats the highlighted entry as "width x height", for example "1024 x 768".
	/// </summary>
	public static string HighlightedFull(){
		return(Screen.resolutions[highlightedFullIndex].width.ToString () + " x " + Screen.resolutions[highlightedFullIndex].height.ToString ());
	}

	public static string HighlightedWindow(){
		return(windowedResolutions[highlightedWindowIndex].width.ToString () + " x " + windowedResolutions[highlightedWindowIndex].height.ToString ());
	}

	/// <summary>
	/// Left steps down, otherwise up, wrapping at both ends: with 4 entries, index 3 stepping right
	/// becomes 4 and resets to 0, and index 0 stepping left becomes -1 and resets to 3.
	/// </summary>
	public static void ToggleFull(bool left){
		if (left) {
			highlightedFullIndex--;
		}
		if (!left) {
			highlightedFullIndex++;
		}
		if (highlightedFullIndex < 0) {
			highlightedFullIndex = Screen.resolutions.Length - 1;
		}
		if (highlightedFullIndex >= Screen.resolutions.Length) {
			highlightedFullIndex = 0;
		}
}

	/// <summary>
	/// Same wrapping as ToggleFull over the five windowed sizes: index 4 stepping right returns to
	/// 0.
	/// </summary>
	public static void ToggleWindow(bool left){
		if (left) {
			highlightedWindowIndex--;
		}
		if (!left) {
			highlightedWindowIndex++;
		}
		if (highlightedWindowIndex < 0) {
			highlightedWindowIndex = windowedResolutions.Length - 1;
		}
		if (highlightedWindowIndex >= windowedResolutions.Length) {
			highlightedWindowIndex = 0;
		}
}

	/// <summary>
	/// The 15 seconds start a confirmation countdown, so the choice is only saved once accepted.
	/// </summary>
	public static void SetHighlightedFull(){
		SetResolution(Screen.resolutions[highlightedFullIndex].width, Screen.resolutions[highlightedFullIndex].height, true, 15);
	}

	public static void SetHighlightedWindow(){
		SetResolution(windowedResolutions[highlightedWindowIndex].width, windowedResolutions[highlightedWindowIndex].height, false, 15);
	}

    public static Resolution[] GetResolutions()
    {
		return Screen.resolutions;
	}

	public static Resolution[] GetWindowedResolutions(){
		return windowedResolutions;
	}


    /// <summary>
    /// Applies and saves at once with no countdown; Start uses this to restore the saved
    /// resolution.
    /// </summary>
    public static void SetResolutionImmediate(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
    {
        // Set our variables
        screenResetTime = -1;
        // Remember the old screen resolution to restore back to in case the user does not approve the new resolution
        revertResolutionWidth = Screen.width;
        revertResolutionHeight = Screen.height;
        revertResolutionFullscreen = Screen.fullScreen;
        // Change the screen resolution
        Screen.SetResolution(width, height, fullscreen, preferredRefreshRate);
        // Save resolution in case player exits app without manually accepting
        PlayerPrefs.SetInt("_SResolution_width", width );
        PlayerPrefs.SetInt("_SResolution_height", height );
        PlayerPrefs.SetInt("_SResolution_fullscreen", fullscreen ? 1 : 0 );
    }

    /// <summary>
    /// A positive resetTime starts the countdown and defers saving until acceptance, while zero or
    /// below saves the requested values immediately.
    /// </summary>
    public static void SetResolution(int width, int height, bool fullscreen, float resetTime, int preferredRefreshRate = 0)
    {
        // Set our variables
        screenResetTime = resetTime;

        // Remember the old screen resolution to restore back to in case the user does not approve the new resolution
        revertResolutionWidth = Screen.width;
        revertResolutionHeight = Screen.height;
        revertResolutionFullscreen = Screen.fullScreen;
        // Change the screen resolution
        Screen.SetResolution(width, height, fullscreen, preferredRefreshRate);
        
        if (screenResetTime > 0)
        {
            resetCountdown = true;
        }

        // Save resolution right away when no confirmation is required
        if (screenResetTime <= 0)
        {
            PlayerPrefs.SetInt("_SResolution_width", width );
            PlayerPrefs.SetInt("_SResolution_height", height );
            PlayerPrefs.SetInt("_SResolution_fullscreen", fullscreen ? 1 : 0 );
        }

        
    }

    /// <summary>
    /// Has no effect unless a countdown is pending; it saves Screen's values as read at this
    /// moment.
    /// </summary>
    public static void AcceptResolutionChange()
    {
        if (resetCountdown)
        {
            // Reset our variables (stops the countdown)
            screenResetTime = 0;
            resetCountdown = false;
            SaveCurrentResolution();
        }
    }

    /// <summary>
    /// Same guard as accepting; restores the recorded previous state instead of saving.
    /// </summary>
    public static void CancelResolutionChange()
    {
        if (resetCountdown)
        {
            // Reset our variables (stops the countdown)
            screenResetTime = 0;
            resetCountdown = false;
            RevertResolution();
        }
    }

    static void RevertResolution()
    {
        Screen.SetResolution(revertResolutionWidth, revertResolutionHeight, revertResolutionFullscreen);
    }

    void Start()
    {
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;

		SetWindowedResolutions ();

		bool hasSavedResolution = true;

		// The -1234 default only comes back when no width was ever saved.
		if(PlayerPrefs.GetInt("_SResolution_width", -1234) == -1234){
			hasSavedResolution = false;
		}

		if(hasSavedResolution){
			int width = PlayerPrefs.GetInt("_SResolution_width", 800);
			int height = PlayerPrefs.GetInt("_SResolution_height", 600);
			bool fullscreen = (PlayerPrefs.GetInt("_SResolution_fullscreen", 0) == 1);

			SetResolutionImmediate(width, height, fullscreen);
		}


		// Defaults to the last entries; each loop below then overwrites the default with the last
		// entry matching the current screen size.
		highlightedWindowIndex = windowedResolutions.Length - 1;
		highlightedFullIndex = Screen.resolutions.Length - 1;

		for (int i = 0; i < windowedResolutions.Length; i++) {
			if (windowedResolutions [i].width == Screen.width && windowedResolutions [i].height == Screen.height) {
				highlightedWindowIndex = i;
			}
		}

		for (int i = 0; i < Screen.resolutions.Length; i++) {
			if (Screen.resolutions [i].width == Screen.width && Screen.resolutions [i].height == Screen.height) {
				highlightedFullIndex = i;
			}
		}
    }


    /// <summary>
    /// Stores fullscreen as 1 or 0 under the same keys Start reads.
    /// </summary>
    static void SaveCurrentResolution()
    {
		PlayerPrefs.SetInt("_SResolution_width", Screen.width );
		PlayerPrefs.SetInt("_SResolution_height", Screen.height );
        if (Screen.fullScreen)
            PlayerPrefs.SetInt("_SResolution_fullscreen", 1 );
        if (!Screen.fullScreen)
            PlayerPrefs.SetInt("_SResolution_fullscreen", 0 );
    }

    void OnApplicationQuit()
    {
        SaveCurrentResolution();
    }

    /// <summary>
    /// Subtracts frame time only on the kept instance, so duplicates cannot speed up the countdown.
    /// </summary>
    void Update()
    {
        // In case the user doesn't click a button, don't leave them stuck with no UI for too long
        if (resetCountdown && instance == this)
        {
            screenResetTime -= Time.deltaTime;
            // Cancel the operation & revert to old resolution if the user does not accept before the countdown ends
            if (screenResetTime <= 0)
            {
                CancelResolutionChange();
            }
        }
    }
}
