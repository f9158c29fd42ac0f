/*
 * Shrinks every child to zero scale on start, and when StartGrowing is called grows them all back
 * together in a coroutine.
 */
using System.Collections;
using UnityEngine;

public class SetasGrowing : MonoBehaviour
{
    Transform[] setas;

    void Start()
    {
        Debug.Log("Name: " + this.transform.name + " Childs " + this.transform.childCount);
        setas = new Transform[this.transform.childCount];
        for (int i=0 ; i < this.transform.childCount ; i++){
            setas[i] = this.transform.GetChild(i);
            setas[i].localScale = Vector3.zero;
        }
    }

    public void StartGrowing(){
        StartCoroutine(GrowMushrooms());
    }

    private IEnumerator GrowMushrooms(){
        float scaleCount = 0.0f;
        // Each pass adds the frame's deltaTime to every child's scale and to the counter, and
        // stops once the counter reaches 1. Children end at roughly unit scale, slightly over
        // because the last step overshoots: steps of 0.3 give 0.3, 0.6, 0.9, then 1.2.
        while(scaleCount < 1){
            for(int i=0 ; i < this.transform.childCount ; i ++){
                setas[i].localScale += new Vector3(Time.deltaTime , Time.deltaTime , Time.deltaTime);
            }
            scaleCount += Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }
}
