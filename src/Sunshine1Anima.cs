/*
 * Loops a scale tween to 1.06 over 0.25 s, repeating without end; cancelling first keeps repeated
 * calls from stacking.
 */
using UnityEngine;

public class Sunshine1Anima : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        PlayAnima();
    }

    public void PlayAnima()
    {
        LeanTween.cancel(this.gameObject);
        LeanTween.scale(this.gameObject, Vector3.one * 1.06f, 0.25f).setRepeat(-1);
    }
}
