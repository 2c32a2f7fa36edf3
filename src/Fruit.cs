using UnityEngine;

/// <summary>
/// 果实，按成熟进度生长
/// </summary>
public class Fruit : MonoBehaviour
{
    /// <summary>
    /// The order is fixed: Apple counts states as integers and indexes sprite arrays by them.
    /// </summary>
    public enum GrowState
    {
        SMALL,
        MEDIUM,
        LARGE,
        RIPE,
    }

    [HideInInspector]
    public GrowState GROW_STATE;
}
