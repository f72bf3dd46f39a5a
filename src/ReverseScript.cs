/*
 * Runs one card of a pair-matching game. A click sets r, and Update then turns the card 2 degrees
 * a frame about y until the angle passes 180. It then records the child CartTypeA object in
 * TableScript's shared static slots a and b. When both slots hold different cards, their sprites
 * are compared: a match disables both colliders and starts both fades, while a mismatch sets f so
 * both cards turn on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ReverseScript : MonoBehaviour
{

    /// <summary>
    /// Set by a click; Update clears it once the turn passes 180 degrees.
    /// </summary>
    public bool r = false;
    /// <summary>
    /// Set on a mismatch; the card keeps turning until its y angle wraps back below 2.
    /// </summary>
    public bool f = false;
    public bool fade = false;

    public void OnMouseDown()
    {
        r = true;
    }
    // Use this for initialization
    void Start()
    {

        List<Sprite> s = new List<Sprite>();
        s.Add(Resources.Load<Sprite>("Sprites/Trailer/wakeupscene/research/CartTypeA"));
        s.Add(Resources.Load<Sprite>("Sprites/Trailer/wakeupscene/research/CartTypeB"));
        // The integer Random.Range excludes its upper bound, so the index is 0 or 1.
        transform.Find("CartTypeA").GetComponent<SpriteRenderer>().sprite = s[UnityEngine.Random.Range(0, s.Count)];
    }

    // Update is called once per frame

    void Update()
    {
        // Fading returns early, so a faded card never turns. Alpha drops 0.01 a frame, so it
        // reaches zero after 100 frames.
        if (fade)
        {
            Color c = transform.Find("CartTypeA").GetComponent<SpriteRenderer>().color;
            c.a -= 0.01f;
            transform.Find("CartTypeA").GetComponent<SpriteRenderer>().color = c;
            GetComponent<SpriteRenderer>().color = c;
            return;
        }
        else if (r)
        {
            transform.Rotate(0, 2, 0);
            if (Mathf.Abs(transform.eulerAngles.y) > 180)
            {
                Debug.Log("aa");
                r = false;
                // The first card turned fills slot a and another card fills b; the same card
                // turned again fills neither. The comparison runs only once both are set.
                if (TableScript.a == null)
                {
                    TableScript.a = transform.Find("CartTypeA").gameObject;
                }
                else if (TableScript.a != transform.Find("CartTypeA").gameObject)
                {
                    TableScript.b = transform.Find("CartTypeA").gameObject;
                }


                if (TableScript.a != null && TableScript.b != null)
                {
                    if (TableScript.a.GetComponent<SpriteRenderer>().sprite == TableScript.b.GetComponent<SpriteRenderer>().sprite)
                    {
                        Debug.Log("Match!");
                        TableScript.a.GetComponentInParent<BoxCollider>().enabled = false;
                        TableScript.b.GetComponentInParent<BoxCollider>().enabled = false;
                        TableScript.a.GetComponentInParent<ReverseScript>().fade = true;
                        TableScript.b.GetComponentInParent<ReverseScript>().fade = true;
                        TableScript.a = null;
                        TableScript.b = null;
                    }
                    else
                    {
                        TableScript.a.GetComponentInParent<ReverseScript>().f = true;
                        TableScript.b.GetComponentInParent<ReverseScript>().f = true;
                        TableScript.a = null;
                        TableScript.b = null;
                    }
                }



            }
        }
        if (f)
        {
            transform.Rotate(0, 2, 0);
            // After the first turn, y sits just past 180. Turning on wraps it from near 360 to 0,
            // so an angle under 2 means the card has turned all the way round.
            if (Mathf.Abs(transform.eulerAngles.y) < 2)
            {
                f = false;
            }
        }

    }
}
