using System;
using UnityEngine;

namespace BriroTia
{
    // A pooled visual effect: played at a position or on an owner, and stopped at once or after a delay; tells when it stops.
    public interface IVisualEffect
    {
        event EventHandler OnStop;

        int Id { get; set; }

        IVisualEffect Play(Vector3 position, float scale);
        IVisualEffect Play(Transform owner, bool doKeepParent, float scale);
        void Stop();
        void Stop(float timer);
    }
}
