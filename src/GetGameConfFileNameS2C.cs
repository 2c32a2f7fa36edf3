/*
 * Reply carrying only the config file name string.
 */
using UnityEngine;

public class GetGameConfFileNameS2C
{
    public string file_name; //加载方式配置文件名
}
