/*
 * Base class that mirrors an Animator's layer-0 state into a MonsterLove state machine. Subclasses
 * register their enum and its names in Init. Whenever the animator's state changes, the state
 * machine enters the state with the same name. SetValue writes animator bools, so level events can
 * drive the transitions.
 */
using MonsterLove.StateMachine;
using System;
using UnityEngine;
public abstract class HelpBehaviour : StateBehaviour {

    string[] states;
    Animator helpController;
    int currentStateHash;

    [Serializable]
    public struct Requirement {
        public string name;
        public bool value;
    }

    public abstract void Init();

    /// <summary>
    /// Init must call SetStates before UpdateSystem runs, otherwise states is still null.
    /// </summary>
    void Awake() {
        helpController = gameObject.GetComponent<Animator>();
        Init();
        UpdateSystem();
    }

    public void SetStates(string[] targetStates) {
        states = targetStates;
    }

    public void SetValue(string name, bool value) {
        helpController.SetBool(name, value);
    }

    public bool GetValue(string name) {
        return helpController.GetBool(name);
    }

    /// <summary>
    /// Checks the current animator state against each registered name. A match calls ChangeState
    /// with that same name, so animator states and enum members must be named alike.
    /// </summary>
    protected void UpdateSystem() {
        AnimatorStateInfo currentAnimatorStateInfo = helpController.GetCurrentAnimatorStateInfo(0);
        currentStateHash = currentAnimatorStateInfo.GetHashCode();

        for (int i = 0; i < states.Length; i++) {
            if (currentAnimatorStateInfo.IsName(states[i])) {
                ChangeState(GetStateByName(states[i]));
            }
        }

    }

    void Update() {
        // Resyncs only when the current state's hash differs from the one stored by the last
        // UpdateSystem call.
        if (helpController.GetCurrentAnimatorStateInfo(0).GetHashCode() != currentStateHash) {
            UpdateSystem();
        }
    }

}
