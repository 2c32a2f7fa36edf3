/*
 * Level-end check reply; each field is marked JsonProperty and maps to the JSON key of the same
 * name.
 */
using UnityEngine;
using Newtonsoft.Json;

public class CheckOverS2C
{
    [JsonProperty] public bool is_win; //是否通关
    [JsonProperty] public int ad_add_score; //是否增加饱食度
    [JsonProperty] public int pass_max; //最大闯关数
    [JsonProperty] public int crt_pass; //当前关卡数
    [JsonProperty] public UserInfoConfS2C user_info; //统计信息
}
