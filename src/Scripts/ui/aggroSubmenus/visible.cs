using UnityEngine;

// anything that can be shown as an icon in an iconHolder
public interface visible
{
    GameObject getIcon(Vector3 targetPosition, Transform parent);
}
