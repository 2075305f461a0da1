/*
 * Runs timed tweens as coroutines on this component: alpha fades for tk2d sprites and text meshes,
 * and position moves for transforms. Each public method only starts a coroutine and returns at
 * once. The coroutine then updates the target roughly every 0.033 seconds, for length times 30
 * steps. The coroutines stop if this component's GameObject is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;

public class AnimationsLibrary : MonoBehaviour {

    #region SpiteT
    public void fadeOut(tk2dSprite sprite, float length, bool deactivate = false) {
        StartCoroutine(fadeout_c(sprite, length, deactivate));
    }

    IEnumerator fadeout_c(tk2dSprite _sprite, float _length, bool _deactivate) {
        // Only the alpha changes. The cached RGB is reapplied at each step, so the tint is kept.
        Color cachedColor = _sprite.color;
        // Steps come from the length: 0.5 gives 15 steps. 0.25 gives 7.5, so i runs from 1 to 8,
        // and the last t of 8/7.5 is clamped to 1 by Mathf.Lerp, ending at alpha 0. A length of 0
        // runs no steps.
        float fr = _length * 30;
        for (int i = 1; i < fr + 1; i++) {
            // Alpha falls linearly from the cached value, for example from 1 to 0 in steps of 1/15
            // for a length of 0.5.
            float a = Mathf.Lerp(cachedColor.a, 0, i / fr);
            _sprite.color = new Color(cachedColor.r, cachedColor.g, cachedColor.b, a);
            yield return new WaitForSeconds(0.033f);
        }
        // Deactivation happens only after the last step, so the object stays visible while it
        // fades.
        if (_deactivate) {
            _sprite.gameObject.SetActive(false);
        }
    }

    #endregion
    #region TextMesh
    public void fadeOut(tk2dTextMesh txtMesh, float length, bool deactivate = false) {

        StartCoroutine(fadeout_t_c(txtMesh, length, deactivate));
    }
    IEnumerator fadeout_t_c(tk2dTextMesh _txtMesh, float _length, bool _deactivate) {
        Color cachedColor = _txtMesh.color;
        float fr = _length * 30;
        for (int i = 1; i < fr + 1; i++) {
            float a = Mathf.Lerp(cachedColor.a, 0, i / fr);
            _txtMesh.color = new Color(cachedColor.r, cachedColor.g, cachedColor.b, a);
            yield return new WaitForSeconds(0.033f);
        }
        if (_deactivate) {
            _txtMesh.gameObject.SetActive(false);
        }
    }
    #endregion



    #region SpriteT
    public void fadeIn(tk2dSprite sprite, float length, bool fadeOut = false) {
        StartCoroutine(fadeIn_c(sprite, length, fadeOut));
    }

    IEnumerator fadeIn_c(tk2dSprite _sprite, float _length, bool _fadeOut) {
        Color cachedColor = _sprite.color;
        float fr = _length * 30;
        for (int i = 1; i < fr + 1; i++) {
            // Unlike the fade-out, this ramps from 0 to 1 whatever the starting alpha is, and it
            // does not activate the sprite's GameObject.
            float a = Mathf.Lerp(0, 1, i / fr);
            _sprite.color = new Color(cachedColor.r, cachedColor.g, cachedColor.b, a);
            yield return new WaitForSeconds(0.033f);
        }
        if (_fadeOut) {
            // The follow-up fade-out uses the same length and leaves the sprite active.
            fadeOut(_sprite, _length);
        }
    }

    #endregion

    #region TextMesh
    public void fadeIn(tk2dTextMesh txtMesh, float length) {
        // The object is activated first, so text that a fade-out has deactivated can fade back in.
        txtMesh.gameObject.SetActive(true);
        StartCoroutine(fadeIn_t_c(txtMesh, length));
    }

    IEnumerator fadeIn_t_c(tk2dTextMesh _txtMesh, float _length) {
        Color cachedColor = _txtMesh.color;
        float fr = _length * 30;
        for (int i = 1; i < fr + 1; i++) {
            float a = Mathf.Lerp(0, 1, i / fr);
            _txtMesh.color = new Color(cachedColor.r, cachedColor.g, cachedColor.b, a);
            yield return new WaitForSeconds(0.033f);
        }
        // Alpha is forced to 1 at the end, which also covers a length of 0, where the loop never
        // runs.
        _txtMesh.color = new Color(cachedColor.r, cachedColor.g, cachedColor.b, 1);

    }
    #endregion

    #region Transform
    public void move(Transform _transfrm, Vector3 _initPos, Vector3 _finPos, float _time, bool _local = false) {
        StartCoroutine(move_c(_transfrm, _initPos, _finPos, _time, _local));
    }

    IEnumerator move_c(Transform transfrm, Vector3 initPos, Vector3 finPos, float time, bool local) {
        float l = time * 30;
        for (int i = 1; i < l + 1; i++) {
            if (local) {
                // Each step sets the position outright, interpolating from initPos, so any other
                // movement of the transform during the tween is overwritten.
                transfrm.localPosition = Vector3.Lerp(initPos, finPos, (i / l) * 1);
                yield return new WaitForSeconds(0.03f);
            }
            else {
                transfrm.position = Vector3.Lerp(initPos, finPos, (i / l) * 1);
                yield return new WaitForSeconds(0.03f);
            }
        }
    }
    #endregion
}
