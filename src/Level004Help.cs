/*
 * Help sequence for the fourth level. It registers three states whose empty enter handlers run as
 * the Animator reaches each one.
 */
using UnityEngine;

public class Level004Help : HelpBehaviour {

    public enum States {
        TapOnBox,
        HoldOnBox,
        TapOnElevator
    }

    public Transform box;

    public override void Init() {
        Initialize<States>();

        SetStates(System.Enum.GetNames(typeof(States)));
    }


    // States //

    void TapOnBox_Enter() {
    }

    void HoldOnBox_Enter() {
    }


    void TapOnElevator_Enter() {
    }

}
