/*
 * Measures the frame rate over windows of updateInterval seconds using real time, so timeScale has
 * no effect, and draws it with OnGUI. On Android it holds the current activity and disables itself
 * in Start, so Update and OnGUI run only after something enables it again. While the memory button
 * is toggled on, Update calls getMemory on the activity every updateMemoryInterval seconds.
 * ReceiveMemory puts the returned text on the button.
 */
using UnityEngine;

namespace com.game.utils
{
    public  class FPS : MonoBehaviour
    {
       
        private float time = 0.0f;
        private int frames = 0;
        public int num = 0;
        public static FPS instance;
        private float lastInterval;
        public float updateInterval = 0.5f;
        public float updateMemoryInterval = 5f;
        private float lastUpdateMemory;
        private float fpsnum = 0;
        public static string  memory = "query mem";
        private bool showMemory;

        AndroidJavaClass jc;
        AndroidJavaObject jo;

    	  void Start()  
        {  
            lastInterval = Time.realtimeSinceStartup;  
            frames = 0;  
            instance = this;
            num = 2;
            if (Application.platform == RuntimePlatform.Android) {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                enabled = false;
            }
        }  
  
        /*  
         * 显示FPS  
         */ 
        void OnGUI() {  
            GUI.backgroundColor = Color.white;
            GUI.contentColor = Color.white;
            GUI.Box(new Rect(5, 105, 100, 20), " FPS: " + fpsnum.ToString("f2"));
            if (jc != null) {
                if (GUI.Button(new Rect(5, 90, 100, 20), memory)) {
                    if (!showMemory) {
                        showMemory = true;
                    } else {
                        showMemory = false;
                        memory = "query mem";
                    }
                }
            }
        } 

        /// <summary>
        /// Replies that arrive after the toggle is turned off are ignored, so the label stays
        /// "query mem".
        /// </summary>
        public void ReceiveMemory(string str) {
            if (showMemory) {
                memory = "mem:"+str;
            }
        }
  
        void Update() {
            frames++;

            float timeNow = Time.realtimeSinceStartup;
            if (timeNow > lastInterval + updateInterval)
            {
                // Example: 30 frames over 0.5 seconds gives 60.
                fpsnum = frames / (timeNow - lastInterval);
                frames = 0;
                lastInterval = timeNow;
            }
            if (jc != null && showMemory && timeNow > lastUpdateMemory  + updateMemoryInterval) {
                jo.Call("getMemory");
                lastUpdateMemory = timeNow;
            }
        }
    }
}
