/*
 * Help sequence for the seventh level, with ten states mirrored from the Animator. Init also maps
 * magic hole events onto two animator bools: HoleOpened, which this code only ever sets to true,
 * and OnTop.
 */
using UnityEngine;

public class Level007Help : HelpBehaviour {

    public enum States {
        PickupHammer,
        OpenHole,
        GoDown,
        SelectHammer,
        BreakBarrel,
        PickupLever,
        SelectLever,
        TapLever,
        GoUp,
        TapElevator
    }

    public Transform hammer;
    public Transform holeTop;
    public Transform holeBottom;
    public Transform barrel;
    public Transform leverEntity;
    public Transform lever;

    public MagicHole topHoleController;
    public MagicHole bottomHoleController;

    public override void Init() {
        Initialize<States>();

        SetStates(System.Enum.GetNames(typeof(States)));

        // * bool HoleOpened; //
        // * bool OnTop;      //
        // ****************** //
        topHoleController.onOpened = () => { SetValue("HoleOpened", true); };
        topHoleController.onGoDown = () => { SetValue("OnTop", false); };
        bottomHoleController.onGoUp = () => { SetValue("OnTop", true); };
    }


    // States //

    void PickupHammer_Enter() {
    }

    void OpenHole_Enter() {
    }

    void GoDown_Enter() {
    }

    void SelectHammer_Enter() {
    }

    void BreakBarrel_Enter() {
    }

    void PickupLever_Enter() {
    }

    void SelectLever_Enter() {
    }

    void TapLever_Enter() {
    }

    void GoUp_Enter() {
    }

    void TapElevator_Enter() {
    }

}
