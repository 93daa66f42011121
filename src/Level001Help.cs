/*
 * Help sequence for the first level. It registers two states whose names must match states in the
 * attached Animator, and both enter handlers are empty.
 */
using UnityEngine;

public class Level001Help : HelpBehaviour {

    public enum States {
        TapButton,
        TapElevator
    }

    public Transform buttonTransform;

    bool buttonPressed;

    public override void Init() {
        Initialize<States>();
        SetStates(System.Enum.GetNames(typeof(States)));
    }


    // States //

    void TapButton_Enter() {
    }


    void TapElevator_Enter() {
    }

}
