using UnityEngine;

public class FPSAnalyzer_NortaRio : MonoBehaviour {
    private float timeA;
    public int fps;
    public int lastFPS;
    public GUIStyle textStyle;
    // Use this for initialization
    private void Start () {
        this.timeA = Time.time;
        // Survives scene loads, so its windows are timed with Time.time, which does not restart at a load.
        Object.DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    private void Update () {
        if (Time.time - this.timeA <= 1f) {
            this.fps++;
        } else {
            // The +1 counts the frame that closes the window, so 59 counted frames report 60.
            this.lastFPS = this.fps + 1;
            this.timeA = Time.time;
            this.fps = 0;
        }
    }
    private void OnGUI () {
        GUI.Label(new Rect(450f, 5f, 30f, 30f), string.Empty + this.lastFPS, this.textStyle);
    }

}
