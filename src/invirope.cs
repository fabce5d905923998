/*
 * Every timeInvi seconds, shows the rope object with its animator paused, then resumes the
 * animator after timeT seconds and hides the rope one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class invirope : MonoBehaviour
{
    public float timeInvi;
    public float nextTimeInvi;
    public float timeT;
    public GameObject rope;
    public Animator anim;

    void Start()
    {
       

    }

    void Update()
    {
        // With nextTimeInvi 2 and timeInvi 5, cycles begin just after 2, 7 and 12 seconds.
        if(Time.time > nextTimeInvi){
            nextTimeInvi = Time.time + timeInvi;
            rope.SetActive(true);
            anim.enabled = false;
            StartCoroutine(stopInvi());
        }
    }
    IEnumerator stopInvi(){
        yield return new WaitForSeconds(timeT);
        anim.enabled = true;
        yield return new WaitForSeconds(1);
        rope.SetActive(false);
    }
}
