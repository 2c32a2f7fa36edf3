/// <summary>
/// res_url applies to every stage in the list. Each stage adds its own res_name and res_path.
/// </summary>
public class LevelListS2C
{
    /// <summary>
    /// 关卡资源下载连接
    /// </summary>
    public string res_url;

    /// <summary>
    /// 关卡信息列表
    /// </summary>
    public StagesItem[] stages;

    public class StagesItem
    {
        /// <summary>
        /// 关卡编号
        /// </summary>
        public int id;

        /// <summary>
        /// 关卡数值编号，同一关卡数值的关卡id不会相同，程序中方便用获取关卡数值，这个才是每个关卡真正的页码
        /// </summary>
        public int stage;

        /// <summary>
        /// 关卡名称
        /// </summary>
        public string name;

        /// <summary>
        /// 关卡资源名称
        /// </summary>
        public string res_name;

        /// <summary>
        /// 关卡资源在AssetBundle中的具体路径
        /// </summary>
        public string res_path;

        /// <summary>
        /// 吸果范围
        /// </summary>
        public int suction;

        /// <summary>
        /// 关卡重量
        /// </summary>
        public int weigh;
    }
}
