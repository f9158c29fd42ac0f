/*
 * On start, applies the set rotation, hides every block object, then shows only the one at the
 * block enum's index.
 */
using UnityEngine;

public class SS_BlockController : MonoBehaviour
{

    public Block block;

    public Vector3 setRotation;
    public GameObject[] blocks;

    void Start(){
        transform.eulerAngles = setRotation;

        for (int i = 0; i < blocks.Length; i++)
        {
            blocks[i].SetActive(false);
        }

        // The enum value is used as an array index, so blocks needs an entry at that position.
        blocks[(int)block].SetActive(true);
    }
}
