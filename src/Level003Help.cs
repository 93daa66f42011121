/*
 * Help sequence for the third level, with six states mirrored from the Animator. Besides
 * registering the states, Init ties the clock's past and future callbacks to the animator's InPast
 * bool, so animator transitions can depend on the clock.
 */
using UnityEngine;

public class Level003Help : HelpBehaviour {

    public enum States {
        TapOnClock,
        PickTheScrap,
        SelectTheScrap,
        TapOnLeftSide,
        TapOnRightSide,
        TapOnElevator
    }

    public Transform clock;
    public Transform scrap;
    public Transform leftDoor;
    public Transform rightDoor;

    public IndustrialClock clockController;

    public override void Init() {
        Initialize<States>();

        SetStates(System.Enum.GetNames(typeof(States)));

        // * bool InPast; //
        // ************** //
        clockController.onGoPast = () => { SetValue("InPast", true); };
        clockController.onGoFuture = () => { SetValue("InPast", false); };
    }


    // States
    void TapOnClock_Enter() {
    }


    void PickTheScrap_Enter() {
    }


    void SelectTheScrap_Enter() {
    }


    void TapOnLeftSide_Enter() {
    }

    void TapOnLeftSide_Exit() {
    }

    void TapOnRightSide_Enter() {
    }
    void TapOnRightSide_Exit() {
    }


    void TapOnElevator_Enter() {
    }

}
