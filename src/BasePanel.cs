using UnityEngine;

/// <summary>
/// Base of every screen and popup that GameNavigationController stacks.
/// </summary>
public class BasePanel : MonoBehaviour
{
}
