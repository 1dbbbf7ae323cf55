/*
 * Component holding one public lightmap UV flag and no behaviour of its own.
 */
using UnityEngine;

public class SimpleMeshCombineMaster : MonoBehaviour
{
    public bool generateLightmapUV;
}
