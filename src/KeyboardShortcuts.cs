/*
 * Unity component holding an Inspector-assigned Transform; its per-frame Update runs nothing.
 */
using UnityEngine;

public class KeyboardShortcuts : MonoBehaviour {
    public Transform fotParent;

    void Update() {
    }
}
