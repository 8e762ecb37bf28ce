using UnityEngine;

public class activateTrails : MonoBehaviour
{
    public Component[] emitters;
    void Update()
    {
        emitters = GetComponentsInChildren<ParticleEmitter>(true);

        //Loop from 0 to the length of the emitters array, thus going through the array.
        if (FlyScript.wingTrails)
        {
            foreach (ParticleEmitter emitter in emitters)
            {
                emitter.enabled = true;
            }
        }
        else
        {
            foreach (ParticleEmitter emitter in emitters)
            {
                emitter.enabled = false;
            }
        }
    }
}
