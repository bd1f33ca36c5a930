using UnityEngine;

/// <summary>
/// The scene transition that every level holds in screenTransitionScript. No script calls a member
/// of it.
/// </summary>
public class SceenTransitionScript : MonoBehaviour
{
}
