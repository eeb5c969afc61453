/*
 * At Awake, copies the lightmap index and tiling offset of a named master object onto this
 * renderer, so both use the same baked lightmap region.
 */
using UnityEngine;

public class LightmaptilingOffset : MonoBehaviour
{
    public GameObject masterGO;

    public void Awake()
    {
        this.masterGO = GameObject.Find("icePile_1_MASTER_GO");
        base.gameObject.renderer.lightmapTilingOffset = this.masterGO.renderer.lightmapTilingOffset;
        base.gameObject.renderer.lightmapIndex = this.masterGO.renderer.lightmapIndex;
    }
}
