/*
 * Base behaviour for world objects that can be researched and that track which map area they stand
 * in. Holding the right mouse button over an unresearched, in-range entity with nothing in hand
 * builds up time until researchTime is passed, and then its form id is added to the player's
 * researched set. After each move, the entity looks up its area again and moves its form from the
 * old area's list to the new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity : MonoBehaviour{
    public Form linkedForm;
    
    public Area activeArea;
    public bool beingResearched;
    public bool researchable;
    public bool researched;
    public float researchCounter;
    public float researchTime = 1f;
    

    public virtual void OnMouseExit() {
        MainLoop.mouseHoverOnResearch = false;
        MainLoop.changeCursorToDefault();
        beingResearched = false;
    }

    public virtual void OnMouseEnter() {
        if (researchable && !MainLoop.a.researchedItems.Contains(linkedForm.formId) && MainLoop.a.inRange(gameObject)) {
            MainLoop.mouseHoverOnResearch = true;
            MainLoop.changeCursorToResearch();
        }
    }

    public virtual void OnMouseOver() {
        if (Input.GetMouseButton(1)) {
            if (researchable && !MainLoop.a.researchedItems.Contains(linkedForm.formId)) {
                if (MainLoop.a.inRange(gameObject)) {
                    Item itemInCursor = MainLoop.a.activeItem;
                    if (itemInCursor == null) {
                        beingResearched = true;
                        // The check runs before the increment, so research fires roughly one frame
                        // after the counter passes researchTime. Once the id is added, the
                        // Contains checks block further research for that form.
                        if (researchCounter > researchTime) {
                            researchEntity();
                        }
                        researchCounter += Time.deltaTime;
                    }
                }
            }
        }
    }

    public virtual void OnMouseUp() {
        if (beingResearched && !MainLoop.a.researchedItems.Contains(linkedForm.formId)) {
            // Progress is cleared on mouse up only if research had started and the form is still
            // unresearched, so held time is not kept between presses.
            researchCounter = 0;
        }
    }

    public virtual void OnMouseDown() {
        
    }

    public virtual void researchEntity() {
        MainLoop.a.researchedItems.Add(linkedForm.formId);
    }

	public virtual void Start () {
        if (linkedForm == null) {
            linkForm();
        }
        if (activeArea == null) {
            linkArea();
        }
    }

    public virtual void Update () {
        changeArea();
        if (activeArea == null) {
            Debug.Log("Critical");
        }
    }

    public virtual void linkArea() {
        activeArea = getArea();
    }

    public virtual void linkForm() {

    }

    public Area getArea() {
        // The area is looked up by the key MapCoord builds from the current world position, giving
        // null when no area exists for that key.
        MapCoord m = new MapCoord(transform.position);
        if (MainLoop.m.areas.ContainsKey(m.generateKey())) {
            return MainLoop.m.areas[m.generateKey()];
        } else {
            return null;
        }
    }

    public virtual void getForm() {
    }

    public virtual void changeArea() {
        if (transform.hasChanged) {
            Area oldArea = activeArea;
            Area newArea = getArea();
            if (newArea != null) {
                activeArea = newArea;
            } else {
                // When the position maps to no known area, the entity keeps its old area and
                // hasChanged stays true, so the lookup is tried again next frame.
                return;
            }
            if (activeArea != oldArea) {
                if (oldArea != null) {
                    // The form is removed from the old area's list before it is added to the new
                    // one, and addFormToCategory lets subclasses also file it in a typed list.
                    oldArea.allForms.Remove(linkedForm);
                }
                activeArea.allForms.Add(linkedForm);
                addFormToCategory(linkedForm, activeArea);
            }
            transform.hasChanged = false;
        }
    }

    public virtual void addFormToCategory(Form linkedForm, Area activeArea) {
        
    }
}
