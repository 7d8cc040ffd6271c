/*
 * Declares a component class with an empty body and no members.
 */
using Core.Utils;
using UnityEngine;

public class CarShadow : MonoBehaviour
{
    
}
