/*
 * Reply that reuses every UserInfoConfS2C field without adding any.
 */
using UnityEngine;

public class FruitGainS2C : UserInfoConfS2C
{

}
