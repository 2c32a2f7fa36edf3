using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 树上的苹果：按成熟进度显示大小与位置，成熟后点击收获
/// </summary>
public class Apple : Fruit, IComparable<Apple>
{
    /// <summary>
    /// 顺序不可改：精灵数组按它索引，名称发给服务器
    /// </summary>
    public enum AppleType
    {
        golden,
        red,
    }

    // 按 GrowState 索引
    public Sprite[] goldenSA;
    public Sprite[] redSA;

    [HideInInspector]
    public AppleMapConfig.AppleMapItem mapConfig;

    private float _progress;
    private bool _hasState;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClickApple);
    }

    public void Init(AppleMapConfig.AppleMapItem mc)
    {
        mapConfig = mc;
        name = "Apple map id " + mc.map_id;
    }

    /// <summary>
    /// 进度达到第 n 个阈值即进入第 n 个状态，最后一个阈值为成熟
    /// </summary>
    public void Refresh(float progress, float[] thresholds)
    {
        _progress = progress;
        int state = 0;
        // Counts the thresholds passed, capped at RIPE. With thresholds {0.3, 0.6, 1.0}, progress
        // 0.7 gives 2 (LARGE) and 1.0 gives 3 (RIPE).
        while (state < thresholds.Length && state < (int)GrowState.RIPE && progress >= thresholds[state])
        {
            state++;
        }
        var oldState = GROW_STATE;
        GROW_STATE = (GrowState)state;

        // Both sprite arrays need one entry per GrowState, indexes 0 to 3.
        var sprite = (mapConfig.APPLE_TYPE == AppleType.golden ? goldenSA : redSA)[state];
        var image = GetComponent<Image>();
        image.sprite = sprite;
        // The native size is set before positioning, since GetLPos takes the sprite.
        image.SetNativeSize();
        transform.localPosition = AppleMapConfig.GetLPos(sprite, GetMapPos(GROW_STATE));

        // The first Refresh after creation sets the state without the change effect.
        if (_hasState && oldState != GROW_STATE)
        {
            EffectsManager.GetInstance().PlayAppleChangeEffect(transform);
        }
        _hasState = true;

        if (GROW_STATE == GrowState.RIPE)
        {
            EffectsManager.GetInstance().StartAppleShakingAnimation(transform);
        }
        else
        {
            EffectsManager.GetInstance().StopAppleShakingAnimation(transform);
        }
    }

    private Vector2 GetMapPos(GrowState state)
    {
        switch (state)
        {
            case GrowState.SMALL:
                return mapConfig.pos_s;
            case GrowState.MEDIUM:
                return mapConfig.pos_m;
            case GrowState.LARGE:
                return mapConfig.pos_l;
            default:
                return mapConfig.pos_r;
        }
    }

    private void OnClickApple()
    {
        if (GROW_STATE != GrowState.RIPE)
        {
            EffectsManager.GetInstance().ShowBubbleTips(transform.position, Constant.GetAppleName(mapConfig.APPLE_TYPE),
                "成熟进度" + (int)(_progress * 100) + "%");
            return;
        }

        GameCtrl.Instance.OpenAppleCollectUI(new AppleCollectUI.UIParams
        {
            index = mapConfig.sell_id,
            mode = mapConfig.APPLE_TYPE,
            _closeHandler = OnCollected
        });
    }

    /// <summary>
    /// 收获成功：苹果飞向苹果图标，显示增加的数量
    /// </summary>
    private void OnCollected(UserInfoConfS2C data)
    {
        var mode = mapConfig.APPLE_TYPE;
        // The difference between the count in the reply and the count GameMain holds; 12 against
        // 10 gives 2.
        int addNum = data.GetFruitNum(mode) - GameMain.Instance.GetGameData().GetFruitNum(mode);
        EffectsManager.GetInstance().PlayFlyAppleOrCoin(transform.position, false, () =>
        {
            EffectsManager.GetInstance().PlayAddAppleTextEffect(transform, addNum);
        });
    }

    /// <summary>
    /// 浇灌特效经过苹果的顺序：从左到右
    /// </summary>
    public int CompareTo(Apple other)
    {
        // Apples are ordered by x, and apples at the same x compare equal.
        return transform.localPosition.x.CompareTo(other.transform.localPosition.x);
    }
}
