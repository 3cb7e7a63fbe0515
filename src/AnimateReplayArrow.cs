/*
 * Spins the first child arrow a full turn, then pulses it up to 1.2 scale and back, repeating
 * forever from Start. Reset picks that child automatically when the component is added in the
 * editor.
 */
using DG.Tweening;
using UnityEngine;

public class AnimateReplayArrow : MonoBehaviour {

    [SerializeField] private Transform arrowRT;
    
    private void Reset()
    {
        arrowRT = transform.GetChild(0);
    }

    private void Start()
    {
        RotateArrow();
    }

    private void RotateArrow()
    {
        Sequence sequence = DOTween.Sequence();

        // SetRelative adds 360 degrees to the current angle, and FastBeyond360 keeps the full turn
        // instead of collapsing it to no rotation.
        sequence.Append(arrowRT.transform.DOLocalRotate(new Vector3(0, 0, 360), 1, RotateMode.FastBeyond360).SetRelative());
        sequence.Append(arrowRT.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f));
        sequence.Append(arrowRT.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.2f));
        // A loop count of -1 repeats the 1.4 second sequence (1 + 0.2 + 0.2) without end.
        sequence.SetLoops(-1);
        sequence.Play();
    }
}
