/*
 * Animates the turntable entry button. The child turntableIn spins a full turn every 2 seconds
 * until stopped, and the red dot pulses in pairs separated by 2-second pauses. Tweens are placed
 * on the turntable, its child and the red dot, so the Stop methods cancel them through those
 * objects.
 */
using UnityEngine;

public class TurntableButton : MonoBehaviour
{
    public GameObject radDot;
    public GameObject turntable;
    
    /// <summary>
    /// 红点自动动画的记录参数N1
    /// </summary>
    private int radDotN1 = 0;

    /// <summary>
    /// 红点自动动画的记录参数N2
    /// </summary>
    private int radDotN2 = 0;

    public void PlayTurntableBtnAllAnimation()
    {
        // Stopping first keeps repeated calls from stacking rotations. The counters are reset
        // here, but the red dot is not started.
        StopTurntableBtnAllAnimation();
        radDotN1 = 0;
        radDotN2 = 0;
        PlayBtnTAnimation();
    }

    public void StopTurntableBtnAllAnimation()
    {
        StopBtnTAnimation();
    }

    /// <summary>
    /// 外面转盘滚动动画
    /// </summary>
    public void PlayBtnTAnimation()
    {
        LeanTween.rotateAround(turntable.transform.Find("turntableIn").gameObject, Vector3.back, 360, 2).setRepeat(-1);
    }

    public void StopBtnTAnimation()
    {
        LeanTween.cancel(turntable.gameObject);
        LeanTween.cancel(turntable.transform.Find("turntableIn").gameObject);
        // Only the turntable's scale is reset; the child keeps whatever rotation it had when its
        // tween was cancelled.
        turntable.transform.localScale = Vector3.one;
    }

    public void PlayRadDotAnimation()
    {
        LeanTween.scale(radDot.gameObject, Vector3.one * 1.2f, 0.05f).setOnComplete(() =>
        {
            LeanTween.scale(radDot.gameObject, Vector3.one, 0.1f).setOnComplete(() =>
            {
                // radDotN2 is read before the increment below: 0 gives an immediate second pulse
                // and 1 gives a 2-second wait, so pulses come in pairs. The increment still lands
                // before the next completion, because each call only schedules tweens.
                if (radDotN2 % 2 == 1)
                {
                    LeanTween.delayedCall(radDot.gameObject, 2.0f, () =>
                    {
                        PlayRadDotAnimation();
                    });
                }
                else
                {
                    PlayRadDotAnimation();
                }

                radDotN2++;
            });
        });
    }

    public void StopRadDotAnimation()
    {
        LeanTween.cancel(radDot.gameObject);
        radDot.transform.localScale = Vector3.one;
        radDot.gameObject.SetActive(false);
    }
}
