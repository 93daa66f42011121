using UnityEngine;

/// <summary>
/// Destroys its object once the particle system stops, so one-shot effects clean themselves up.
/// </summary>
public class PushEffect : MonoBehaviour
{
    ParticleSystem particleSystem;

    // Start is called before the first frame update
    void Start()
    {
        particleSystem = gameObject.GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (particleSystem.isStopped)
        {
            Destroy(gameObject);
        }
    }
}
