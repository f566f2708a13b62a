/*
 * Shrinks every registered camera's viewport toward the screen centre by an offset stored under
 * "ScreenScale" and clears the border black with a background camera. AddCam records each camera's
 * original rect, and ScreenSizeChange clamps the offset to the range -0.5 to 0 before remapping
 * all recorded rects into the centred area.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ScreenScaler{

	static Rect screenRect = new Rect(0, 0, 1, 1);
	static float screenSizeDiff = 0;
	static List <Camera> cams = new List<Camera>();
	static List <Rect> rects = new List<Rect>();
	static Camera bgCam;

	public static void AddCam(Camera cam){
		// Each camera's depth goes up by one, and its rect is stored at the same index as the
		// camera.
		cam.depth++;
		cams.Add(cam);
		rects.Add(cam.rect);
		ScreenSizeChange(0);
	}


	public static void ScreenSizeChange(float sizeChange){

		screenSizeDiff = PlayerPrefs.GetFloat("ScreenScale", screenSizeDiff);

		screenSizeDiff += sizeChange;

		if(screenSizeDiff > 0){
			screenSizeDiff = 0;
		}

		if(screenSizeDiff < -0.5f){
			screenSizeDiff = -0.5f;
		}

		// An offset of -0.2 gives the rect (0.1, 0.1, 0.8, 0.8), so a full-screen camera covers
		// the middle 80%.
		screenRect = new Rect(-screenSizeDiff * 0.5f, -screenSizeDiff * 0.5f, 1 + screenSizeDiff, 1 + screenSizeDiff);


		if(bgCam == null){
			bgCam = (new GameObject()).AddComponent<Camera>();
			bgCam.gameObject.AddComponent<ScreenScalerBGCam>();
			bgCam.clearFlags = CameraClearFlags.SolidColor;
			bgCam.backgroundColor = Color.black;
			bgCam.depth = -1;
			bgCam.cullingMask = 0;
		}
		// Turns the black camera on for three frames to clear the uncovered border.
		bgCam.gameObject.GetComponent<ScreenScalerBGCam>().shutoffFrameCount = 3;
		UpdateCams();




		PlayerPrefs.SetFloat("ScreenScale", screenSizeDiff);
    }


	static void UpdateCams(){

		// Removes destroyed cameras with their rects and steps i back so the shifted entry is
		// still checked.
		for(int i=0;i<cams.Count;i++){
			if(cams[i] == null){
				cams.RemoveAt(i);
				rects.RemoveAt(i);
				i--;
			}
		}

		for(int i=0;i<cams.Count;i++){
			Rect rt = new Rect(
				rects[i].x * screenRect.width + screenRect.x,
				rects[i].y * screenRect.height + screenRect.y,
				rects[i].width * screenRect.width,
				rects[i].height* screenRect.height
			);
			cams[i].rect = rt;
		}
	}


}
