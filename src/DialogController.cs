/*
 * Shows and hides its own game object while keeping the player's dialog-visible flag in step, and
 * closes on Escape when isCloseOnEsc is set.
 */
using UnityEngine;
using DG.Tweening;


public class DialogController : MonoBehaviour {
    public bool isCloseOnEsc = true;

    public virtual void Show() {
        PlayerController.p.IsDialogVisible = true;
        gameObject.SetActive(true);
    }

    public virtual void Hide() {
        PlayerController.p.IsDialogVisible = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks only this object's own active flag, not whether its parents are active.
    /// </summary>
    public bool IsVisible() {
        return gameObject.activeSelf;
    }

    public virtual void Update () {
        if(isCloseOnEsc && Input.GetKeyDown(KeyCode.Escape)) {
            Hide();
        }
    }
}
