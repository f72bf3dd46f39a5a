/*
 * Keeps a short rolling log of messages. showMessage appends a line, and a per-frame timer removes
 * the oldest line after lineTime seconds with no new message.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBar : MonoBehaviour {
    public Text primaryText;
    public SpriteRenderer bg;
    public float lineCounter;
    public string msgToDisplay = string.Empty;
    public string displayedMsg = string.Empty;
    public float lineTime = 5;
    // Use this for initialization
    public void Start() {
        bg = transform.Find("MessageBackground").GetComponent<SpriteRenderer>();
        primaryText = transform.Find("PrimaryText").GetComponent<Text>();
        positionBackground();
    }
    public void eraseLine() {
        // Removes everything up to and including the first line break, and text with no break is
        // cleared entirely.
        if (primaryText.text.IndexOf('\n') != -1) {
            primaryText.text = primaryText.text.Substring(primaryText.text.IndexOf('\n') + 1);
        } else {
            primaryText.text = string.Empty;
        }
        
    }
    public void showMessage(string m) {
        // Line breaks are counted before the append. From "\nm1\nm2\nm3" (three breaks), adding m4
        // erases only the empty first line, so four messages show; each later add drops the oldest
        // message.
        int lines = primaryText.text.Split('\n').Length - 1;

        primaryText.text += "\n" + m;
        if (lines > 2) {
            eraseLine();
        }
        lineCounter = 0;
    }
    public void positionBackground() {
    }
    public void countToEraseLines() {
        // The timer only runs while text is showing and restarts after each erase, so lines vanish
        // one per lineTime seconds.
        if (primaryText.text != string.Empty) {
            if (lineCounter > lineTime) {
                eraseLine();
                lineCounter = 0;
            } else {
                lineCounter += Time.deltaTime;
            }
        }
    }
    // Update is called once per frame
    public void Update() {
        countToEraseLines();
    }
}
