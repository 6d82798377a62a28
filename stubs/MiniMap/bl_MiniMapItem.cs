// Stand-in for the minimap package's item: it holds the object's minimap icon until DestroyItem
// removes it; asking again is harmless.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hasIcon { get; private set; } = true;

    public void DestroyItem(bool immediate) => hasIcon = false;
}
