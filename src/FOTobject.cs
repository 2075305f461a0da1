using UnityEngine;

/// <summary>
/// Marks the pooled FOT effect.
/// </summary>
public class FOTobject : MonoBehaviour {
}
