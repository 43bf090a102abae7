/*
 * Survives scene loads and, on any frame with Escape down, pressed or released, restores time
 * scale, then loads the previous scene when the current index is above 2; otherwise it sends the
 * Android activity to the background.
 */
using UnityEngine;

public class AndroidBackButton : ImmortalGameObject {
  void Update() {
    if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Escape) || Input.GetKey(KeyCode.Escape)) {
      Time.timeScale = 1;
      Debug.Log(Application.loadedLevel);
      if(2 < Application.loadedLevel) {
        AutoFade.LoadLevel(Application.loadedLevel - 1, 0.2f, 0.2f, Color.black);
      } else {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").
          GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call<bool>("moveTaskToBack", true);
      }
      return;
    }
  }
}
