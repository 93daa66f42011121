/*
 * Help sequence for the fifth level, with ten states mirrored from the Animator. Besides
 * registering them, Init wires both submarine hole controllers to a single animator bool, Inside.
 */
using UnityEngine;

public class Level005Help : HelpBehaviour {

    public enum States {
        PickupSpray,
        OpenTheHole,
        GoUnderwater,
        PickupSponge,
        SelectSpray,
        SelectSponge,
        SelectSpongeWithSpray,
        GoInside,
        CleanTheDoor,
        TapElevator
    }

    public Transform spray;
    public Transform sponge;
    public Transform hover;
    public Transform hole;
    public Transform spongeWithSpray;
    public Transform doorLock;

    public SubmarineHole holeController;
    public SubmarineHole underwaterHoleController;

    public override void Init() {
        Initialize<States>();

        SetStates(System.Enum.GetNames(typeof(States)));

        // * bool Inside; //
        // ************** //
        holeController.onGoDown = () => { SetValue("Inside", false); };
        holeController.onGoUp = () => { SetValue("Inside", true); };
        underwaterHoleController.onGoDown = () => { SetValue("Inside", false); };
        underwaterHoleController.onGoUp = () => { SetValue("Inside", true); };
    }


    // States //

    void PickupSpray_Enter() {
    }

    void OpenTheHole_Enter() {
    }

    void GoUnderwater_Enter() {
    }

    void PickupSponge_Enter() {
    }

    void GoInside_Enter() {
    }

    void SelectSpray_Enter() {
    }

    void SelectSponge_Enter() {
    }

    void SelectSpongeWithSpray_Enter() {
    }

    void CleanTheDoor_Enter() {
    }

    void TapElevator_Enter() {
    }

}
