/*
 * An empty component with no fields or behaviour; it can only be attached to objects.
 */
using UnityEngine;

public class HelpEntityModifier : MonoBehaviour {

}
