using UnityEngine;

/// <summary>
/// Raises its SpriteRenderer's alpha from 0 to 1 over frames.
/// </summary>
public class FadeIn : MonoBehaviour {
    public float fadeSpeed = 0.02f;
    SpriteRenderer s;

    void Start() {
        s = GetComponent<SpriteRenderer>();
        Color c = s.color;
        c.a = 0;
        s.color = c;
    }

    void Update() {
        Color c = s.color;
        c.a = Mathf.Min(1, c.a + fadeSpeed);
        s.color = c;
    }
}
