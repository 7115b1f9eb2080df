/*
 * Per-spot state for Vacuum; vac is true while the nozzle is close.
 */
using UnityEngine;

public class VacuumDirt : MonoBehaviour
{

    public bool complete;
    public float alf;
    public float dAlf;
    public bool vac;

    void Start()
    {
        alf = 1;
        complete = false;
        vac = false;
    }
}
