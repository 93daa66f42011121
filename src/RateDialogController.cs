/*
 * Asks the game manager to show the rate dialog when this component starts.
 */
using UnityEngine;

public class RateDialogController : MonoBehaviour
{
    private void Start()
    {
        GameManager.Instance.ShowRateDialog();
    }
}
