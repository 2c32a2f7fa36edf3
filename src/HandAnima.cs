/*
 * Loops a pulse on its GameObject while enabled: it scales up to 1.11 over 0.3 s, back to 1 over
 * 0.1 s, waits 0.5 s, then repeats. Enabling or disabling cancels any running chain.
 */
using UnityEngine;

public class HandAnima : MonoBehaviour
{
    void OnEnable()
    {
        LeanTween.cancel(gameObject);
        ShowAnima();
    }

    private void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }

    public void ShowAnima()
    {
        LeanTween.scale(gameObject, Vector3.one * 1.11f, 0.3f).setOnComplete(() => {
            LeanTween.scale(gameObject, Vector3.one, 0.1f).setOnComplete(() => {
                LeanTween.delayedCall(gameObject, 0.5f, () => {
                    ShowAnima();
                });
            });
        });
    }
}
