/*
 * Holds server-supplied apple and leaf placements per map, and turns a top-left-based position
 * into a centre-based sprite position on the tree background.
 */
using UnityEngine;

public class AppleMapConfig
{
    /// <summary>
    /// 服务器返回的苹果坐标列表
    /// </summary>
    public AppleMapItem[] apple_config;

    /// <summary>
    /// 服务器返回的树叶坐标列表
    /// </summary>
    public LeafMapItem[] leaf_config;


    public class IdItem
    {
        public int id;
        /// <summary>
        /// 地图id
        /// </summary>
        public int map_id;

    }

    public class AppleMapItem : IdItem
    {
        public int sell_id;
        public Apple.AppleType APPLE_TYPE;
        public Vector2 pos_s;
        public Vector2 pos_m;
        public Vector2 pos_l;
        public Vector2 pos_r;
    }

    public class LeafMapItem : IdItem
    {
        public Vector2 pos;
    }

    /// <summary>
    /// Flips y so it grows upward from the centre, then offsets by half the background and half the
    /// sprite. With a 1000x800 background and a 100x50 sprite, (0,0) becomes (-450,375), which puts
    /// the sprite's top-left corner on the background's top-left corner.
    /// </summary>
    public static Vector2 GetLPos(Sprite sp, Vector2 v)
    {
        Rect rect = GameMain.Instance.treeBg.rect;
        v.y = rect.height * 0.5f - v.y;
        return v + Vector2.left * rect.width * 0.5f + Vector2.right * sp.rect.width * 0.5f + Vector2.down * sp.rect.height * 0.5f;
    }
}
