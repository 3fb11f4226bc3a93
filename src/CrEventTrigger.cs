/*
 * An EventTrigger that recolors a tk2d text mesh by prefixing its text with one of two color
 * codes. The mesh is looked up first on this object, then in its children. Selection and pointer
 * hover set the bright prefix, and hover also pauses a moveToPlace on the same object. A click is
 * routed to OnSubmit, so a mouse click runs the Submit entries as well as the PointerClick ones.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CrEventTrigger : EventTrigger
{
    tk2dTextMesh tm;
    string _text;
    moveToPlace mtp;
    // Use this for initialization
    private void Start()
    {
        mtp = GetComponent<moveToPlace>();
        tm = GetComponent<tk2dTextMesh>();
        if (tm == null)
        {
            tm = GetComponentInChildren<tk2dTextMesh>();
        }
        if (tm != null)
        {
            // The text is stored as found, so any color code it already carries stays after the
            // added prefix.
            _text = tm.text;
            tm.text = "^c888f" + _text;
        }

    }

    public override void OnDeselect(BaseEventData eventData)
    {
        if (tm != null)
        {
            tm.text = "^c888f" + _text;
        }
        // Each override calls base so entries configured on the trigger in the inspector still
        // fire.
        base.OnDeselect(eventData);
    }
    public override void OnSelect(BaseEventData eventData)
    {
        if (tm != null)
        {
            tm.text = "^cffff" + _text;
        }
        base.OnSelect(eventData);
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (tm != null)
        {
            tm.text = "^cffff" + _text;
        }
        if (mtp != null)
        {
            mtp.isPaused = true;
        }
        base.OnPointerEnter(eventData);
    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        if (tm != null)
        {
            tm.text = "^c888f" + _text;
        }
        if (mtp != null)
        {
            mtp.isPaused = false;
        }
        base.OnPointerExit(eventData);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // OnSubmit runs first, so Submit entries execute before PointerClick entries.
        OnSubmit(eventData);
        base.OnPointerClick(eventData);
        // The hover pause is cleared after a click as well as on pointer exit.
        if (mtp != null)
        {
            mtp.isPaused = false;
        }
    }
}
