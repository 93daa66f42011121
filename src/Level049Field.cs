/*
 * The field matches dropped cogs to shafts. Once every shaft holds a cog of its required size, it
 * locks the cogs, spins them and shrinks away over five seconds, then opens the room.
 */
using UnityEngine;

public class Level049Field : MonoBehaviour
{
    public Level049Shaft[] shafts;
    public System.Action onPuzzleHidden;
    public LevelController controller;
    public AudioClip gearsSound;

    void Start()
    {
        onPuzzleHidden = OnPuzzleHidden;
    }

    private void OnPuzzleHidden()
    {
        gameObject.SetActive(false);
        controller.OpenRoom();
    }

    public Level049Shaft FindShaftForCog(Transform cogTransform)
    {
        for (int i = 0; i < shafts.Length; i++)
        {
            // Converting to Vector2 drops Z, so the cog's Z of -1 does not affect the distance;
            // the first shaft in array order within 0.4 is returned.
            if (Vector2.Distance(shafts[i].gameObject.transform.position, cogTransform.position) <= 0.4f)
            {
                return shafts[i];
            }
        }
        return null;
    }

    public void CheckPuzzle()
    {
        // With an empty shafts array, this check passes at once.
        for (int i = 0; i < shafts.Length; i++)
        {
            if (shafts[i].IsRequiredCogPlaced() == false)
            {
                return;
            }
        }
            for (int i = 0; i < shafts.Length; i++)
            {
            shafts[i].GetCog().gameObject.GetComponent<Collider2D>().enabled = false;
            LeanTween.rotate(shafts[i].GetCog().gameObject, new Vector3(0, 0, shafts[i].rotateBy), 5);
        }
        LeanTween.scale(gameObject, new Vector3(0f, 0f, 0f), 5f).setEase(LeanTweenType.easeInExpo).setOnComplete(onPuzzleHidden);
        AudioManager.Instance.PlaySound(gearsSound);
    }
}
