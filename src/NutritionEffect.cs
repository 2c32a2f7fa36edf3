/*
 * Plays a watering animation that visits each apple in a list in order, then fades out and
 * destroys its own GameObject before calling onComplete. MoveNext chains LeanTween moves and
 * delays on this GameObject and, at each apple, switches the Animator state to a pour state and
 * then to back. The index field carries the position in the list between the chained calls. All
 * durations scale by timeRate, which is 0.6.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NutritionEffect : MonoBehaviour
{
    private Animator animator;
    public State STATE;

    private float timeRate = 0.6f;

    public enum State
    {
        idle, pour1, pour2, back
    }

    void Start()
    {
        animator = transform.GetComponent<Animator>();
    }

    public void SetState(State s, float timeRate)
    {
        STATE = s;
        // The enum is passed as an integer (idle 0, pour1 1, pour2 2, back 3); speed becomes 1.6
        // when timeRate is 0.6.
        animator.SetInteger("state", (int)STATE);
        animator.speed = 1 + timeRate;
    }

    private int index;

    /// <summary>
    /// The list must not be empty, because MoveNext reads appleList[0] before it checks the count.
    /// </summary>
    public void PlayEffect(List<Apple> appleList, Action onComplete)
    {
        index = 0;
        MoveNext(appleList, onComplete);
    }

    public void MoveNext(List<Apple> appleList, Action onComplete)
    {
        // The target is 60 units right and 110 units up in the apple's local space, converted to
        // world space.
        var p = appleList[index].transform.TransformPoint(Vector3.right * 60f + Vector3.up * 110f);
        // Per apple with timeRate 0.6: travel takes 0.6 s to the first apple and 0.12 s to later
        // ones, then 0.15 s down 25 units, a 0.15 s pause, the back state, a 0.12 s pause and 0.15
        // s up 25 units. The final fade takes 0.3 s.
        LeanTween.move(gameObject, p, index == 0 ? 1f * timeRate : 0.2f * timeRate).setOnComplete(
            () =>
            {
                SetState(index == 0 ? State.pour1 : State.pour2, timeRate);
                LeanTween.moveLocalY(this.gameObject, this.gameObject.transform.localPosition.y - 25f,
                    0.25f * timeRate).setOnComplete(() =>
                {
                    LeanTween.delayedCall(this.gameObject, 0.25f * timeRate, () =>
                    {
                        SetState(State.back, timeRate);
                        LeanTween.delayedCall(this.gameObject, 0.2f * timeRate, () =>
                        {
                            LeanTween.moveLocalY(this.gameObject, this.gameObject.transform.localPosition.y + 25f,
                                0.25f * timeRate).setOnComplete(() =>
                            {
                                index++;
                                if (index < appleList.Count)
                                {
                                    MoveNext(appleList, onComplete);
                                }
                                else
                                {
                                    EffectsManager.FadeOut(gameObject, 0.5f * timeRate, () =>
                                    {
                                        Destroy(gameObject);
                                        onComplete?.Invoke();
                                    }, 0f);
                                }
                            });
                        });
                    });
                });
            }).setEaseInOutSine();
    }
}
