/*
 * Controls a hint button. SetNumText shows the remaining hint count; at zero it shows a player
 * image and a tips bubble that hides after three seconds. The shake animation rotates btnImage
 * back and forth, then waits five seconds and repeats until stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromptButton : MonoBehaviour
{
    public Image btnImage;
    public GameObject tipsObj;
    public Button tipsCloseBtn;
    public Text tipsText;
    public GameObject playerImg;
    public Text numText;

    float shakingV = 0.2f;
    float shakingAge = 15f;
    public bool isOpenTips = false;

    public void SetRewardHelpNum(int num)
    {
        tipsText.text = "看完1次广告:提示+" + num;
    }
    public void SetNumText(int num)
    {
        // A positive count clears isOpenTips, so the bubble shows again the next time the count
        // reaches zero.
        if (num > 0)
        {
            numText.text = "x" + num;
            numText.gameObject.SetActive(true);
            playerImg.SetActive(false);
            tipsObj.SetActive(false);
            isOpenTips = false;
        }
        else
        {
            numText.gameObject.SetActive(false);
            playerImg.SetActive(true);

            // The bubble shows once each time the count runs out, not on every call with zero.
            if (!isOpenTips)
            {
                isOpenTips = true;
                tipsObj.SetActive(true);
                // This delay is not bound to a GameObject, so cancelling btnImage tweens does not
                // stop it.
                LeanTween.delayedCall(3f, () =>
                {
                    tipsObj.SetActive(false);
                });
            }

        }
        
    }
    

    public void StartShakingAnimation()
    {
        // Cancel any existing animations
        StopShakingAnimation();

        // Tween the button rotation from 0 to -shakingAge
        LeanTween.rotateZ(btnImage.gameObject, -shakingAge, shakingV * 0.5f).setOnComplete(() =>
        {
            // One cycle is 0.1 s to -15°, 0.2 s to +15°, 0.2 s to -15° and 0.1 s back to 0, which
            // is 0.6 s before the five-second pause.
            LeanTween.rotateZ(btnImage.gameObject, shakingAge, shakingV).setOnComplete(() =>
            {
                LeanTween.rotateZ(btnImage.gameObject, -shakingAge, shakingV).setOnComplete(() =>
                {
                    // After shaking, reset rotation back to 0
                    LeanTween.rotateZ(btnImage.gameObject, 0f, shakingV * 0.5f).setOnComplete(() =>
                    {
                        // Wait for 5 seconds before shaking again
                        LeanTween.delayedCall(btnImage.gameObject, 5f, () =>
                        {
                            // The pause is bound to btnImage, so StopShakingAnimation cancels it
                            // and ends the loop.
                            StartShakingAnimation();
                        });
                    });
                });
            });
        });
    }

    // Stop the shaking animation
    public void StopShakingAnimation()
    {
        // Cancel all LeanTween animations for this button
        LeanTween.cancel(btnImage.gameObject);

        // Reset rotation to 0
        btnImage.gameObject.transform.rotation = Quaternion.identity;
    }


    void Start()
    {
        tipsCloseBtn.onClick.AddListener(() =>
        {
             tipsObj.SetActive(false);
            
        });
    }
}
