// Stand-in for the UI particle attractor plug-in (ParticleAttractor): nothing is drawn; each particle it emits flies for a set time
// from the attractor towards its target offset, then is gone.
using System.Collections.Generic;
using UnityEngine;

public class ParticleAttractor : MonoBehaviour
{
    const float FlightTime = 1f;

    public Vector3 target;

    readonly List<float> flights = new List<float>();

    public void Play(int count = 1)
    {
        for (int i = 0; i < count; i++) flights.Add(0f);
    }

    void Update()
    {
        for (int i = flights.Count - 1; i >= 0; i--)
            if ((flights[i] += Time.deltaTime) >= FlightTime) flights.RemoveAt(i);
    }
}
