/*
 * Empty Unity component that declares no fields, methods or behaviour.
 */
using UnityEngine;

public class AdS : MonoBehaviour {

}
