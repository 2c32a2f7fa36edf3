/*
 * Sets up a leaf image from a map item: its sprite, its native size and a position derived from
 * that sprite.
 */
using UnityEngine;

public class LeafEffect : MonoBehaviour
{
    public Sprite[] leafSA;

    [HideInInspector]
    public AppleMapConfig.LeafMapItem mapConfig;

    public void Init(AppleMapConfig.LeafMapItem mc)
    {
        this.mapConfig = mc;
        // mc.id is 1-based, so id 1 selects leafSA[0].
        transform.GetComponent<UnityEngine.UI.Image>().sprite = leafSA[mc.id - 1];
        transform.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        this.transform.localPosition =
        AppleMapConfig.GetLPos(leafSA[mc.id - 1], mc.pos);

        this.name = " Leaf map id " + mc.map_id;
    }
}
