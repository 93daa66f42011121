using UnityEngine;


public class Level002Controller : MonoBehaviour
{
    public AudioClip onLockOpen;
    private AudioManager audioManager;
    
    // Start is called before the first frame update
    void Start()
    {
        // Looked up once at start; one added later is never picked up.
        audioManager = FindObjectOfType<AudioManager>();
    }

    public void PlayLockOpenSound()
    {
        // No AudioManager in the scene leaves this null, so the lock opens silently.
        if (audioManager != null)
        {
           audioManager.PlaySound(onLockOpen);
        }
    }
}
