/*
 * Draws the player's health and sanity as rows of cell sprites in the lower-left corner of the
 * canvas. Each frame it reads hp and sp from the player. When a value differs from the last
 * frame's, it destroys that row's cells and creates one cell per point.
 */
using UnityEngine;

public class StatusBar : MonoBehaviour {
    GameObject health;
    GameObject sanity;
    float lastHP;
    float lastSP;
    float hp;
    float sp;
    private Sprite hpSprite;
    private Sprite spSprite;
    float canvasScaleFactor;

	void Start () {
        health = transform.Find("HealthBar").gameObject;
        sanity = transform.Find("SanityBar").gameObject;

        hpSprite = Resources.Load<Sprite>("Sprites/UI/Status/HPCell");
        spSprite = Resources.Load<Sprite>("Sprites/UI/Status/SPCell");

        canvasScaleFactor = GameObject.Find("Canvas").GetComponent<Canvas>().scaleFactor;
        float x, y;

        // Position is in canvas units with the origin at the screen centre. Half the screen size
        // divided by the scale factor reaches the edge, and a third of the sprite's size moves the
        // bar back inward; at 1920 wide, scale 1 and a 300-wide sprite, x is -960 + 100 = -860.
        x = -Screen.width / (2 * canvasScaleFactor) + GetComponent<SpriteRenderer>().sprite.bounds.size.x / 3;
        y = -Screen.height / (2 * canvasScaleFactor) + GetComponent<SpriteRenderer>().sprite.bounds.size.y / 3;

        transform.localPosition = new Vector3(x, y, 0);

        GetComponent<SpriteRenderer>().sortingOrder = DisplayLayers.interfaceLayer + 90;
    }

	void Update () {


        hp = MainLoop.a.hp;
        sp = MainLoop.a.sp;

        // lastHP and lastSP start at 0, so a player with nonzero values gets both rows drawn on
        // the first frame.
        if (lastHP != hp) {
            updateHPBar();
        }
        if (lastSP != sp) {
            updateSPBar();
        }

        lastHP = hp;
        lastSP = sp;
	}

    public void updateSPBar() {

        foreach (Transform child in sanity.transform) {
            GameObject.Destroy(child.gameObject);
        }

        // Because the loop uses i < sp, a cell is drawn for each whole point plus one for any
        // fraction, so sp 2.5 gives 3 cells. Spacing uses hpSprite's width for both rows; with a
        // width of 20, cells sit at x -115, -102, -89.
        for (int i = 0; i < sp; i++) {
            GameObject h = createSPoint();
            h.transform.localPosition += new Vector3(-115 + (hpSprite.bounds.size.x / 2 + 3) * i, 25, 0);
        }
    }

    public void updateHPBar() {

        foreach (Transform child in health.transform) {
            GameObject.Destroy(child.gameObject);
        }

        for (int i = 0; i < hp; i++) {
            GameObject h = createHPoint();
            // Health cells sit 25 units below the bar's centre, and sanity cells 25 units above
            // it.
            h.transform.localPosition += new Vector3(-115 + (hpSprite.bounds.size.x / 2 + 3) * i, -25, 0);
        }
    }

    GameObject createSPoint() {
        GameObject p = new GameObject();
        p.AddComponent<SpriteRenderer>().sprite = spSprite;
        p.GetComponent<SpriteRenderer>().sortingOrder = DisplayLayers.interfaceLayer + 91;
        // Colour channels are written as 0–255 values divided by 255 to fit Color's 0–1 range.
        p.GetComponent<SpriteRenderer>().color = new Color((float)187 / 255, (float)55 / 255, (float)216 / 255);
        p.transform.SetParent(sanity.transform);
        UnityHelper.zeroTransform(p.transform);
        return p;
    }

    GameObject createHPoint() {
        GameObject p = new GameObject();
        p.AddComponent<SpriteRenderer>().sprite = hpSprite;
        p.GetComponent<SpriteRenderer>().sortingOrder = DisplayLayers.interfaceLayer + 91;
        p.GetComponent<SpriteRenderer>().color = new Color((float)197 / 255, (float)106 / 255, (float)106 / 255);
        p.transform.SetParent(health.transform);
        UnityHelper.zeroTransform(p.transform);
        return p;
    }
}
