/*
 * Lets Escape quit the application only after a coroutine started in Start has waited three
 * seconds and set the flag Update checks.
 */
using System;
using UnityEngine;

[Serializable]
public class QuitOnly : MonoBehaviour
{
    public virtual void Start() => StartCoroutine(ActivateQuit());

    public virtual void Update()
    {
        if (QActive && Input.GetKey(KeyCode.Escape)) Application.Quit();
    }

    public virtual System.Collections.IEnumerator ActivateQuit()
    {
        yield return new WaitForSeconds(3);
        QActive = true;
    }

    private bool QActive;
}
