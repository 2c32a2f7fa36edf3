/// <summary>
/// 悬浮组件广告位置
/// </summary>
public class FlowAdConfig
{
    public struct FlowAdPosType
    {
        /// <summary>
        /// Each value equals its member name.
        /// </summary>
        public const string sun_collect = "sun_collect";
        public const string apple_collect = "apple_collect";
    }
}
