/*
 * One second after start, plays a looping DOTween sequence on cube: a relative 6-unit X move, a
 * rotation out and back over the same span, and a yellow tint in the second half.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform cube;
    public float duration = 4f;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);

        Sequence s = DOTween.Sequence();
        s.Append(
            cube.DOMoveX(6f, duration)
                .SetRelative()
                .SetEase(Ease.InOutQuad)
        );
        // Inserting at 0 runs in parallel with the appended move. Two yoyo loops of duration/2
        // fill the whole span; with 4 s that is 2 s out and 2 s back.
        s.Insert(0f,
            cube.DORotate(new Vector3(0f, 45f, 0f), duration / 2)
                .SetEase(Ease.InQuad)
                .SetLoops(2, LoopType.Yoyo)
        );
        s.Insert(duration / 2,
            cube.GetComponent<Renderer>().material.DOColor(Color.yellow, duration / 2)
        );
        // A value of -1 loops forever, and each yoyo pass plays the whole sequence in reverse.
        s.SetLoops(-1, LoopType.Yoyo);
    }
}
