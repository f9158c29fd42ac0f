using UnityEngine;

/// <summary>
/// The player's other movement script; the pause menu switches it off and on.
/// </summary>
public class CharacterMovement : MonoBehaviour
{
}
