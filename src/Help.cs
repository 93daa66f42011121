/*
 * Moves a single on-screen pointer hint using DOTween and an Animator. Tap and Drag each first
 * kill every DOTween tween, then place the pointer and fire the matching trigger. Drag also loops
 * a half-second pause followed by a one-second move to the target. Hide turns the pointer off, and
 * a coroutine turns it back on after the given delay.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Help : MonoBehaviour {

    public static Help Instance {
        get;
        private set;
    }

    public Transform pointer;
    public Animator pointerAnimator;

    public enum Action {
        Tap,
        Drag
    }

    void Awake() {
        if (Instance == null) {
            Instance = this;
        }
    }

    private IEnumerator HideCoroutine(float seconds) {
        yield return new WaitForSeconds(seconds);
        pointer.gameObject.SetActive(true);
        yield return true;
    }

    private void SetPosition(Vector2 position) {
        pointer.localPosition = position;
    }

    private void SetAction(Action action) {
        switch (action) {
            case Action.Tap:
                pointerAnimator.SetTrigger("Tap");
                break;
            case Action.Drag:
                pointerAnimator.SetTrigger("Drag");
                break;
        }
    }

    public void Hide(float seconds) {
        pointer.gameObject.SetActive(false);
        StartCoroutine(HideCoroutine(seconds));
    }

    public void Tap(Vector2 position) {
        // Clearing is global: it stops the endless loop from an earlier Drag call, but also any
        // other DOTween tween in the scene.
        DG.Tweening.DOTween.Clear(true);
        SetPosition(position);
        SetAction(Action.Tap);
    }

    public void Drag(Vector2 fromPosition, Vector2 toPosition) {
        DG.Tweening.DOTween.Clear(true);

        SetAction(Action.Drag);
        SetPosition(fromPosition);

        DG.Tweening.Sequence dragSequence = DG.Tweening.DOTween.Sequence();
        dragSequence.AppendInterval(0.5f);
        dragSequence.Append(pointer.DOLocalMove(toPosition, 1f));
        // A loop count of -1 repeats forever, with the pointer returning to the start each time,
        // until a later Tap or Drag clears DOTween.
        dragSequence.SetLoops(-1);
    }

}
