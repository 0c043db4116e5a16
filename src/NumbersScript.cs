/*
 * Scrolls a trail of number labels, children of NumbersTrail named "nn" plus their index, one unit
 * left per hit. Start and Reset give nn0 to nn3 fixed alphas and clear Hit. MoveNumber, called per
 * hit, looks up the labels around the hit index, spawns the next label, removes an old one and
 * sets Hit. FixedUpdate then slides the trail toward Destination and, on each step before it
 * arrives, restyles the labels around the current one using CurrentHitL and MoveQ.
 */
using System;
using UnityEngine;

[Serializable]
public class NumbersScript : MonoBehaviour
{
    public NumbersScript() => duration = 0.5f;

    /// <summary>
    /// Gives the first four labels a fading ramp of alpha 1, 0.8, 0.4 and 0.2; with Hit false
    /// nothing moves until MoveNumber runs.
    /// </summary>
    public virtual void Start()
    {
        NumberTrail = GameObject.Find("NumbersTrail");
        Destination = GameObject.Find("NumbersTrail").transform.position.x - 1;
        Hit = false;
        // Color is a struct, so the alpha is changed on a copy and written back to the material.
        var color0 = GameObject.Find("nn0").renderer.material.color;
        color0.a = 1;
        GameObject.Find("nn0").renderer.material.color = color0;
        var color1 = GameObject.Find("nn1").renderer.material.color;
        color1.a = 0.8f;
        GameObject.Find("nn1").renderer.material.color = color1;
        var color2 = GameObject.Find("nn2").renderer.material.color;
        color2.a = 0.4f;
        GameObject.Find("nn2").renderer.material.color = color2;
        var color3 = GameObject.Find("nn3").renderer.material.color;
        color3.a = 0.2f;
        GameObject.Find("nn3").renderer.material.color = color3;
    }

    public virtual void FixedUpdate()
    {
        // Does nothing before the first hit.
        if ((NumberTrail.transform.position.x < Destination) || !Hit) return;
        // With MoveQ 0 the trail moves 0.1 per step, so the one-unit move takes 10 fixed steps; y
        // and z are forced to 5.3 and 0.
        NumberTrail.transform.position = Vector3.MoveTowards(NumberTrail.transform.position,
            new Vector3(Destination, 5.3f, 0), 0.1f + MoveQ);
        // The step that lands on Destination returns here, so restyling only happens on steps that
        // end short of the target.
        if (NumberTrail.transform.position.x - Destination <= 0) return;
        // Lerp clamps t to 0..1: with MoveQ 0 the scale is 0.01 + 0.9 × 0.007 = 0.0163, and any
        // MoveQ of 0.1 or more gives 0.017. The same t is used on every step, so the same scale is
        // written each time.
        CurrentNumber.transform.localScale = Vector3.Lerp(new Vector3(0.01f, 0.01f, 0.01f),
            new Vector3(0.017f, 0.017f, 0.017f), 0.9f + MoveQ);
        var currentColor = CurrentNumber.renderer.material.color;
        // Moving 0.6 toward 1 by at most 0.4 gives exactly 1; the later MoveTowards calls likewise
        // give 0.6, 0.2, 0.6, 0.2 and 0.1.
        currentColor.a = Mathf.MoveTowards(0.6f, 1, 0.4f);
        CurrentNumber.renderer.material.color = currentColor;
        N1Number.transform.localScale = Vector3.Lerp(new Vector3(0.0094f, 0.0094f, 0.0094f),
            new Vector3(0.01f, 0.01f, 0.01f), 0.9f + MoveQ);
        // From hit 50 the next labels are nn51 or later, which MoveNumber spawned transparent, so
        // they stay at alpha 0.
        if (CurrentHitL < 50)
        {
            var n1Color = N1Number.renderer.material.color;
            n1Color.a = Mathf.MoveTowards(0.2f, 0.6f, 0.4f);
            N1Number.renderer.material.color = n1Color;
        }
        else
        {
            var n1Color = N1Number.renderer.material.color;
            n1Color.a = 0;
            N1Number.renderer.material.color = n1Color;
        }

        N2Number.transform.localScale = Vector3.Lerp(new Vector3(0.005f, 0.005f, 0.005f),
            new Vector3(0.0052f, 0.0052f, 0.0052f), 0.9f + MoveQ);
        if (CurrentHitL < 50)
        {
            var n2Color = N2Number.renderer.material.color;
            n2Color.a = Mathf.MoveTowards(0.1f, 0.2f, 0.1f);
            N2Number.renderer.material.color = n2Color;
        }
        else
        {
            var n2Color = N2Number.renderer.material.color;
            n2Color.a = 0;
            N2Number.renderer.material.color = n2Color;
        }

        // These guards keep previous-label indices at 0 or above: P1 needs hit 1, P2 hit 2, P3 hit
        // 3.
        if (CurrentHitL > 0)
        {
            P1Number.transform.localScale = Vector3.Lerp(new Vector3(0.017f, 0.017f, 0.017f),
                new Vector3(0.01f, 0.01f, 0.01f), 0.9f + MoveQ);
            var p1Color = P1Number.renderer.material.color;
            p1Color.a = Mathf.MoveTowards(1, 0.6f, 0.4f);
            P1Number.renderer.material.color = p1Color;
        }

        if (CurrentHitL > 1)
        {
            P2Number.transform.localScale = Vector3.Lerp(new Vector3(0.01f, 0.01f, 0.01f),
                new Vector3(0.0052f, 0.0052f, 0.0052f), 0.9f + MoveQ);
            var p2Color = P2Number.renderer.material.color;
            p2Color.a = Mathf.MoveTowards(0.6f, 0.2f, 0.4f);
            P2Number.renderer.material.color = p2Color;
        }

        if (CurrentHitL <= 2) return;
        P3Number.transform.localScale = Vector3.Lerp(new Vector3(0.0052f, 0.0052f, 0.0052f),
            new Vector3(0.005f, 0.005f, 0.005f), 0.9f + MoveQ);
        var p3Color = P3Number.renderer.material.color;
        p3Color.a = Mathf.MoveTowards(0.2f, 0.1f, 0.1f);
        P3Number.renderer.material.color = p3Color;
    }

    public GameObject CurrentNumber;
    public float Destination;

    /// <summary>
    /// Spawns nn(CurrentHit+3) one unit past nn(CurrentHit+2), so that label must already exist.
    /// Hitting 8 creates nn11 and removes nn4.
    /// </summary>
    public virtual void MoveNumber(int CurrentHit, float HitT)
    {
        // Neighbours are looked up by name on every hit, so FixedUpdate targets the labels around
        // the new index; Destination is one unit left of the trail's current position.
        NumberTrail = GameObject.Find("NumbersTrail");
        Destination = GameObject.Find("NumbersTrail").transform.position.x - 1;
        CurrentNumber = GameObject.Find("nn" + CurrentHit);
        P1Number = GameObject.Find("nn" + (CurrentHit - 1));
        P2Number = GameObject.Find("nn" + (CurrentHit - 2));
        P3Number = GameObject.Find("nn" + (CurrentHit - 3));
        N1Number = GameObject.Find("nn" + (CurrentHit + 1));
        N2Number = GameObject.Find("nn" + (CurrentHit + 2));
        N3Number = GameObject.Find("nn" + (CurrentHit + 3));
        N4Number = GameObject.Find("nn" + (CurrentHit + 4));
        CurrentHitL = CurrentHit;
        MoveQ = HitT;
        // One unit right of nn(CurrentHit+2) keeps the spacing the trail scrolls by; parenting
        // makes the label scroll with the trail.
        var number = (GameObject) Instantiate(NumberObject,
            new Vector3(N2Number.transform.position.x + 1, N2Number.transform.position.y,
                N2Number.transform.position.z), N2Number.transform.rotation);
        number.name = "nn" + (CurrentHit + 3);
        number.transform.parent = NumberTrail.transform;
        number.GetComponent<TextMesh>().text = (CurrentHit + 3).ToString();
        // For example, hit 48 spawns nn51 at alpha 0.
        if (CurrentHit > 47)
        {
            var numberColor = number.renderer.material.color;
            numberColor.a = 0;
            number.renderer.material.color = numberColor;
        }

        // Both tests reduce to CurrentHit > 7, so nn0 to nn3, which Start and Reset look up, are
        // never destroyed here.
        if (CurrentHit > 4 && CurrentHit - 4 > 3)
            Destroy(GameObject.Find("nn" + (CurrentHit - 4)));
        Hit = true;
        GameObject.Find("ScriptObject").GetComponent<MainScript>().MoveDone = true;
    }

    /// <summary>
    /// Repeats Start's setup; CurrentHitL, MoveQ and any spawned labels are left as they are.
    /// </summary>
    public virtual void Reset()
    {
        NumberTrail = GameObject.Find("NumbersTrail");
        Destination = GameObject.Find("NumbersTrail").transform.position.x - 1;
        Hit = false;
        var color0 = GameObject.Find("nn0").renderer.material.color;
        color0.a = 1;
        GameObject.Find("nn0").renderer.material.color = color0;
        var color1 = GameObject.Find("nn1").renderer.material.color;
        color1.a = 0.8f;
        GameObject.Find("nn1").renderer.material.color = color1;
        var color2 = GameObject.Find("nn2").renderer.material.color;
        color2.a = 0.4f;
        GameObject.Find("nn2").renderer.material.color = color2;
        var color3 = GameObject.Find("nn3").renderer.material.color;
        color3.a = 0.2f;
        GameObject.Find("nn3").renderer.material.color = color3;
    }

    public GameObject NumberTrail;
    public GameObject NumberObject;
    public GameObject P1Number;
    public GameObject P2Number;
    public GameObject P3Number;
    public GameObject N1Number;
    public GameObject N2Number;
    public GameObject N3Number;
    public GameObject N4Number;
    /// <summary>
    /// HitT from the latest MoveNumber, added to both the 0.1 step and the lerp t.
    /// </summary>
    public float MoveQ;
    public int CurrentHitL;
    public bool Hit;
    public float duration;
    public float alpha;
}
