/*
 * Declares an empty MonoBehaviour component that has no fields, methods or behaviour of its own.
 */
using UnityEngine;
using DalneRia.Core;

public class AccidentVehicleTest : MonoBehaviour {


}
