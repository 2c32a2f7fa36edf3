/*
 * Floats a button around the screen. x bounces between -440 and 440 at 200 units a second, while y
 * drifts with a sine-shaped speed. It listens for the fly-box reward event from Start until
 * destroyed, and hides itself when that event fires.
 */
using UnityEngine;

public class FlyBoxBtn : MonoBehaviour
{
    const float flyRadius = 440;

    float speedX = 200;
    float maxSpeedY = 200;

    RectTransform rtSelf;
    float angleY;
    void Start()
    {
        rtSelf = transform.GetComponent<RectTransform>();

        EventBus.GetInstance().AddListener(EventDef.FLYBOX_REWARD_RECEIVED, OnFlyboxRewardReceived);
    }

    private void OnDestroy()
    {
        EventBus.GetInstance().RemoveListener(EventDef.FLYBOX_REWARD_RECEIVED, OnFlyboxRewardReceived);
    }

    void Update()
    {
        var pos = rtSelf.anchoredPosition;

        pos.x += speedX * Time.deltaTime;
        if (pos.x < -flyRadius)
        {
            pos.x = -flyRadius;
            speedX = -speedX;
        }
        else if (pos.x > flyRadius)
        {
            pos.x = flyRadius;
            speedX = -speedX;
        }

        angleY += 90 * Time.deltaTime;
        if (angleY > 360)
        {
            angleY = 0;
        }

        // angleY gains 90 degrees a second, so the vertical speed repeats every 4 seconds. y rises
        // for 2 seconds while the sine is positive and falls for the next 2, a swing of about 255
        // units.
        float speedY = maxSpeedY * Mathf.Sin(angleY * Mathf.Deg2Rad);
        pos.y += speedY * Time.deltaTime;

        rtSelf.anchoredPosition = pos;
    }

    private void OnFlyboxRewardReceived(object data)
    {
        gameObject.SetActive(false);
    }
}
