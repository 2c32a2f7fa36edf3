/*
 * Request type with no fields of its own for fetching sign-in info.
 */
using UnityEngine;

public class DailySigninInfoC2S : NetMessageC2S
{
}
