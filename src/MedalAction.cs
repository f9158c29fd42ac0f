/*
 * Base for medal conditions; each subclass reports whether gold, silver and bronze are met.
 */
using UnityEngine;

public abstract class MedalAction : MonoBehaviour
{
    abstract public bool CheckGold();
    abstract public bool CheckSilver();
    abstract public bool CheckBronze();

}
