using UnityEngine;

/// <summary>
/// A spot on the line; complete once its piece hangs there.
/// </summary>
public class TargetCloth : MonoBehaviour
{
    public bool complete;
}
