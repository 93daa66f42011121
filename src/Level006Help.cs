/*
 * Help sequence for the sixth level. It has seven states mirrored from the Animator by
 * HelpBehaviour, each with an empty enter handler, and the cannon, matches and ball fields are
 * scene references only.
 */
using UnityEngine;

public class Level006Help : HelpBehaviour {

    public enum States {
        DragCanon,
        PickupMathes,
        PickupBall,
        SelectBall,
        TapCanon,
        SelectMathes,
        TapElevator
    }

    public Transform canon;
    public Transform matches;
    public Transform ball;

    public override void Init() {
        Initialize<States>();

        SetStates(System.Enum.GetNames(typeof(States)));
    }


    // States //
    void DragCanon_Enter() {
    }

    void PickupMathes_Enter() {
    }

    void PickupBall_Enter() {
    }

    void SelectBall_Enter() {
    }

    void TapCanon_Enter() {
    }

    void SelectMathes_Enter() {
    }

    void TapElevator_Enter() {
    }

}
