/*
 * Help sequence for the second level. Init registers five states, and each Animator state with a
 * matching name runs the corresponding empty _Enter method.
 */
using UnityEngine;

public class Level002Help : HelpBehaviour {

    public enum States {
        DragCarpet,
        PickupTheKey,
        SelectTheKey,
        UseTheKey,
        TapOnElevator
    }

    public Transform carpet;
    public Transform key;
    public Transform doorLock;

    public override void Init() {
        Initialize<States>();

        SetStates(System.Enum.GetNames(typeof(States)));
    }


    // States //

    void DragCarpet_Enter() {
    }


    void PickupTheKey_Enter() {
    }

    void SelectTheKey_Enter() {
    }


    void UseTheKey_Enter() {
    }


    void TapOnElevator_Enter() {
    }

}
