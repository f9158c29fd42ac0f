/*
 * Holds gold, silver and bronze flags as public fields.
 */
using UnityEngine;

public class MedalSave : MonoBehaviour
{
    public bool gold;
    public bool silver;
    public bool bronze;
}
