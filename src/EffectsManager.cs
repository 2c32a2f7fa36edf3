/********************************************************
 * 特效管理脚本
 * *****************************************************/

using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// Scene singleton that spawns and animates UI effects with LeanTween. Most effects are
/// instantiated under GameMain.Instance.gameMenu, so GameMain must be set up before any Play method
/// runs.
/// </summary>
public class EffectsManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; GetInstance returns null until this component has woken, and with several
    /// copies it returns the last one to wake.
    /// </summary>
    private static EffectsManager instance;

    /// <summary>
    /// 特效资源池
    /// </summary>
    public GameObject effectPool;
    /// <summary>
    /// Shown and hidden by OpenEffectsMask and CloseEffectsMask; until Init assigns it, both
    /// toggles do nothing.
    /// </summary>
    private GameObject effectsMask;
    public GameObject fullSunshineEffectGroup;

    public SkeletonGraphic appleChangeEffect;

    public GameObject addWaterTextPrf;
    public GameObject addAppleTextPrf;
    public GameObject addCoinTextPrf;
    public GameObject subSunshineTextPrf;
    /// <summary>
    /// 太阳光特效
    /// </summary>
    public GameObject sunshineEffectPrf;
    public GameObject flyCoinPrf;
    public GameObject flyApplePrf;

    public LeafEffect leafPrf;
    public BubbleTips bubbleTipsPrf;
    /// <summary>
    /// PlayNutritionEffect uses the Y variant for golden apples and the R variant for every other
    /// type.
    /// </summary>
    public NutritionEffect nutritionREffectPrf;
    public NutritionEffect nutritionYEffectPrf;

    public static EffectsManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The mask is hidden as soon as it is stored, so it starts closed.
    /// </summary>
    public void Init(GameObject m_effectsMask)
    {
        effectsMask = m_effectsMask;
        CloseEffectsMask();
    }

    /// <summary>
    /// Each leaf is parented to the parent of the first apple, so appleArray needs at least one
    /// element; an empty data array spawns nothing.
    /// </summary>
    public void InitLeafMap(AppleMapConfig.LeafMapItem[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            var leaf = Instantiate(leafPrf, GameMain.Instance.appleArray[0].transform.parent);
            leaf.Init(data[i]);
        }
    }
    public BubbleTips ShowBubbleTips(Vector3 wP, string title, string msg)
    {
        var bubbleTips = Instantiate(bubbleTipsPrf, GameMain.Instance.gameMenu.transform);
        bubbleTips.transform.position = wP;
        // The offset is added in local space after the world position is set, so the tip sits 100
        // units above wP in the menu's coordinates.
        bubbleTips.transform.localPosition += Vector3.up * 100;
        bubbleTips.SetInfo(title, msg);

        return bubbleTips;
    }

    /// <summary>
    /// 物品飞行动画 
    /// </summary>
    /// <param name="v1"></param>
    /// <param name="isCoin"></param>
    /// <param name="OnComplete"></param>
    public void PlayFlyAppleOrCoin(Vector3 v1, bool isCoin = false, Action OnComplete = null)
    {
        GameObject tempTarget;
        GameObject tempFlyPrf;

        // isCoin selects both the target icon and the prefab, coin or apple, so the flying item
        // always heads to its own counter.
        if (isCoin)
        {
            tempTarget = GameMain.Instance.mainUICoinIcon;
            tempFlyPrf = flyCoinPrf;
        }
        else
        {
            tempTarget = GameMain.Instance.mainUIAppleIcon;
            tempFlyPrf = flyApplePrf;
        }

        var tempAppleObj = Instantiate(tempFlyPrf, GameMain.Instance.gameMenu.transform);
        tempAppleObj.transform.position = v1;
        // The fade and the move both last 1 second, so the item is fully faded when it reaches the
        // icon.
        Constant.FadeOut(tempAppleObj, 1)
        .setEaseInOutSine();

        LeanTween.move(tempAppleObj, tempTarget.transform.position, 1.0f)
        .setOnComplete(() =>
        {
            // The callback runs before the flying copy is destroyed.
            if (OnComplete != null)
                OnComplete();

            Destroy(tempAppleObj);
        })
        .setEaseInOutSine();
    }

    public void MoveToCoinTextBtn(
        Vector3 sca,
        Vector3 v1,
        float sumNum,
        Action OnComplete
        )
    {
        Debug.Log("---------------MoveToAccelerateSunBtn  ");

        // A sunshine prefab flies to CoinText over 1.5 s with an ease-in-back curve; on arrival a
        // "+sumNum" label is built from addWaterTextPrf.
        var tempObj = Instantiate(sunshineEffectPrf, GameMain.Instance.gameMenu.transform);
        tempObj.transform.position = v1;
        tempObj.transform.localScale = sca;
        float tempFlySpeed = 1.5f;
        LeanTween.move(tempObj, GameMain.Instance.CoinText.transform.position, tempFlySpeed)
        .setOnComplete(() =>
        {
            if (OnComplete != null)
                OnComplete();
            Destroy(tempObj);

            var tempAddText = Instantiate(addWaterTextPrf, GameMain.Instance.gameMenu.transform);
            tempAddText.GetComponent<Text>().text = "+" + sumNum;
            tempAddText.transform.position = GameMain.Instance.CoinText.transform.position;
            // The label starts 80 units above CoinText, fades in over 1 s while rising 30 units,
            // and is destroyed 2 s after the fade ends. With sumNum 2.5 the text reads "+2.5".
            tempAddText.transform.localPosition += Vector3.up * 80;
            float addTextMoveTime = 1;
            Constant.FadeIn(tempAddText, addTextMoveTime, () =>
            {
                Destroy(tempAddText, 2);
            });
            tempAddText.LeanMoveLocalY
            (
                tempAddText.transform.localPosition.y + 30,
                addTextMoveTime
            );
        })
        .setEaseInBack();
    }

    public void PlaySubSunshineTextEffect(Transform trf, float subV, Action onComplete = null)
    {
        var tempObj = Instantiate(subSunshineTextPrf, GameMain.Instance.gameMenu.transform);
        tempObj.GetComponentInChildren<Text>().text = "-" + subV;
        tempObj.transform.position = trf.position;
        tempObj.transform.localPosition += Vector3.up * 110;
        float subTextMoveTime = 1;
        // The fade and the rise share the same 1 s delay so they start together; the label starts
        // 110 units above trf and rises 56 units over 1 s. onComplete runs when the fade ends, and
        // the object is destroyed 2 s later.
        float subTextDelay = 1;
        Constant.FadeOut(tempObj, subTextMoveTime, () =>
        {
            Destroy(tempObj, 2);
            if (onComplete != null)
                onComplete();
        })
        .setDelay(subTextDelay);

        tempObj.LeanMoveLocalY
        (
            tempObj.transform.localPosition.y + 56,
            subTextMoveTime
        )
        .setDelay(subTextDelay);
    }

    public void PlayAddAppleTextEffect(Transform trf, float addV, Action onComplete = null)
    {
        GameObject tempObj = Instantiate(addAppleTextPrf, GameMain.Instance.gameMenu.transform);
        tempObj.GetComponentInChildren<Text>().text = "+" + addV;
        tempObj.transform.position = GameMain.Instance.mainUIAppleIcon.transform.position;
        // The label is placed relative to the apple icon, 350 units down and 150 to the right in
        // local space, not at trf. It fades in over 1 s while rising 80 units; onComplete runs at
        // the end of the fade, and the object is removed 1.5 s later.
        tempObj.transform.localPosition += Vector3.down * 350 + Vector3.right * 150;


        float subTextMoveTime = 1;
        Constant.FadeIn(tempObj, subTextMoveTime, () =>
        {
            Destroy(tempObj, 1.5f);
            if (onComplete != null)
                onComplete();
        });

        tempObj.LeanMoveLocalY
        (
            tempObj.transform.localPosition.y + 80,
            subTextMoveTime
        );
    }
    public void PlayAddCoinTextEffect(Transform trf, float addV, Action onComplete = null)
    {
        GameObject tempObj = Instantiate(addCoinTextPrf, GameMain.Instance.gameMenu.transform);
        tempObj.GetComponentInChildren<Text>().text = "+" + addV;
        tempObj.transform.position = GameMain.Instance.mainUICoinIcon.transform.position;
        // Same layout and timing as the apple label, but anchored to the coin icon.
        tempObj.transform.localPosition += Vector3.down * 350 + Vector3.right * 150;


        float subTextMoveTime = 1;
        Constant.FadeIn(tempObj, subTextMoveTime, () =>
        {
            Destroy(tempObj, 1.5f);
            if (onComplete != null)
                onComplete();
        });

        tempObj.LeanMoveLocalY
        (
            tempObj.transform.localPosition.y + 80,
            subTextMoveTime
        );
    }

    public void PlayBtnScaleAnima(GameObject obj)
    {
        // The object scales to 0.9, then back to 1, over 0.75 s each, and then the method calls
        // itself. The pulse therefore loops until StopBtnScaleAnima cancels the tweens on obj.
        LeanTween.scale(obj, Vector3.one * 0.9f, 0.75f)
        .setOnComplete(() =>
        {
            LeanTween.scale(obj, Vector3.one, 0.75f)
            .setOnComplete(() =>
            {
                PlayBtnScaleAnima(obj);
            });

        });
    }

    public void StopBtnScaleAnima(GameObject obj)
    {
        LeanTween.cancel(obj);
    }

    public void PlayFullSunshineEffect(Action onComplete = null)
    {
        var tempSkGroup = Instantiate(fullSunshineEffectGroup, GameMain.Instance.gameMenu.transform);
        tempSkGroup.transform.Find("bg").gameObject.SetActive(true);
        // Placing the group right after gameView among its siblings makes it draw above the game
        // view.
        tempSkGroup.transform.SetSiblingIndex(GameMain.Instance.gameView.transform.GetSiblingIndex() + 1);

        Debug.Log(tempSkGroup.GetComponent<RectTransform>().sizeDelta);
        Rect node = tempSkGroup.transform.parent.GetComponent<RectTransform>().rect;

        // The group's pivot is put at the max corner of the parent's rect in local coordinates.
        tempSkGroup.transform.localPosition =
        node.max;
        tempSkGroup.GetComponentInChildren<SkeletonGraphic>().gameObject.layer = LayerMask.NameToLayer("UI");

        // After 2 s the background is hidden and the group destroyed, and only then is onComplete
        // invoked.
        LeanTween.delayedCall(2, () =>
        {
            //消失
            tempSkGroup.transform.Find("bg").gameObject.SetActive(false);
            Destroy(tempSkGroup.gameObject);
            if (onComplete != null)
                onComplete();
        });
    }

    public void PlayAppleChangeEffect(Transform appleT, Action onComplete = null)
    {
        var tPos = appleT.transform.position;

        // The effect is a child of appleT, placed at its world position and on the UI layer, and
        // destroyed after 0.5 s. A separate 0.5 s delayed call fires onComplete.
        Component tempObj = Instantiate(appleChangeEffect, appleT);
        tempObj.gameObject.layer = LayerMask.NameToLayer("UI");
        tempObj.transform.position = tPos;
        Destroy(tempObj.gameObject, 0.5f);
        LeanTween.delayedCall(0.5f, () =>
        {
            if (onComplete != null)
                onComplete();
        });
    }

    #region 动画

    /// <summary>
    /// 震动动画
    /// </summary>
    /// <param name="transformBtnIcon"></param>
    /// <param name="shakingV"></param>
    /// <param name="shakingAge"></param>
    public void StartAppleShakingAnimation(Transform transformBtnIcon, float shakingV = 0.2f, float shakingAge = 15)
    {
        if (transformBtnIcon == null)
            return;
        // Cancelling first keeps a restart from running two loops on the same icon.
        LeanTween.cancel(transformBtnIcon.gameObject);
        // One cycle tilts to -angle in half a period, swings to +angle in a full period, and
        // returns to 0 in half a period. With the defaults of 0.2 s and 15 degrees, a cycle lasts
        // 0.4 s and restarts with no pause.
        transformBtnIcon.gameObject.LeanRotateZ(-shakingAge, shakingV * 0.5f).setOnComplete(() =>
        {
            transformBtnIcon.gameObject.LeanRotateZ(shakingAge, shakingV).setOnComplete(() =>
            {
                transformBtnIcon.gameObject.LeanRotateZ(0, shakingV * 0.5f).setOnComplete(() =>
                {
                    StartAppleShakingAnimation(transformBtnIcon, shakingV, shakingAge);

                }).setEaseInSine();
                ;
            }).setEaseInOutSine();
            ;
        }).setEaseOutSine();
    }

    /// <summary>
    /// 震动动画
    /// </summary>
    /// <param name="transformBtnIcon"></param>
    public void StopAppleShakingAnimation(Transform transformBtnIcon)
    {
        if (transformBtnIcon == null)
            return;
        LeanTween.cancel(transformBtnIcon.gameObject);
        // Setting the rotation to identity clears rotation on all axes, not only Z.
        transformBtnIcon.gameObject.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// 震动动画
    /// </summary>
    /// <param name="transformBtnIcon"></param>
    /// <param name="shakingV"></param>
    /// <param name="shakingAge"></param>
    public void StartShakingAnimation(Transform transformBtnIcon, float shakingV = 0.2f, float shakingAge = 15)
    {
        if (transformBtnIcon == null)
            return;

        // Stopping first cancels old tweens and resets the rotation, so each pass starts upright.
        StopShakingAnimation(transformBtnIcon);

        // The sequence goes -a, +a, -a, 0 with durations of half, full, full and half a period.
        // With the defaults that is 0.1 + 0.2 + 0.2 + 0.1 = 0.6 s, followed by a 2 s delayed call
        // bound to the icon's object before the next pass.
        transformBtnIcon.gameObject.LeanRotateZ(-shakingAge, shakingV * 0.5f)
        .setOnComplete(() =>
        {
            transformBtnIcon.gameObject.LeanRotateZ(shakingAge, shakingV)
            .setOnComplete(() =>
            {
                transformBtnIcon.gameObject.LeanRotateZ(-shakingAge, shakingV)
                .setOnComplete(() =>
                {
                    transformBtnIcon.gameObject.LeanRotateZ(0, shakingV * 0.5f)
                    .setOnComplete(() =>
                    {
                        LeanTween.delayedCall(transformBtnIcon.gameObject, 2, () =>
                        {
                            StartShakingAnimation(transformBtnIcon, shakingV, shakingAge);
                        });
                    });
                });
            });
        });
    }

    /// <summary>
    /// 震动动画
    /// </summary>
    /// <param name="transformBtnIcon"></param>
    public void StopShakingAnimation(Transform transformBtnIcon)
    {
        if (transformBtnIcon == null)
            return;
        LeanTween.cancel(transformBtnIcon.gameObject);
        transformBtnIcon.gameObject.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// 渐现
    /// </summary>
    /// <param name="obj"></param>
    public static LTDescr FadeIn(GameObject obj, float time, Action callBack = null, float toF = 0)
    {
        var cGroup = obj.GetComponent<CanvasGroup>();
        if (cGroup == null)
            cGroup = obj.AddComponent<CanvasGroup>();
        return LeanTween.value(
            obj,
            (float val) =>
            {
                cGroup.alpha = val;
            },
            toF, 1,
            time
        ).setEaseOutQuart()
        .setOnComplete(() =>
        {
            callBack?.Invoke();
        });
    }

    /// <summary>
    /// Alpha is tweened from 1 down to toF; with the default of 0 the object ends fully
    /// transparent.
    /// </summary>
    public static LTDescr FadeOut(GameObject obj, float time, Action callBack = null, float toF = 0)
    {
        var cGroup = obj.GetComponent<CanvasGroup>();
        if (cGroup == null)
            cGroup = obj.AddComponent<CanvasGroup>();
        return LeanTween.value(
            obj,
            (float val) =>
            {
                cGroup.alpha = val;
            },
            1, toF,
            time
        ).setEaseOutQuart()
        .setOnComplete(() =>
        {
            callBack?.Invoke();
        });
    }

    /// <summary>
    /// 闪烁动画
    /// </summary>
    /// <param name="obj"></param>
    public static void StartFlashAnima(GameObject obj)
    {
        LeanTween.cancel(obj);
        var tS = UnityEngine.Random.Range(0.2f, 1.0f);
        FadeIn(obj, tS, () =>
        {
            var tS2 = UnityEngine.Random.Range(0.2f, 1.0f);
            FadeOut(obj, tS2, () =>
            {
                StartFlashAnima(obj);
            });

        }, 0.0f);
    }
    public static void StopFlashAnima(GameObject obj)
    {
        LeanTween.cancel(obj);
    }
    #endregion

    /// <summary>
    /// 一键成熟
    /// </summary>
    /// <param name="aT"></param>
    public void PlayNutritionEffect(Apple.AppleType aT, Action onComplete = null)
    {
        // Apples of type aT that are not yet RIPE are collected. If there are none, a toast is
        // shown and the method returns before any effect or mask appears. Golden apples use the Y
        // effect and the golden button; red and every other type use the red ones.
        NutritionBtn nutBtn;

        var tempAppleA = GameMain.Instance.appleArray;

        Debug.Log("-----------------appleArray " + GameMain.Instance.appleArray.Length);
        Debug.Log("-----------------tempAppleA " + tempAppleA.Length);
        var appleList = new System.Collections.Generic.List<Apple>();

        NutritionEffect nutE;
        for (int i = 0; i < tempAppleA.Length; i++)
        {
            if (tempAppleA[i].mapConfig.APPLE_TYPE == aT)
            {
                if (tempAppleA[i].GROW_STATE != Fruit.GrowState.RIPE)
                {
                    appleList.Add(tempAppleA[i]);
                }
            }
        }
        appleList.Sort((Apple x, Apple y) =>
        {
            // Comparing y to x reverses Apple.CompareTo, so the list is in descending order.
            return y.CompareTo(x);
        });
        Debug.Log("-----------------appleList " + appleList.Count);

        if (appleList.Count == 0)
        {
            GameCtrl.Instance.OpenToastUI(Constant.GetAppleName(aT) + "已全部成熟", "", 3f);
            return;
        }

        switch (aT)
        {
            case Apple.AppleType.golden:
                nutE = Instantiate(nutritionYEffectPrf, GameMain.Instance.gameMenu.transform);
                nutBtn = GameMain.Instance.goldenNutritionBtn;
                break;
            case Apple.AppleType.red:
                nutE = Instantiate(nutritionREffectPrf, GameMain.Instance.gameMenu.transform);
                nutBtn = GameMain.Instance.redNutritionBtn;
                break;
            default:
                nutBtn = GameMain.Instance.redNutritionBtn;
                nutE = Instantiate(nutritionREffectPrf, GameMain.Instance.gameMenu.transform);
                break;
        }

        nutE.transform.position = nutBtn.transform.position;
        // The button icon is hidden while the effect plays. On completion the icon is restored,
        // onComplete runs, and the mask is closed, in that order.
        nutBtn.HideIcon();

        OpenEffectsMask();
        nutE.PlayEffect(appleList, () =>
        {
            nutBtn.ShowIcon();
            onComplete?.Invoke();
            CloseEffectsMask();
        });
    }

    public void OpenEffectsMask()
    {
        effectsMask?.gameObject.SetActive(true);
    }

    public void CloseEffectsMask()
    {
        effectsMask?.gameObject.SetActive(false);
    }

    public void TreeShake(Action onComplete = null)
    {
        var treeTrf = GameMain.Instance.treeBg;
        var treeTimeBarTrf = GameMain.Instance.appleTimeBarGroup;

        // Five chained scale steps alternate squash and stretch and end at exactly (1,1,1). They
        // take 0.2 + 0.15 + 0.2 + 0.15 + 0.1 = 0.8 s in total, after which onComplete fires.
        treeTrf.gameObject
        .LeanScale(new Vector3(0.98f, 1.01f, 1), 0.20f)
        .setOnComplete(() =>
        {
            treeTrf.gameObject.LeanScale(new Vector3(1.0145f, 0.98f, 1), 0.15f)
            .setOnComplete(() =>
            {
                treeTrf.gameObject.LeanScale(new Vector3(0.97555f, 1.005f, 1), 0.20f)
                .setOnComplete(() =>
                {
                    treeTrf.gameObject.LeanScale(new Vector3(1.005f, 0.985f, 1), 0.15f)
                    .setOnComplete(() =>
                    {
                        treeTrf.gameObject.LeanScale(new Vector3(1f, 1f, 1), 0.1f)
                        .setOnComplete(() =>
                        {
                            onComplete?.Invoke();
                        })
                        .setEaseInOutSine();
                    })
                    .setEaseInOutSine();
                })
                .setEaseInOutSine();
            })
            .setEaseInOutSine();
        })
        .setEaseInBack();
    }
}
