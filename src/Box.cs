/*
 * While running, slides a box back and forth between x = -80 and 80.
 */
using UnityEngine;
using UnityEngine.UI;

public class Box : MonoBehaviour
{
    public RectTransform rtFlyBox;

    const float boxFlyRadius = 80;
    float boxSpeed = 160;

    bool isRunning;

    public void SetRunning(bool running)
    {
        isRunning = running;
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }

        var pos = rtFlyBox.anchoredPosition;


        // At 160 units a second the box crosses the 160-unit span in about one second. On passing
        // an edge it is clamped there and the speed's sign flips.
        pos.x += Time.deltaTime * boxSpeed;
        if (pos.x < -boxFlyRadius)
        {
            pos.x = -boxFlyRadius;
            boxSpeed = -boxSpeed;
        }
        else if (pos.x > boxFlyRadius)
        {
            pos.x = boxFlyRadius;
            boxSpeed = -boxSpeed;
        }

        rtFlyBox.anchoredPosition = pos;
    }
}
