/*
 * Shows or hides the listed debug objects when F1 is pressed; they all start hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideDebugButtons : MonoBehaviour {
    bool showobjects;
    public List<GameObject> debugOptions = new List<GameObject>();

    void Start() {
        ShowObjects(false);
    }
    
    void Update() {
        if (Input.GetKeyDown("f1")) {
            print("asd");
            ShowObjects(!showobjects);
        }
    }

    void ShowObjects(bool v) {
        showobjects = v;
        foreach (var go in debugOptions) {
            go.SetActive(showobjects);
        }
    }
}
