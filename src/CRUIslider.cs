/*
 * Keeps a child tk2d text mesh showing its label behind one of two color prefixes, chosen by
 * selection. Update puts the chosen string back whenever anything else overwrites the mesh text.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;


public class CRUIslider : MonoBehaviour {

    tk2dTextMesh tm;
    [SerializeField]
    public float value = 0f;
    [SerializeField]
    public string text;
    string _text;
    bool selected = false;
    Regex cleaner;
    // Use this for initialization
    void Start () {
        tm = GetComponentInChildren<tk2dTextMesh>();
        // Matches a leading "^c" plus four lowercase hex digits, so a label that already starts
        // with such a code keeps only the prefix added here.
        cleaner = new Regex("^\\^c[0-9a-f]{4}");
        text = cleaner.Replace(tm.text, "");
        _text = "^c888f" + text;
        tm.text = _text;
    }
	
	// Update is called once per frame
	void Update () {
        // Without this check, any other script or tween that writes tm.text would win until the
        // next selection change.
        if(tm.text != _text)
        {
            tm.text = _text;
        }
    }

    public void OnDeselect()
    {
        selected = false;
        // Edits to the public text field appear only at the next OnSelect or OnDeselect, because
        // Update re-applies _text, not text.
        _text = "^c888f" + text;
        tm.text = _text;
       
    }
    public void OnSelect()
    {
        selected = true;
        _text = "^cffff" + text;
        tm.text = _text; 
    }
}
