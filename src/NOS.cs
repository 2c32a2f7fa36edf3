/*
 * Drives a speed-boost effect. While running, the boost rises for 0.3 seconds, holds until 0.8
 * seconds, then falls back. As it does, a bar's height, a progress bar's width and an image's
 * opacity change in step, and the tree speed moves between 600 and 2600 units a second. Each NosUp
 * or NosDown call also scrolls two columns of 16 recycled trees down at that speed. RestartNOS
 * starts a new boost, and OnEnable resets everything to idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class NOS : MonoBehaviour
{
    public Image imgAir;
    public RectTransform rtNos;
    public RectTransform rtProgress;
    public GameObject objProgressEffect;
    public GameObject objLeftTrees;
    public GameObject objRightTrees;

    /// <summary>
    /// Trees sit 170 units apart, so a column of 16 spans 2720 units. A tree that drops below -2550
    /// is recycled.
    /// </summary>
    const int treeCount = 16;
    const float treeSpace = 170;
    const float bottomTreeY = -2550f;

    const float treeMinSpeed = 600;
    const float treeMaxSpeed = 2600;
    const float nosMinHeight = 46;
    const float nosMaxHeight = 246;
    const float progressLength = 394;
    const float nosUpTime = 0.3f;
    const float nosHoldTime = 0.5f;
    const float nosDownTime = 0.3f;

    /// <summary>
    /// Filled in Start from the first 16 children of each column object, so each column needs at
    /// least 16 children with RectTransforms.
    /// </summary>
    readonly RectTransform[] leftTreesRt = new RectTransform[treeCount];
    readonly RectTransform[] rightTreesRt = new RectTransform[treeCount];
    float crtNosTime;
    float crtTreeSpeed;

    bool isRunning;

    void OnEnable()
    {
        var color = imgAir.color;
        color.a = 0;
        imgAir.color = color;

        var sizeD = rtNos.sizeDelta;
        sizeD.y = nosMinHeight;
        rtNos.sizeDelta = sizeD;

        var sizeP = rtProgress.sizeDelta;
        sizeP.x = 0;
        rtProgress.sizeDelta = sizeP;

        objProgressEffect.SetActive(false);

        // 0.8 equals up time plus hold time. So a freshly enabled effect goes straight to the
        // falling branch and stays clamped at the minimum until RestartNOS is called.
        crtNosTime = 0.8f;
        crtTreeSpeed = treeMinSpeed;
    }

    public void SetRunning(bool running)
    {
        isRunning = running;
    }

    public void RestartNOS()
    {
        crtNosTime = 0;
    }

    void Start()
    {
        for (int i = 0; i < treeCount; i++)
        {
            leftTreesRt[i] = objLeftTrees.transform.GetChild(i).GetComponent<RectTransform>();
            rightTreesRt[i] = objRightTrees.transform.GetChild(i).GetComponent<RectTransform>();
        }
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }

        // The phase comes from elapsed time. Before 0.3 seconds the boost rises. Up to 0.8 it
        // keeps calling NosUp, which stays clamped at the maximum. After that crtNosTime stops
        // advancing, and every frame calls NosDown, which stays clamped once the minimum is
        // reached.
        if (crtNosTime < nosUpTime)
        {
            // Each call adds this frame's share of the whole rise. At 60 frames a second dt is
            // about 0.0167 and the rate about 0.056, so the height grows about 11 units a frame
            // and hits the 246 cap after about 18 frames.
            NosUp(Time.deltaTime / nosUpTime);
            crtNosTime += Time.deltaTime;
        }
        else
        {
            float hideNosTime = nosUpTime + nosHoldTime;

            if (crtNosTime < hideNosTime)
            {
                // On the frame that crosses 0.8 seconds, only the part of the frame past the hold
                // drives the fall. For example, crtNosTime 0.79 and dt 0.02 leave 0.01 seconds, a
                // rate of about 0.033.
                if (crtNosTime + Time.deltaTime > hideNosTime)
                {
                    float restTime = crtNosTime + Time.deltaTime - hideNosTime;
                    NosDown(restTime / nosDownTime);
                }
                else
                {
                    NosUp(Time.deltaTime / nosUpTime);
                }
                crtNosTime += Time.deltaTime;
            }
            else
            {
                NosDown(Time.deltaTime / nosDownTime);
            }
        }
    }

    void NosUp(float rate)
    {
        var sizeD = rtNos.sizeDelta;
        sizeD.y += (nosMaxHeight - nosMinHeight) * rate;

        var sizeP = rtProgress.sizeDelta;
        sizeP.x += progressLength * rate;

        var color = imgAir.color;
        color.a += rate;

        crtTreeSpeed += (treeMaxSpeed - treeMinSpeed) * rate;

        // Only the height is checked. When it reaches the cap, every other value is set to its
        // maximum too, so all of them end together.
        if (sizeD.y > nosMaxHeight)
        {
            sizeD.y = nosMaxHeight;
            sizeP.x = progressLength;
            color.a = 1;
            crtTreeSpeed = treeMaxSpeed;
        }

        if (!objProgressEffect.activeSelf)
        {
            objProgressEffect.SetActive(true);
        }

        rtNos.sizeDelta = sizeD;
        rtProgress.sizeDelta = sizeP;
        imgAir.color = color;

        UpdateTree();
    }

    void NosDown(float rate)
    {
        var sizeD = rtNos.sizeDelta;
        sizeD.y -= (nosMaxHeight - nosMinHeight) * rate;

        var sizeP = rtProgress.sizeDelta;
        sizeP.x -= progressLength * rate;

        var color = imgAir.color;
        color.a -= rate;

        crtTreeSpeed -= (treeMaxSpeed - treeMinSpeed) * rate;

        if (sizeD.y < nosMinHeight)
        {
            sizeD.y = nosMinHeight;
            sizeP.x = 0;
            color.a = 0;
            crtTreeSpeed = treeMinSpeed;
        }

        // The progress glow is hidden once the progress width reaches zero.
        if (sizeP.x <= 0 && objProgressEffect.activeSelf)
        {
            objProgressEffect.SetActive(false);
        }

        rtNos.sizeDelta = sizeD;
        rtProgress.sizeDelta = sizeP;
        imgAir.color = color;

        UpdateTree();
    }

    void UpdateTree()
    {
        float speed = crtTreeSpeed * Time.deltaTime;

        for (int i = 0; i < treeCount; i++)
        {
            var ltRt = leftTreesRt[i];
            var rtRt = rightTreesRt[i];

            var ltPos = ltRt.anchoredPosition;
            ltPos.y += -speed;
            ltRt.anchoredPosition = ltPos;

            var rtPos = rtRt.anchoredPosition;
            rtPos.y += -speed;
            rtRt.anchoredPosition = rtPos;
        }

        // A tree that fell below the bottom takes the next index's position, x included, plus 170
        // up; the last index wraps to index 0. This keeps the spacing when children run from
        // highest to lowest: the lowest, say index 15, lands 170 above index 0.
        for (int i = 0; i < treeCount; i++)
        {
            int next = i + 1;
            if (next >= treeCount)
            {
                next -= treeCount;
            }

            var ltRt = leftTreesRt[i];
            if (ltRt.anchoredPosition.y < bottomTreeY)
            {
                var nextPos = leftTreesRt[next].anchoredPosition;
                nextPos.y += treeSpace;
                ltRt.anchoredPosition = nextPos;
            }

            var rtRt = rightTreesRt[i];
            if (rtRt.anchoredPosition.y < bottomTreeY)
            {
                var nextPos = rightTreesRt[next].anchoredPosition;
                nextPos.y += treeSpace;
                rtRt.anchoredPosition = nextPos;
            }
        }
    }
}
